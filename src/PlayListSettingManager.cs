/*
 * Switches the playlist header between its normal, edit and empty-list layouts, and keeps the
 * delete button's look in step with row selection. The empty-list layout follows the bool carried
 * by PlayListIsEmpty, while PlayListVideoState makes it rescan the rows under content. Edit mode
 * is entered with OnEditorClick and left with OnCancelClick. A confirmation panel opens only when
 * some row is selected. Adding a file may first call ChangePlayStatus on a playing video, at most
 * once, before OpenAddFile is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using RenderHeads.Media.AVProVideo;
using TMPro;

/// <summary>
/// Drives the playlist header buttons and the edit (multi-select delete) state. Selection lives on
/// the ValrevioVideo children of content.
/// </summary>
public class PlayListSettingManager : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives this component; only OnEditorClick and OnCancelClick change it.
	/// </summary>
	public static bool InEditorState = false;
    public static PlayListSettingManager instance;

    public GameObject addBtnObj;
    public GameObject editorBtnObj;
    public GameObject cancelBtnObj;
    public GameObject allSeletedBtnObj;
    public GameObject deletedBtnObj;

    private TextMeshProUGUI deletedBtnText;
    public Sprite hoverEnableSprite;
    public Sprite hoverDisEnableSprite;

    public GameObject enterPanelObj;
    public GameObject maskPanelObj;
    public GameObject addCenterBtnObj; //空播放列表状态下，的添加视频按钮

    public GameObject nullText;
    public GameObject nullTextTitle;
    public GameObject content;
    /// <summary>
    /// True until the first add click that finds a video playing. Nothing here sets it back, so
    /// later add clicks skip ChangePlayStatus.
    /// </summary>
    public bool isAddFile = true;

    /// <summary>
    /// Despite its name, it counts the unselected rows seen during the last RefreshDeleteButton
    /// scan.
    /// </summary>
    public int playListVideoSelectCount = 0;//记录播放列表中的数


    private void Awake()
	{
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayListIsEmpty, BtnControl);
        allSeletedBtnObj.SetActive(false);
        // The first child of deletedBtnObj must have a PlayerUIButton_Collider and a child named
        // Text with a TextMeshProUGUI, or Start throws.
        deletedBtnText = deletedBtnObj.transform.GetChild(0).Find("Text").GetComponent<TextMeshProUGUI>();
        deletedBtnObj.transform.GetChild(0).GetComponent<PlayerUIButton_Collider>().isHoverScale = false;
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayListVideoState, RefreshDeleteButton);
        // The delete and select-all buttons stay hidden until edit mode.
        deletedBtnObj.SetActive(false);

    }
    /// <summary>
    /// 播放列表状态下选择框是否被点击，实际逻辑是视频是否被点击
    /// </summary>
    /// <param name="args"></param>
    private void RefreshDeleteButton(object[] args)
    {
        // For three rows with none selected, the count reaches 3, equal to childCount, so the
        // disabled look is set. With the second row selected, the scan returns at index 1 with the
        // enabled look. An empty content also gives 0 == 0 and the disabled look.
        playListVideoSelectCount = 0;
        //遍历播放列表是否有点击过的视频信息bSelected默认为false
        for (int i = 0; i < content.transform.childCount; i++)
        {
            // Every child of content must have a ValrevioVideo component. The first selected row
            // enables the delete look and stops the scan.
            if (content.transform.GetChild(i).GetComponent<ValrevioVideo>().bSelected)
            {
                deletedBtnText.color = Color.white;
                deletedBtnObj.transform.GetChild(0).GetComponent<PlayerUIButton_Collider>().hovSprite = hoverEnableSprite;
                deletedBtnObj.transform.GetChild(0).GetComponent<PlayerUIButton_Collider>().isHoverScale = true;
                return;
            }
            else
            {
                playListVideoSelectCount++;
            }
        }
        if (playListVideoSelectCount == content.transform.childCount)
        {
            deletedBtnObj.transform.GetChild(0).GetComponent<PlayerUIButton_Collider>().hovSprite = hoverDisEnableSprite;
            Color newColor = Color.white;
            newColor.a = 0.5f;
            deletedBtnText.color = newColor;
            deletedBtnObj.transform.GetChild(0).GetComponent<PlayerUIButton_Collider>().isHoverScale = false;
        }
    }

    public void OnClickAddFile()
    {
        // Each drive type checks its own player. When it is playing and isAddFile is still true,
        // ChangePlayStatus(true) is called once. OpenAddFile is sent in every case.
        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.Normal && VideoPlayerManager.Instance.mediaPlayer_AVPro.Control.IsPlaying() && isAddFile == true)
        {
            VideoPlayerManager.Instance.ChangePlayStatus(true);
            isAddFile = false;
        }
        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.UMP && isAddFile == true && VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying == true)
        {
            VideoPlayerManager.Instance.ChangePlayStatus(true);
            isAddFile = false;
        }
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.OpenAddFile);
    }

    /// <summary>
    /// 处理一些按钮状态
    /// </summary>
    /// <param name="args"></param>
    private void BtnControl(params object[] args)
    {
        // args[0] must be a bool, with true meaning the list is empty. The cancel, select-all and
        // delete buttons and InEditorState are left as they are.
        if ((bool)args[0])
        {
            addCenterBtnObj.SetActive(true);
            addBtnObj.SetActive(false);
            editorBtnObj.SetActive(false);

            nullText.SetActive(true);
            nullTextTitle.SetActive(true);
        }
        else
        {
            addBtnObj.SetActive(true);
            editorBtnObj.SetActive(true);
            addCenterBtnObj.SetActive(false);

            nullText.SetActive(false);
            nullTextTitle.SetActive(false);
        }
    }


    public void OnEditorClick()
    {

        addBtnObj.SetActive(false);
        editorBtnObj.SetActive(false);
        cancelBtnObj.SetActive(true);

        InEditorState = true;
        allSeletedBtnObj.SetActive(true);
        deletedBtnObj.SetActive(true);

        // Sent so RefreshDeleteButton refreshes the delete button for the current selection.
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListVideoState);
    }


    /// <summary>
    /// Row selections are not cleared here, so rows keep bSelected for the next edit session.
    /// </summary>
    public void OnCancelClick()
    {
        addBtnObj.SetActive(true);
        editorBtnObj.SetActive(true);
        cancelBtnObj.SetActive(false);

        InEditorState = false;
        allSeletedBtnObj.SetActive(false);
        deletedBtnObj.SetActive(false);
    }

    /// <summary>
    /// With no row selected nothing opens, so a delete click without a selection does nothing.
    /// </summary>
    public void OnShowEnterPanel()
    {
        //确认是否有选中视频
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).GetComponent<ValrevioVideo>().bSelected)
            {
                maskPanelObj.SetActive(true);
                enterPanelObj.SetActive(true);
                return;
            }
        }
    }

    public void OnHideEnterPanel()
    {
        maskPanelObj.SetActive(false);
        enterPanelObj.SetActive(false);
    }

    /// <summary>
    /// Hides every header button but leaves InEditorState unchanged.
    /// </summary>
    public void NoVideoState()
    {
        allSeletedBtnObj.SetActive(false);
        deletedBtnObj.SetActive(false);
        addBtnObj.SetActive(false);
        editorBtnObj.SetActive(false);
        cancelBtnObj.SetActive(false);
    }

    private void OnDestroy()
    {
        // Removes the two listeners added in Start.
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayListIsEmpty, BtnControl);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayListVideoState, RefreshDeleteButton);


    }
}
