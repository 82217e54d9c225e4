/*
 * Drives one row of a file browser that shows a disk, a folder or a video file and tracks whether
 * that row is selected. SetFileMessage fills the row from a ValrevioFile: disk and folder rows
 * keep their child list and open it through FileListManager, while file rows keep a link to the
 * folder row above them. Clicking a file row toggles its state, adds or removes it in
 * FileListManager's shared selection list, and asks the parent row to recompute itself as
 * selected, partly selected or unselected from that list. A row set up through InitStoragePath
 * starts a search on its path when clicked instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ValrevioFileManager : MonoBehaviour {

    /// <summary>
    /// SetFileMessage indexes both tables by the integer value of FileType, so their order must
    /// follow that enum. Entry 0 is empty and entry 1 is the folder label.
    /// </summary>
    public static string[] fileTypeName = {"","文件夹","mp4文件","avi文件",
    "mov文件",
    "wmv文件",
    "3gp文件",
    "mpg文件",
    "asf文件",
    "mkv文件",
    "flv文件",
    "rmvb文件",
    "rm文件",
    "ts文件",
    "webm文件",
    "m2ts文件","未知文件类型"};

    public static string[] fileTypeNameEN = { "",
        "Folder",
        "mp4",
        "avi",
    "mov",
    "wmv",
    "3gp",
    "mpg",
    "asf",
    "mkv",
    "flv",
    "rmvb",
    "rm",
    "ts",
    "webm",
    "m2ts","unknown" };

    /// <summary>
    /// SetFileMessage also indexes this array by (int)FileType, so it needs an entry for every type
    /// value a row can show.
    /// </summary>
    public Sprite[] fileIcons;
    [SerializeField]
    Sprite noSelectedSprite;
    [SerializeField]
    Sprite selectedSprite;
    [SerializeField]
    Image radioImage;
    [SerializeField]
    GameObject openBtnObj;
    [SerializeField]
    Image bgImage;


    public ValrevioFile file;
    public List<ValrevioFile> fileList;

    /// <summary>
    /// Set only for file rows; it tells the containing folder row when this row's selection
    /// changes.
    /// </summary>
    ValrevioFileManager parentValrevioFileManager;

    SelectState selectState = SelectState.UnSelected;

    Text nameText;
    Text type_NumText;
    Text pathText;
    Image fileImage;

    string storagePath;
    FileListManager fileListManager;

    void Awake()
    {
        Transform  imageTf= transform.Find("FileIcon");
        if (imageTf)
        {
            fileImage = imageTf.GetComponent<Image>();

        }
        Transform nameTf = transform.Find("NameText");
        if (nameTf)
        {
            nameText = nameTf.GetComponent<Text>();
        }
        Transform typeTf = transform.Find("TypeText");
        if (typeTf)
        {
            type_NumText = typeTf.GetComponent<Text>();
        }
        Transform pathTf = transform.Find("PathText");
        if (pathTf)
        {
            pathText = pathTf.GetComponent<Text>();
        }
    }
    /// <summary>
    /// 设置
    /// </summary>
    public void SetFileMessage(ValrevioFile f,List<ValrevioFile> viewList = null, ValrevioFileManager parentValrevioFile = null)
    {
        // For Disk and Forder rows, viewList must not be null: its count is shown with a localized
        // suffix, and it becomes the list that OnOpenBtnClick opens and ChangeForderImage checks.
        // Other rows ignore viewList and keep parentValrevioFile instead.
        file = f;
        if (f.type == FileType.Disk || f.type == FileType.Forder)
        {
            openBtnObj.SetActive(true);
            type_NumText.text = viewList.Count + LanguageManager.Instance.LanguageSetUIText("setting_view_num_text");

            fileList = viewList;
            Debug.Log("dbg:子视频个数:" + viewList.Count + "   " + type_NumText.text);

        }
        else
        {
            parentValrevioFileManager = parentValrevioFile;
            openBtnObj.SetActive(false);
            if (LanguageManager.Instance.language == Language.English)
                type_NumText.text = fileTypeNameEN[(int)f.type];
            else
                type_NumText.text = fileTypeName[(int)f.type];
        }

        fileImage.sprite = fileIcons[(int)f.type];
        nameText.text = f.name;
        pathText.text = f.path;
        Debug.Log(f.path.Length + "   " + f.path);
    }
    /// <summary>
    /// Sets up a row that stands for a storage location and does not set file. A non-empty path
    /// makes OnPointClick start a search rather than toggle selection.
    /// </summary>
    public void InitStoragePath(string path,string nameStr,FileListManager fileManager)
    {
        storagePath = path;
        fileListManager = fileManager;
        nameText.text = nameStr;
    }
    /// <summary>
    /// 打开文件夹
    /// </summary>
    public void OnOpenBtnClick()
    {
        // A folder with no children opens nothing. Otherwise the child list, the current
        // selectState and this row (as parent) are passed to FileListManager.
        if(fileList.Count>0)
        FileListManager.Instance.InstantiateValrevioFileManager(fileList, selectState,this);
    }
    public void OnPointClick()
    {
        if(!string.IsNullOrEmpty(storagePath))
        {
            fileListManager.OnClick_StartSearchThread(storagePath);
            return;
        }
        Debug.Log("dbg 被选文件格式类型:" + file.type);
            // SelectState is tested as bit flags: any state that shares the Selected bit becomes
            // UnSelected, and any other state becomes Selected.
            selectState = (selectState & SelectState.Selected) != 0 ? SelectState.UnSelected : SelectState.Selected;

            if (selectState == SelectState.Selected)
            {
                // The shared selection list is updated before the parent is notified, because
                // ChangeForderImage reads that list to decide the parent's state.
                FileListManager.Instance.AddSelectedItem(this);
                radioImage.sprite = selectedSprite;
                if (parentValrevioFileManager != null)
                    parentValrevioFileManager.ChangeForderImage(true);
            }
            else
            {
                FileListManager.Instance.RemoveSelectedItem(this);
                radioImage.sprite = noSelectedSprite;
                if(parentValrevioFileManager!=null)
                {
                    parentValrevioFileManager.ChangeForderImage(false);
                }
            }
    }
    /// <summary>
    /// 设置为选中
    /// </summary>
    public void OnSelected()
    {
        // Sets the state directly instead of toggling it, then updates the shared list and the
        // parent as OnPointClick does.
        selectState = SelectState.Selected;
        FileListManager.Instance.AddSelectedItem(this);
        radioImage.sprite = selectedSprite;
        if(parentValrevioFileManager!=null)
        parentValrevioFileManager.ChangeForderImage(true);
    }
    /// <param name="selected">为true的时候是自身被选中</param>
    public void ChangeForderImage(bool selected)
    {
        // Recomputes this folder row from the shared selection list. For example, with three
        // children of which two are selected, a call with false or with true gives PartSelected;
        // with all three selected, a call with true gives Selected.
        List<ValrevioFile> selectedFileList = FileListManager.Instance.selectedValrevioFileList;
        if (!selected)
        {
            //clear
            radioImage.sprite = noSelectedSprite;
            // Deselecting shows the unselected sprite even when the folder ends up PartSelected.
            bool isNoSelected = true;
            if (fileList!=null&&fileList.Count>0)
            {
                for (int i = 0; i < fileList.Count; i++)
                {
                    if (selectedFileList.Contains(fileList[i]))
                    {
                        isNoSelected = false;
                        break;
                    }

                }
            }
            if (isNoSelected)
                selectState = SelectState.UnSelected;
            else
                selectState = SelectState.PartSelected;
        }
        else
        {
            bool isSelected = true;
            // On select, the sprite changes only when every child is in the list. A folder whose
            // child list is null or empty keeps its state and only logs.
            if (fileList != null && fileList.Count > 0)
            {
                for (int i = 0; i < fileList.Count; i++)
                {
                    if (!selectedFileList.Contains(fileList[i]))
                    {
                        isSelected = false;
                        break;
                    }

                }
                if (isSelected)
                {
                    selectState = SelectState.Selected;
                    radioImage.sprite = selectedSprite;
                }
                else
                    selectState = SelectState.PartSelected;
            }
            else
            {
                Debug.Log("dbg 程序出错,有文件夹模式下无filelist");
            }
        }
    }
    /// <summary>
    /// Mirrors OnSelected: clears the state directly, removes this row from the shared list, then
    /// lets the parent recompute.
    /// </summary>
    public void OnUnSelected()
    {
        selectState = SelectState.UnSelected;
        FileListManager.Instance.RemoveSelectedItem(this);
        radioImage.sprite = noSelectedSprite;
        if (parentValrevioFileManager != null)
            parentValrevioFileManager.ChangeForderImage(false);
    }
    /// <summary>
    /// Disk and folder rows, and storage rows that have no file, highlight through bgImage; file
    /// rows highlight through the Image on this object.
    /// </summary>
    public void OnPointEnter()
    {
        if (file != null)
        {
            if (file.type == FileType.Disk || file.type == FileType.Forder)
            {
                bgImage.enabled = true;
            }
            else
                transform.GetComponent<Image>().enabled = true;
        }
        else
            bgImage.enabled = true;
    }

    public void OnPointOut()
    {

        // Turns off both highlights, whichever one OnPointEnter used.
        transform.GetComponent<Image>().enabled = false;
       
        bgImage.enabled = false;
    }



    void OpenForder(string path)
    {

    }

    void OpenFile()
    {

    }
}
