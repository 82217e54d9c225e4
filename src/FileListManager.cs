/*
 * Browses device storage for playable files and lets the user pick some to add to the history play
 * list. When enabled, the panel either shows one folder row per storage root (depth -1) or starts
 * a background scan of internal storage (depth 0). The scan thread walks the directory tree and
 * queues files and folder groups into tmpVideoDic under a lock, and Update drains that queue on
 * the main thread into row objects, because Unity objects must be created there. Opening a folder
 * lists its files (depth 1), rows add or remove entries in selectedValrevioFileList, and the add
 * button sends each selected file to HistroyPlayListManager and raises the play-list events.
 * OnBackBtnClick steps back through the depth levels, and the paging buttons move the scrollbar
 * one page of minShowCount rows at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GalvaFen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FileListManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only while still null, so the first instance that wakes keeps the slot.
    /// </summary>
    public static FileListManager Instance;
    public GameObject content;
    /// <summary>
    /// Rows per page. With this many rows or fewer, both paging buttons are disabled and the slider
    /// methods return early.
    /// </summary>
    private int minShowCount = 5;

    [HideInInspector] public List<ValrevioFileManager> allValrevioFileManagerList = new List<ValrevioFileManager>(); // 所有列表内容
    [HideInInspector] public List<ValrevioFile> selectedValrevioFileList = new List<ValrevioFile>(); // 被选中的item
    /// <summary>
    /// Every file found by the scan, with no duplicate paths. FindVideos adds to it while
    /// ReadAllVideoByThread holds its lock.
    /// </summary>
    private List<ValrevioFile> allVideoValrevioFile; // 所有视频
    /// <summary>
    /// Handoff queue from the scan thread to Update. A key with a null value is a single file, and
    /// a folder key maps to that folder's matching files. Every read or write of it happens inside
    /// lock (tmpVideoDic).
    /// </summary>
    private Dictionary<ValrevioFile, List<ValrevioFile>> tmpVideoDic;
    public GameObject filePrefab;
    public GameObject fileFolderPrefab;
    [SerializeField] private PlayerUIButtonSwitch buttonSwitchUp;
    [SerializeField] private PlayerUIButtonSwitch buttonSwitchDown;
    [SerializeField] private Scrollbar scrollbar;
    [SerializeField] private GameObject allSelecteButton;
    [SerializeField] private GameObject enterAddButton;
    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite hoverSprite;
    private TextMeshProUGUI enterBtnText;

    private Coroutine sliderChangeCoroutine;
    /// <summary>
    /// Multiplier on the page distance that gives the scroll speed per second in
    /// AsyncSetSliderValue.
    /// </summary>
    private float sliderChangeSpeed = 2.0f;

    private int videoCount;
    /// <summary>
    /// View level: -1 is the storage-root rows, 0 is a scan result, 1 is one folder's files.
    /// OnBackBtnClick and OnSelectAllVideoButtonClick branch on it.
    /// </summary>
    private int depth;
    /// <summary>
    /// Root rows made by InstanceFolder. They are kept so OnClick_StartSearchThread can destroy
    /// them before scanning.
    /// </summary>
    private GameObject sdkFolderObj;
    private GameObject insideFolderObj;
    private GameObject otgFoldObj;
    private string otgUrl = "/mnt/media_rw/";
    private int VideoCount
    {
        get { return videoCount; }
        set { videoCount = value; }
    }

    private float tolerantValue = 0.0001f; //容忍度

    public GameObject videoPlayListContent;

    /// <summary>
    /// True until OpenFile has handled the first file of a batch, which then becomes
    /// valrevioVideoPlayFile.
    /// </summary>
    private bool isFirstIn = true;
    [HideInInspector] public List<ValrevioVideoPlayerFile> valrevioVideoPlayFileList = new List<ValrevioVideoPlayerFile>();

    /// <summary>
    /// Only the most recently started scan thread is held here, and OnBackBtnClick aborts it.
    /// </summary>
    public Thread searchThread;

    void Awake()
    {
        if (Instance == null)
            Instance = this;
        // Java helper whose getStoragePath is called in OnBackBtnClick. The context passed to it
        // is the current Unity activity.
        jc = new AndroidJavaClass("com.xm.sdcard.GetSdcardNameUtil");
        context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>(
            "currentActivity");
    }

    void Start()
    {
        NHWidgetHandler.AddInterfaceEvent(allSelecteButton, EventTriggerType.PointerEnter, AllSelecteButtonEnter);
        NHWidgetHandler.AddInterfaceEvent(allSelecteButton, EventTriggerType.PointerClick, AllSelecteButtonClick);
        NHWidgetHandler.AddInterfaceEvent(allSelecteButton, EventTriggerType.PointerExit, AllSelecteButtonExit);
        NHWidgetHandler.AddInterfaceEvent(enterAddButton, EventTriggerType.PointerEnter, EnterAddButtonEnter);
        NHWidgetHandler.AddInterfaceEvent(enterAddButton, EventTriggerType.PointerClick, EnterAddButtonClick);
        NHWidgetHandler.AddInterfaceEvent(enterAddButton, EventTriggerType.PointerExit, EnterAddButtonExit);
        // The text colour doubles as the enabled look of the add button: white while something is
        // selected, half alpha when the selection is empty.
        enterBtnText = enterAddButton.transform.Find("Text").GetComponent<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        // Clearing comes first so old rows and selections are gone before the root rows or scan
        // results are added.
        ClearAllVideo();
        SelectedVideos();
    }

    /// <summary>
    /// Destroys every row object, unlike ClearValrevioFiles, which only hides them. The lists are
    /// created lazily so that OnDisable can clear them later.
    /// </summary>
    private void ClearAllVideo()
    {
        // childCount is read once. Destroy takes effect at the end of the frame, so GetChild(j)
        // still finds every child during the loop.
        for (int i = content.transform.childCount, j = 0; j < i; j++)
        {
            GameObject obj = content.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        VideoCount = 0;
        allValrevioFileManagerList.Clear();
        selectedValrevioFileList.Clear();
        if (allVideoValrevioFile == null)
        {
            allVideoValrevioFile = new List<ValrevioFile>();
        }

        if (tmpVideoDic == null)
        {
            tmpVideoDic = new Dictionary<ValrevioFile, List<ValrevioFile>>();
        }
    }

    /// <summary>
    /// Internal storage root. It is kept so OnBackBtnClick can rebuild the root rows with it.
    /// </summary>
    string rootUrl;

    private void SelectedVideos()
    {
        rootUrl = "/storage/emulated/0/";
        string otgTempUrl = "";

        // A known SD or OTG path shows root folder rows via InstanceFolder. With neither, internal
        // storage is scanned at once and the view is depth 0.
        if (!String.IsNullOrEmpty(sdkUrl) && !String.IsNullOrEmpty(otgTempUrl))
        {
            InstanceFolder(sdkUrl, otgTempUrl, rootUrl);
        }
        else if (!String.IsNullOrEmpty(sdkUrl))
        {
            InstanceFolder(sdkUrl, "", rootUrl);
        }
        else if (!String.IsNullOrEmpty(otgTempUrl))
        {
            InstanceFolder("", otgTempUrl, rootUrl);
        }
        else
        {
            StartSearchThread(rootUrl);
            depth = 0;
        }
    }

    /// <summary>
    /// Adds the SD row, then the OTG row, each only when its path is non-empty, and always adds the
    /// internal-storage row last. Labels come from LanguageManager, and each row receives this
    /// manager so it can call back.
    /// </summary>
    private void InstanceFolder(string sdkUrl, string otgTempUrl, string rootUrl)
    {
        string tempString = "";
        if (!String.IsNullOrEmpty(sdkUrl) && !String.IsNullOrEmpty(otgTempUrl))
        {
            sdkFolderObj = Instantiate(fileFolderPrefab, content.transform);
            tempString = LanguageManager.Instance.LanguageSetUIText("sdk_path");
            sdkFolderObj.GetComponent<ValrevioFileManager>().InitStoragePath(sdkUrl, tempString, this);
            otgFoldObj = Instantiate(fileFolderPrefab, content.transform);
            tempString = LanguageManager.Instance.LanguageSetUIText("otg_path");
            otgFoldObj.GetComponent<ValrevioFileManager>().InitStoragePath(otgTempUrl, tempString, this);
        }
        else if (!String.IsNullOrEmpty(sdkUrl))
        {
            sdkFolderObj = Instantiate(fileFolderPrefab, content.transform);
            tempString = LanguageManager.Instance.LanguageSetUIText("sdk_path");
            sdkFolderObj.GetComponent<ValrevioFileManager>().InitStoragePath(sdkUrl, tempString, this);
        }
        else if (!String.IsNullOrEmpty(otgTempUrl))
        {
            otgFoldObj = Instantiate(fileFolderPrefab, content.transform);
            tempString = LanguageManager.Instance.LanguageSetUIText("otg_path");
            otgFoldObj.GetComponent<ValrevioFileManager>().InitStoragePath(otgTempUrl, tempString, this);
        }

        insideFolderObj = Instantiate(fileFolderPrefab, content.transform);
        tempString = LanguageManager.Instance.LanguageSetUIText("inside_path");
        insideFolderObj.GetComponent<ValrevioFileManager>().InitStoragePath(rootUrl, tempString, this);
        // Depth -1 makes select-all do nothing and makes Back close the panel.
        depth = -1;
    }

    /// <summary>
    /// Called when a root row is chosen. It removes all root rows before the scan so that only scan
    /// results fill the content.
    /// </summary>
    public void OnClick_StartSearchThread(string url)
    {
        if (sdkFolderObj != null)
        {
            Destroy(sdkFolderObj);
            sdkFolderObj = null;
        }

        if (otgFoldObj != null)
        {
            Destroy(otgFoldObj);
            otgFoldObj = null;
        }

        if (insideFolderObj != null)
        {
            Destroy(insideFolderObj);
            insideFolderObj = null;
        }

        StartSearchThread(url);
        depth = 0;
    }

    /// <summary>
    /// 添加视频item
    /// </summary>
    /// <param name="valrevioFileManager"></param>.
    public void AddSelectedItem(ValrevioFileManager valrevioFileManager)
    {
        // For a folder row, each of its files is added, never the folder entry itself. A null or
        // empty fileList adds nothing. Contains compares ValrevioFile by reference, so the same
        // object is never added twice.
        if (valrevioFileManager.file.type == FileType.Forder)
        {
            if (valrevioFileManager.fileList != null && valrevioFileManager.fileList.Count > 0)
            {
                for (int i = 0; i < valrevioFileManager.fileList.Count; i++)
                {
                    if (!selectedValrevioFileList.Contains(valrevioFileManager.fileList[i]))
                    {
                        selectedValrevioFileList.Add(valrevioFileManager.fileList[i]);
                    }
                }
            }
        }
        else if (!selectedValrevioFileList.Contains(valrevioFileManager.file))
        {
            selectedValrevioFileList.Add(valrevioFileManager.file);
        }
        // Any add marks the add button's text as active.
        enterBtnText.color = Color.white;
    }

    /// <summary>
    /// 移除视频item
    /// </summary>
    /// <param name="valrevioFileManager"></param>
    public void RemoveSelectedItem(ValrevioFileManager valrevioFileManager)
    {
        // Mirrors AddSelectedItem: a folder removes each of its files, and a file removes itself.
        if (valrevioFileManager.file.type == FileType.Forder)
        {
            if (valrevioFileManager.fileList != null && valrevioFileManager.fileList.Count > 0)
            {
                for (int i = 0; i < valrevioFileManager.fileList.Count; i++)
                {
                    if (selectedValrevioFileList.Contains(valrevioFileManager.fileList[i]))
                    {
                        selectedValrevioFileList.Remove(valrevioFileManager.fileList[i]);
                    }
                }
            }
        }
        else if (selectedValrevioFileList.Contains(valrevioFileManager.file))
        {
            selectedValrevioFileList.Remove(valrevioFileManager.file);
        }
        // Once nothing is selected, the add button's text goes back to half alpha.
        if (selectedValrevioFileList.Count == 0)
        {
            Color color = Color.white;
            color.a = 0.5f;
            enterBtnText.color = color;
        }
    }

    /// <summary>
    /// 添加视频item按钮点击
    /// </summary>
    public void OnAddVideoButtonClick()
    {
        Debug.Log("devA 添加所有视频");
        // isFirstIn is reset so that the first file opened in this batch becomes
        // valrevioVideoPlayFile.
        if (selectedValrevioFileList.Count > 0)
        {
            // Each file goes through OpenFile in selection order. The events below are sent even
            // when the selection is empty.
            isFirstIn = true;
            valrevioVideoPlayFile = null;
            valrevioVideoPlayFileList.Clear();
            for (int i = 0; i < selectedValrevioFileList.Count; i++)
            {
                OpenFile(selectedValrevioFileList[i]);
            }
        }

        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);
        // Rows are hidden between PlayListChanged and CloseAddFile, so the panel is empty when it
        // closes.
        ClearValrevioFiles();
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.CloseAddFile);
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ValrevioVideoListPlay);
    }

    /// <summary>
    /// 添加全部视频按钮
    /// </summary>
    private bool bAllSelected = false;

    public void OnSelectAllVideoButtonClick()
    {
        // The storage-root rows at depth -1 are not selectable, so select-all does nothing there
        // and the toggle stays as it is.
        if (depth == -1)
        {
            return;
        }

        if (allValrevioFileManagerList.Count > 0)
        {
            if (!bAllSelected)
            {
                for (int i = 0; i < allValrevioFileManagerList.Count; i++)
                {
                    // Rows hidden by an earlier view are left as they are.
                    if (allValrevioFileManagerList[i].gameObject.activeSelf)
                        allValrevioFileManagerList[i].OnSelected();
                }
            }
            else
            {
                for (int i = 0; i < allValrevioFileManagerList.Count; i++)
                {
                    if (allValrevioFileManagerList[i].gameObject.activeSelf)
                        allValrevioFileManagerList[i].OnUnSelected();
                }
            }
        }

        bAllSelected = !bAllSelected;
    }

    /// <summary>
    /// 文件item打开按钮
    /// </summary>
    public void OnOpenBtnClick(string path)
    {
        Debug.Log("devC 调用了OnOpenBtnClick");
        // Every open starts a new thread. ReadAllVideoByThread takes the allVideoValrevioFile
        // lock, so a second scan waits until the first has finished.
        StartSearchThread(path);
    }

    private void StartSearchThread(string path)
    {
        // The lambda captures path, so each thread scans the folder it was started for.
        searchThread = new Thread(() => { ReadAllVideoByThread(path); });
        searchThread.Start();
    }


    /// <summary>
    /// Runs every frame from Update. The button named Up is enabled at scrollbar value 0 and the
    /// one named Down at value 1, which matches SliderMoveUp raising the value.
    /// </summary>
    private void ChangeUpAndDownImage()
    {
        if (videoCount <= minShowCount)
        {
            buttonSwitchUp.CloseCollider();
            buttonSwitchDown.CloseCollider();
            return;
        }

        if (scrollbar.value - tolerantValue <= 0)
        {
            buttonSwitchUp.OpenCollider();
            buttonSwitchDown.CloseCollider();
            Debug.Log("devB 开启向上翻页");
            Debug.Log($"devA scrollbar.value=={scrollbar.gameObject.name}", scrollbar.gameObject);

            // Values just above 0 within tolerantValue are snapped to exactly 0.
            scrollbar.value = 0;
        }
        else if (scrollbar.value + tolerantValue >= 1)
        {
            buttonSwitchUp.CloseCollider();
            buttonSwitchDown.OpenCollider();
        }
        else
        {
            buttonSwitchUp.OpenCollider();
            buttonSwitchDown.OpenCollider();
        }
    }

    /// <summary>
    /// 滑动条向上翻页
    /// </summary>
    public void SliderMoveUp()
    {
        Debug.Log("devB 向上翻页");
        if (sliderChangeCoroutine != null)
            StopCoroutine(sliderChangeCoroutine);
        // 如果适应高度还能向下翻页
        if ((VideoCount + minShowCount - 1) / minShowCount <= 1)
            return;

        // 如果当前已经到滑动条最上方，无法翻页
        if (scrollbar.value + Single.Epsilon >= 1)
            return;

        buttonSwitchDown.OpenCollider();

        // 下一页滑动条对应的值
        float endValue = scrollbar.value + ((float)minShowCount / (VideoCount - minShowCount));

        // 如果到尾页，就把按钮改为不可用状态
        if (endValue >= 1)
        {
            buttonSwitchUp.CloseCollider();
            endValue = 1;
        }

        sliderChangeCoroutine = StartCoroutine(AsyncSetSliderValue(scrollbar.value, endValue));
    }

    /// <summary>
    /// 滑动条向下翻页
    /// </summary>
    public void SliderMoveDown()
    {
        if (sliderChangeCoroutine != null)
            StopCoroutine(sliderChangeCoroutine);

        // 如果适应高度还能向下翻页
        if ((VideoCount + minShowCount - 1) / minShowCount <= 1)
            return;

        if (scrollbar.value - Single.Epsilon <= 0)
            return;

        // Same page step as SliderMoveUp, taken downward. With 12 rows, 0.714 goes to 0, and a
        // further step from 0.5 would give -0.21, which is clamped to 0.
        float endValue = scrollbar.value - ((float)minShowCount / (VideoCount - minShowCount));

        buttonSwitchUp.OpenCollider();

        if (endValue < 0)
        {
            buttonSwitchDown.CloseCollider();
            endValue = 0;
        }

        sliderChangeCoroutine = StartCoroutine(AsyncSetSliderValue(scrollbar.value, endValue));
    }

    /// <summary>
    /// Moves the value toward end at a speed of distance times sliderChangeSpeed, but never slower
    /// than one page times sliderChangeSpeed. With a 0.714 page and speed 2, that is 1.43 per
    /// second, so one page takes about 0.5 s. Overshoot is clamped to end. When start equals end
    /// the loop never runs. It is only started after the page check, so VideoCount - minShowCount
    /// is positive.
    /// </summary>
    IEnumerator AsyncSetSliderValue(float start, float end)
    {
        bool bAdd = end > start;
        float deltaValue = (end - start) * sliderChangeSpeed;
        var minDeltaValue = ((float)minShowCount / (VideoCount - minShowCount)) * sliderChangeSpeed;
        deltaValue = deltaValue >= 0 ? Mathf.Max(minDeltaValue, deltaValue) : -Mathf.Max(minDeltaValue, -deltaValue);
        while (bAdd ? scrollbar.value < end : scrollbar.value > end)
        {
            scrollbar.value += deltaValue * Time.deltaTime;
            if (bAdd)
            {
                if (scrollbar.value >= end)
                {
                    scrollbar.value = end;
                    yield break;
                }
            }
            else
            {
                if (scrollbar.value <= end)
                {
                    scrollbar.value = end;
                    yield break;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Rows are hidden, not destroyed, and the next OnEnable destroys them through ClearAllVideo.
    /// Both scan collections are cleared under the tmpVideoDic lock, the same lock FindVideos holds
    /// while adding.
    /// </summary>
    private void OnDisable()
    {
        ClearValrevioFiles();
        allValrevioFileManagerList.Clear();
        selectedValrevioFileList.Clear();
        // The search thread reads and writes both lists under the tmpVideoDic lock.
        lock (tmpVideoDic)
        {
            tmpVideoDic.Clear();
            allVideoValrevioFile.Clear();
        }
        VideoCount = 0;
    }

    /// <summary>
    /// Runs on the search thread. The lock on allVideoValrevioFile keeps two overlapping scans from
    /// adding to that list at the same time.
    /// </summary>
    void ReadAllVideoByThread(string path)
    {
        lock (allVideoValrevioFile)
        {
            FindVideos(path, allVideoValrevioFile, true);
        }
    }

    private void Update()
    {
        // 更新滑动条左右翻页的按钮状态
        ChangeUpAndDownImage();


        // Each queued entry counts toward VideoCount for paging, whether its row is new or reused.
        lock (tmpVideoDic)
        {
            if (tmpVideoDic.Count > 0)
            {
                foreach (var item in tmpVideoDic)
                {
                    // Rows are matched by path, not by object, because the scanner creates new
                    // ValrevioFile instances on every scan.
                    int index = allValrevioFileManagerList.FindIndex(x => x.file.path.Equals(item.Key.path));
                    if (index != -1)
                    {
                        Debug.Log("devA 有重复，直接显示");
                        allValrevioFileManagerList[index].gameObject.SetActive(true);
                    }
                    else
                    {
                        var valrevioFileManager = Instantiate(filePrefab, content.transform).GetComponent<ValrevioFileManager>();
                        if (valrevioFileManager)
                        {
                            // A folder entry passes its file list to the row, and a single file
                            // passes null.
                            valrevioFileManager.SetFileMessage(item.Key, item.Value, null);
                            allValrevioFileManagerList.Add(valrevioFileManager);
                        }
                    }

                    VideoCount++;
                }

                // The queue is cleared after the foreach, because a Dictionary cannot be changed
                // while it is being enumerated.
                tmpVideoDic.Clear();
            }
        }
    }

    /// <summary>
    /// Adds or re-shows a single file row, matched by path, outside the scan queue. The else branch
    /// also covers a null list by creating a new one.
    /// </summary>
    public void AndroidAddVideo(ValrevioFile valrevioItem)
    {
        if (allValrevioFileManagerList != null && allValrevioFileManagerList.Count > 0)
        {
            int index = allValrevioFileManagerList.FindIndex(x => x.file.path.Equals(valrevioItem.path));
            if (index != -1)
            {
                Debug.Log("devA 有重复，直接显示");
                allValrevioFileManagerList[index].gameObject.SetActive(true);
            }
            else
            {
                var valrevioFileManager = Instantiate(filePrefab, content.transform).GetComponent<ValrevioFileManager>();
                if (valrevioFileManager)
                {
                    valrevioFileManager.SetFileMessage(valrevioItem, null, null);
                    allValrevioFileManagerList.Add(valrevioFileManager);
                }
            }
        }
        else
        {
            Debug.Log("devA 添加文件脚本未初始化 allValrevioFileManagerList");
            var valrevioFileManager = Instantiate(filePrefab, content.transform).GetComponent<ValrevioFileManager>();
            if (valrevioFileManager)
            {
                allValrevioFileManagerList = new List<ValrevioFileManager>();
                allValrevioFileManagerList.Add(valrevioFileManager);
                valrevioFileManager.SetFileMessage(valrevioItem, null, null);
            }
        }
    }

    /// <summary>
    /// 将文件列表实例化为item
    /// </summary>
    public void InstantiateValrevioFileManager(List<ValrevioFile> list, SelectState selected,
        ValrevioFileManager parent = null)
    {
        //清空
        ClearValrevioFiles();
        if (list != null && list.Count > 0)
        {
            depth = 1;
            for (int i = 0; i < list.Count; i++)
            {
                int index = allValrevioFileManagerList.FindIndex(x => x.file.path.Equals(list[i].path));
                if (index != -1)
                {
                    Debug.Log("devA 有重复，直接显示");
                    allValrevioFileManagerList[index].gameObject.SetActive(true);
                    if (selected == SelectState.Selected)
                    {
                        allValrevioFileManagerList[index].OnSelected();
                    }
                    else if (selected == SelectState.UnSelect)
                    {
                        allValrevioFileManagerList[index].OnUnSelected();
                    }
                }
                else
                {
                    var valrevioFileManager = Instantiate(filePrefab, content.transform).GetComponent<ValrevioFileManager>();
                    if (valrevioFileManager)
                    {
                        valrevioFileManager.SetFileMessage(list[i], null, parent);
                        allValrevioFileManagerList.Add(valrevioFileManager);
                        if (selected == SelectState.Selected)
                        {
                            valrevioFileManager.OnSelected();
                        }
                        else if (selected == SelectState.UnSelect)
                        {
                            valrevioFileManager.OnUnSelected();
                        }
                    }
                }

                // Counts every listed file so the paging math covers this view.
                videoCount++;
            }
        }
    }

    /// <summary>
    /// Recursive walk. showView is true only for the path the scan started at, so that folder's own
    /// files are queued one by one. Every subdirectory at any depth is queued as a single folder
    /// entry that holds only its direct files. A missing path returns at once.
    /// </summary>
    private void FindVideos(string path, List<ValrevioFile> list, bool showView)
    {
        if (!Directory.Exists(path)) return;
        DirectoryInfo dir = new DirectoryInfo(path);
        FileInfo[] files;
        try
        {
            files = dir.GetFiles("*");
        }
        catch (UnauthorizedAccessException)
        {
            // A folder the app may not read is skipped, and the scan goes on with the next one.
            return;
        }
        if (files.Length != 0)
        {
            ValrevioFile anFolder = null;
            List<ValrevioFile> anFolderList = null;
            if (!showView)
            {
                anFolderList = new List<ValrevioFile>();
                // The folder name is the last segment after '/': "/storage/emulated/0/Movies"
                // gives "Movies".
                string[] tempStrings = path.Split('/');
                anFolder = new ValrevioFile(tempStrings[tempStrings.Length - 1], FileType.Forder, path);
            }

            // All of this directory's files are queued under one lock, so Update never sees part
            // of this directory's entries.
            lock (tmpVideoDic)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // FileType.None marks files FileUtils does not accept, and they are skipped.
                    FileType fileType = GetFileType(files[i]);
                    if (fileType != FileType.None)
                    {
                        ValrevioFile file = new ValrevioFile(files[i].Name, fileType, files[i].FullName);
                        // The list only gains paths it does not already hold, so rescanning a
                        // folder leaves allVideoValrevioFile without duplicate paths. A file is
                        // still queued for display either way.
                        if (list.FindIndex(x => x.path.Equals(files[i].FullName)) == -1)
                        {
                            list.Add(file);
                        }

                        if (showView)
                        {
                            // Dictionary.Add throws on a duplicate key. Keys are fresh ValrevioFile
                            // objects compared by reference, so each file adds a new entry even
                            // when the path was already queued.
                            tmpVideoDic.Add(file, null);
                        }
                        else
                        {
                            anFolderList.Add(file);
                        }
                    }
                }

                if (anFolderList != null && anFolderList.Count > 0)
                {
                    // A subfolder is queued only when it holds at least one accepted file, so
                    // empty folders produce no row.
                    tmpVideoDic.Add(anFolder, anFolderList);
                }
            }
        }

        DirectoryInfo[] dirs = dir.GetDirectories();
        if (dirs.Length != 0)
        {
            for (int i = 0; i < dirs.Length; i++)
            {
                // Recursion passes false, so every deeper level is grouped into folder entries,
                // never single rows.
                FindVideos(dirs[i].FullName, list, false);
            }
        }
    }

    /// <summary>
    /// 获取文件类型
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    private FileType GetFileType(FileInfo file)
    {
        // Takes the text after the last dot: ".../clip.mp4" gives "mp4". With no dot, LastIndexOf
        // returns -1, so the whole FullName is passed on.
        var currSuffix = file.FullName.Substring(file.FullName.LastIndexOf(".") + 1);
        return FileUtils.GetFileType(currSuffix);
    }

    /// <summary>
    /// 打开单个文件
    /// </summary>
    /// <param name="f"></param>
    public void OpenFile(ValrevioFile f)
    {
        Debug.Log("devA allVideoValrevioFile length== " + allVideoValrevioFile.Count);
        // A new entry starts with its time, last position, delete flag and status all set to "0".
        // fileType stores the FileType as an int.
        ValrevioVideoPlayerFile playerFile = new ValrevioVideoPlayerFile();
        playerFile.videoName = f.name;
        playerFile.videoPath = f.path;
        playerFile.videoTime = "0";
        playerFile.lastTime = "0";
        playerFile.isDelete = "0";
        playerFile.playStatus = "0";
        playerFile.fileType = (int)f.type;

        // Contains relies on ValrevioVideoPlayerFile equality against the history list. Only a file
        // already in history is re-added and recorded in valrevioVideoPlayFileList. Either way, the
        // first file of the batch is kept as valrevioVideoPlayFile.
        if (HistroyPlayListManager.GetInstance().historyPlayList.videoList.Contains(playerFile))
        {
            HistroyPlayListManager.GetInstance().ReAddVideoPlayFile(playerFile);
            valrevioVideoPlayFileList.Add(playerFile);
            if (isFirstIn)
            {
                isFirstIn = false;
                valrevioVideoPlayFile = playerFile;
            }
        }
        else
        {
            HistroyPlayListManager.GetInstance().AddVideoPlayFile(playerFile);
            if (isFirstIn)
            {
                isFirstIn = false;
                valrevioVideoPlayFile = playerFile;
            }
        }


        Debug.Log("historyPlayList.videoList.Count:" +
                  HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count);
    }

    /// <summary>
    /// 清空列表
    /// </summary>
    public void ClearValrevioFiles()
    {
        // Rows are hidden rather than destroyed so Update and InstantiateValrevioFileManager can
        // show them again by path. Selections are left unchanged.
        for (int i = content.transform.childCount, j = 0; j < i; j++)
        {
            GameObject obj = content.transform.GetChild(j).gameObject;
            obj.SetActive(false);
        }

        videoCount = 0;
    }

    /// <summary>
    /// 返回按钮点击
    /// </summary>
    public void OnBackBtnClick()
    {
        // Depth -1 closes the panel. Depth 0 rebuilds the root rows when a storage path is known,
        // or closes the panel otherwise. Depth 1 goes back to the scan view.
        if (depth == -1)
        {
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.CloseAddFile);
        }
        else if (depth == 0)
        {
            // The SD path is asked for again on each back from depth 0 and stored in sdkUrl, which
            // SelectedVideos reads later.
            sdkUrl = jc.CallStatic<string>("getStoragePath", context, true);
            string otgTempUrl = "";
            if (!String.IsNullOrEmpty(sdkUrl) && !String.IsNullOrEmpty(otgTempUrl))
            {
                ClearAllVideo();
                InstanceFolder(sdkUrl, otgTempUrl, rootUrl);
            }
            else if (!String.IsNullOrEmpty(sdkUrl))
            {
                ClearAllVideo();
                InstanceFolder(sdkUrl, "", rootUrl);
            }
            else if (!String.IsNullOrEmpty(otgTempUrl))
            {
                ClearAllVideo();
                InstanceFolder("", otgTempUrl, rootUrl);
            }
            else
            {
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.CloseAddFile);
            }
        }
        else if (depth == 1)
        {
            // After a depth-0 back has filled sdkUrl, SelectedVideos shows the root rows again
            // rather than rescanning.
            ClearValrevioFiles();
            searchThread.Abort();
            depth = 0;
            SelectedVideos();
        }

        // After any back, the history row whose path matches the loaded AVPro video gets the
        // playing colour and the pause label. This indexes videoPlayListContent's children with
        // the history list index, so both must be in the same order.
        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.AVPRO &&
            !string.IsNullOrEmpty(VideoPlayerManager.Instance.mediaPlayer_AVPro.m_VideoPath))
        {
            for (int i = 0; i < HistroyPlayListManager.instance.historyPlayList.videoList.Count; i++)
            {
                if (HistroyPlayListManager.instance.historyPlayList.videoList[i].videoPath.Equals(
                        VideoPlayerManager.Instance.mediaPlayer_AVPro.m_VideoPath))
                {
                    videoPlayListContent.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>().color =
                        playingColor;
                    videoPlayListContent.transform.GetChild(i).GetChild(1).GetComponent<Text>().color = playingColor;
                    videoPlayListContent.transform.GetChild(i).GetChild(1).GetComponent<Text>().text =
                        LanguageManager.Instance.LanguageSetUIText("video_pause");
                    videoPlayListContent.transform.GetChild(i).GetComponent<ValrevioVideo>().isPlaying = true;
                }
            }
        }

        // Same marking for the UMP player, matched on its Path.
        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.UMP &&
            !string.IsNullOrEmpty(VideoPlayerManager.Instance.umpMediaPlayer.Path))
        {
            for (int i = 0; i < HistroyPlayListManager.instance.historyPlayList.videoList.Count; i++)
            {
                if (HistroyPlayListManager.instance.historyPlayList.videoList[i].videoPath.Equals(
                        VideoPlayerManager.Instance.umpMediaPlayer.Path))
                {
                    videoPlayListContent.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>().color =
                        playingColor;
                    videoPlayListContent.transform.GetChild(i).GetChild(1).GetComponent<Text>().color = playingColor;
                    videoPlayListContent.transform.GetChild(i).GetChild(1).GetComponent<Text>().text =
                        LanguageManager.Instance.LanguageSetUIText("video_pause");
                    videoPlayListContent.transform.GetChild(i).GetComponent<ValrevioVideo>().isPlaying = true;
                }
            }
        }

        // With nothing selected, a player that has a path but is not playing gets
        // ChangePlayStatus(true). isAddFile is then set so this runs only once until isAddFile
        // becomes false again.
        if (selectedValrevioFileList.Count == 0)
        {
            if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.AVPRO &&
                !string.IsNullOrEmpty(VideoPlayerManager.Instance.mediaPlayer_AVPro.m_VideoPath) &&
                VideoPlayerManager.Instance.mediaPlayer_AVPro.Control.IsPlaying() == false &&
                !PlayListSettingManager.instance.isAddFile)
            {
                VideoPlayerManager.Instance.ChangePlayStatus(true);
                PlayListSettingManager.instance.isAddFile = true;
            }

            if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.UMP &&
                !string.IsNullOrEmpty(VideoPlayerManager.Instance.umpMediaPlayer.Path) &&
                VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying == false &&
                !PlayListSettingManager.instance.isAddFile)
            {
                VideoPlayerManager.Instance.ChangePlayStatus(true);
                PlayListSettingManager.instance.isAddFile = true;
            }
        }
    }

    private void EnterAddButtonExit(BaseEventData arg0)
    {
        enterAddButton.GetComponent<Image>().sprite = normalSprite;
    }

    /// <summary>
    /// Clicks do nothing while the selection is empty. Afterwards the button goes back to its
    /// normal sprite and dimmed text.
    /// </summary>
    private void EnterAddButtonClick(BaseEventData arg0)
    {
        if (selectedValrevioFileList.Count > 0)
        {
            OnAddVideoButtonClick();
            enterAddButton.GetComponent<Image>().sprite = normalSprite;
            Color color = Color.white;
            color.a = 0.5f;
            enterBtnText.color = color;
        }
    }

    private void EnterAddButtonEnter(BaseEventData arg0)
    {
        // Hover only shows while something is selected. Exit always restores the normal sprite.
        if (selectedValrevioFileList.Count > 0)
        {
            enterAddButton.GetComponent<Image>().sprite = hoverSprite;
        }
    }

    private void AllSelecteButtonExit(BaseEventData arg0)
    {
        allSelecteButton.GetComponent<Image>().sprite = normalSprite;
    }

    private void AllSelecteButtonClick(BaseEventData arg0)
    {
        OnSelectAllVideoButtonClick();
    }

    private void AllSelecteButtonEnter(BaseEventData arg0)
    {
        allSelecteButton.GetComponent<Image>().sprite = hoverSprite;
    }

    /// <summary>
    /// Colour given to the title and status text of the history row that is playing, in
    /// OnBackBtnClick.
    /// </summary>
    Color playingColor = new Color(1, 0.302f, 0, 1);


    private AndroidJavaClass jc;
    private AndroidJavaObject context;
    private string sdkUrl;

    /// <summary>
    /// The first file handled by OpenFile in the latest add batch, whether or not it was already in
    /// history.
    /// </summary>
    [HideInInspector] public ValrevioVideoPlayerFile valrevioVideoPlayFile;
}

/// <summary>
/// Plain data for a file or folder entry. It has no Equals override, so lists and dictionary keys
/// compare by reference, which is why rows are matched by path elsewhere.
/// </summary>
public class ValrevioFile
{
    public ValrevioFile(string name, FileType type, string path)
    {
        this.name = name;
        this.type = type;
        this.path = path;
    }

    public string name;
    public FileType type;
    public string path;
}
