/*
 * Drives one playlist row, bound by index to an entry in HistroyPlayListManager's history list.
 * That entry's string fields playStatus, lastTime, videoTime and isDelete decide the status and
 * duration texts. SetVideoMessage fills the row, and ChangePlayTime, ChangePlayState and
 * OnChangeUI refresh it as playback moves on. Clicking the row either starts playback through the
 * history manager or, in the playlist's edit mode, toggles a checkbox and reports it through
 * VALREVIO_Events_Player. The row also listens on that event bus for new-video, first-play,
 * previous and next requests, and entering or leaving edit mode slides the name and time texts
 * through timer callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ValrevioVideo : MonoBehaviour {
    /// <summary>
    /// The position of this row's entry in historyPlayList.videoList. Every history read and write
    /// here uses it, so ChangeIndex must keep it matching the entry shown.
    /// </summary>
    public int index;

    public FileType fileType;
    private Text videoTimeText;
    private Text videoTotalTimeText;
    private Text videoNameText;
    private RectTransform nameTextMask;
    public GameObject closeObj;
    private Image checkImage;
    public Sprite noCheckSprite;
    public Sprite checkedSprite;
    /// <summary>
    /// Orange-red (1, about 0.30, 0) marks the playing row; the grey noPlayColor marks idle times
    /// and deleted names.
    /// </summary>
    private Color playingColor = new Color(255f / 255f, 77f / 255, 0, 1);
    private Color noPlayColor = new Color(0.5f, 0.51f, 0.541f, 1);
    public bool isPlaying;//用于关闭选中切换防止状态不是特别好
    float moveOffsetX = 50f;
    /// <summary>
    /// Init captures these starting positions once. MoveLeft and MoveRight offset from them rather
    /// than from the current position, so repeated slides do not drift.
    /// </summary>
    Vector3 nameLocalPos;
    Vector3 videoTimeLocalPos;
    [HideInInspector]
    public bool bSelected = false;
    bool bInit;
    FileUrlType urlType = FileUrlType.Local;
    /// <summary>
    /// Set by VideoIsInvalid and cleared by SetVideoMessage and PlayVideo. While it is set, most
    /// status-text updates are skipped so the invalid text stays.
    /// </summary>
    bool isInvalid;

    int timerId;
    float moveStep;
    private void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        // Each time the row is enabled the close button is hidden; OnButtonEnter shows it on
        // hover.
        closeObj.SetActive(false);
    }
    /// <summary>
    /// 初始化UI
    /// </summary>
    void Init()
    {
        // transform.Find returns null for a missing child and the GetComponent call on it then
        // throws. The row therefore needs children VideoTime, VideoTotalTime,
        // VideoNameMask/VideoName and CheckImage.
        bInit = true;
        videoTimeText = transform.Find("VideoTime").GetComponent<Text>();
        videoTotalTimeText = transform.Find("VideoTotalTime").GetComponent<Text>();
        nameTextMask = (RectTransform)transform.Find("VideoNameMask");
        videoNameText = transform.Find("VideoNameMask/VideoName").GetComponent<Text>();
        checkImage = transform.Find("CheckImage").GetComponent<Image>();
        nameLocalPos = nameTextMask.transform.localPosition;
        videoTimeLocalPos = videoTimeText.transform.localPosition;
    }
    /// <summary>
    /// 设置一些信息
    /// </summary>
    public void SetVideoMessage(int v, FileType fType,FileUrlType urlType = FileUrlType.Local)
    {
        isInvalid = false;
        this.urlType = urlType;
        isPlaying = false;
        // Covers a call made before Awake has run.
        if (!bInit)
            Init();
        index = v;
        fileType = fType;
        Debug.Log("dbg设置视频类型：" + fType);
        videoNameText.text = HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoName;
        // Status text: a playStatus of "0" means not played. Otherwise, equal lastTime and
        // videoTime means played to the end, and any other pair shows the played label followed by
        // lastTime.
        if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].playStatus == "0")
        {
            videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_notplay");
        }
        else
        {
            if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime == HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime)
                videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("setting_played");
            else
            videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_played") + HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime;
            videoTimeText.color = Color.white;
        }
        // A videoTime of "0" empties the total-time text; both branches set the name colour to
        // white.
        if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime == "0")
        {
            videoTotalTimeText.text = "";
            videoNameText.color = Color.white ;

        }
        else
        {
            videoTotalTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_video_total_time") + HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime;
            videoNameText.color = Color.white;
        }
        // isDelete "2" marks a deleted or invalid entry; the status text is replaced and the name
        // greyed.
        if(HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].isDelete == "2")
        {
            videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("setting_playList_delete");
            videoNameText.color = noPlayColor;
        }
    }
    public void ChangeIndex(int index)
    {
        this.index = index;
    }
    /// <summary>
    /// 改变播放时间显示
    /// </summary>
    public void ChangePlayTime()
    {
        // The played-to-end text is used only when videoTime is known (not "0") and lastTime has
        // reached it.
        if (!HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime.Equals("0")
            && HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime.Equals(HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime))
        {
            if(!isInvalid)
            videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("setting_played");
        }
        else
        {
            if(!isInvalid)
            {
                // The AVPro player is checked first when it has a control and a path; otherwise
                // the UMP player is checked. In either case the resume text is written only while
                // that player is not playing and lastTime is not "0".
                if (VideoPlayerManager.Instance.mediaPlayer_AVPro.Control != null && !string.IsNullOrEmpty(VideoPlayerManager.Instance.mediaPlayer_AVPro.m_VideoPath))
                {
                    //有播放视频，所以设置非播放视频内容
                    if (!(VideoPlayerManager.Instance.mediaPlayer_AVPro.Control.IsPlaying() ) && !HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime.Equals("0"))
                    {
                        videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_played") + HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime;
                    }

                }
                else
                {
                    if (VideoPlayerManager.Instance.umpMediaPlayer != null && !string.IsNullOrEmpty(VideoPlayerManager.Instance.umpMediaPlayer.Path))
                    {
                        if (!VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying && !HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime.Equals("0"))
                        {
                            videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_played") + HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime;
                        }

                    }
                }
            }
        }
        // Refreshed after the status branch, unless videoTime is still "0".
        if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime != "0")
            videoTotalTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_video_total_time") + HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime;
    }
    /// <summary>
    /// 进入编辑状态
    /// </summary>
    public void InEditorState()
    {
        // The previous slide timer is removed first so that a quick enter and leave does not leave
        // two slides moving the texts in opposite directions.
        TimerManager.Instance.RemoveTimerEvent(timerId);
        timerId = TimerManager.Instance.AddTimeEvent(MoveRight, 0, 10);
        
        checkImage.gameObject.SetActive(true);
        checkImage.sprite = noCheckSprite;
    }
    /// <summary>
    /// 退出编辑状态
    /// </summary>
    public void OutEditorState()
    {
        TimerManager.Instance.RemoveTimerEvent(timerId);
        timerId = TimerManager.Instance.AddTimeEvent(MoveLeft, 0, 10);
        checkImage.gameObject.SetActive(false);
        checkImage.sprite = noCheckSprite;
        // Leaving edit mode clears the checkbox state as well as its sprite.
        bSelected = false;

    }
    //编辑状态下的左右移动
    void MoveLeft()
    {
        // moveStep runs from 0 to 10; at 10, the time text moves 50 units and the name 25.
        moveStep--;
        // Stops at 0, so leaving edit mode before the move right has finished ends at the start.
        moveStep = moveStep < 0 ? 0 : moveStep;
        // For moveStep 4, targetMove is (20,0,0), so the time text sits 20 units right of its
        // start and the name 10.
        Vector3 targetMove = moveStep / 10f * new Vector3(moveOffsetX, 0, 0) ;
        nameTextMask.transform.localPosition = nameLocalPos + targetMove/2;
        videoTimeText.transform.localPosition = videoTimeLocalPos + targetMove;
    }

    void MoveRight()
    {
        moveStep++;
        // Stops at 10, so entering edit mode before the move left has finished ends at the offset.
        moveStep = moveStep > 10f ? 10f : moveStep;
        Vector3 targetMove = moveStep / 10f * new Vector3(moveOffsetX, 0, 0);
        nameTextMask.transform.localPosition = nameLocalPos + targetMove/2;
        videoTimeText.transform.localPosition = videoTimeLocalPos + targetMove;

    }
    /// <summary>
    /// 鼠标进入
    /// </summary>
    public void OnButtonEnter()
    {
        // The hover background always shows. The status colours and close button change only
        // outside edit mode, and a playing row keeps its time colour.
        transform.GetComponent<Image>().enabled = true;

        if (!PlayListSettingManager.InEditorState)
        {
            if (!isPlaying)
            {
                videoTimeText.color = Color.white;
                videoTotalTimeText.color = Color.white;
            }
           
            closeObj.SetActive(true);
        }
    }
    /// <summary>
    /// 鼠标移出
    /// </summary>
    public void OnButtonOut()
    {
        transform.GetComponent<Image>().enabled = false;
        if (!PlayListSettingManager.InEditorState)
        {
            if (!isPlaying)
            {
                // Restores the idle look: the time text goes grey for idle rows and back to
                // playingColor for the playing row, and the total time always goes grey.
                videoTimeText.color = noPlayColor;

            }
            else
            {
                videoTimeText.color = playingColor;
            }
            videoTotalTimeText.color =noPlayColor ;
            closeObj.SetActive(false);
        }
    }

    private void Update()
    {

        // Pressing the A key logs the isDelete value of this row's history entry.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log(HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].isDelete+"===========----------");
        }
    }
    /// <summary>
    /// 改变播放状态
    /// </summary>
    /// <param name="playing"></param>
    public void ChangePlayState(bool playing)//play为false就是暂停
    {
        // Invalid rows keep the invalid text; any other row shows the playing or paused label.
        if (!isInvalid)
        {
            if (playing)
            {
                videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_playing");
            }
            else
            {
                videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("video_pause");
            }
        }
    }

    public void VideoIsInvalid()
    {
        videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("video_invalid");
        isInvalid = true;
        // Writing "2" into the history entry makes later SetVideoMessage and OnChangeUI calls show
        // the deleted text and grey the name.
        HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].isDelete = "2";
    }

    /// <summary>
    /// 播放列表的事件
    /// </summary>
    public void OnButtonClick()
    {
        PlayVideo();
    }
    private void PlayVideo()
    {
        // Each click clears the invalid flag, so a row marked invalid is played again on click.
        isInvalid = false;
        
        if (PlayListSettingManager.InEditorState)
        {
            // In edit mode a click toggles the checkbox and sends the new bSelected value with
            // PlayListVideoState.
            bSelected =!bSelected;
            if (bSelected)
            {
                checkImage.sprite = checkedSprite;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListVideoState, true);
                //选中
            }
            else
            {
                checkImage.sprite = noCheckSprite;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListVideoState, false);
            }
        }
        else
        {
            //改变当前播放状态
            HistroyPlayListManager.GetInstance().UpdatePlayStatus(index,fileType);
            // After the history manager is told to play this index and type, EndPlay is sent with
            // false, and the row switches to the playing colours and label at once.
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EndPlay, false);
            videoTimeText.color = playingColor;
            videoTotalTimeText.color = noPlayColor;
            isPlaying = true;
            videoNameText.color = playingColor;
            videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_playing");
        }
    }
    /// <summary>
    /// 如果是模式清理
    /// </summary>
    public void InSelectedState()
    {
        // Sets the checked state directly, without sending PlayListVideoState as PlayVideo does.
        bSelected = true;
        checkImage.sprite = checkedSprite;
    }
    public void OutSelectedState()
    {
        bSelected = false;
        checkImage.sprite = noCheckSprite;
    }


    /// <summary>
    /// 删除指定列表
    /// </summary>
    public void OnClickCleanButton()
    {
        Debug.Log("dbg 开始删除一个列表文件"+index);
        // Removes this row's entry from the history by index.
        HistroyPlayListManager.GetInstance().CleanOneList(index);
    }
    void ToPlayNextVideo(params object[] args)
    {
        // args[0] must be a boxed int holding the index of the row being left. Only that row acts,
        // by clicking a sibling, so every sibling must carry a ValrevioVideo.
        if (((int)args[0]).Equals(index))
        {
            // Wraps around: with five rows, the row at sibling index 4 sees childCount 5 equal to
            // 4 + 1 and clicks row 0.
            if(transform.parent.childCount == transform.GetSiblingIndex()+1)
            {
                transform.parent.GetChild(0).GetComponent<ValrevioVideo>().OnButtonClick();
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.RefreshScrollbar);
            }
            else
            {
                transform.parent.GetChild(transform.GetSiblingIndex() + 1).GetComponent<ValrevioVideo>().OnButtonClick();
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.RefreshScrollbar);
            }
        }
    }
    void ToPlayLastVideo(params object[] args)
    {
        if (((int)args[0]).Equals(index))
        {
            // Wraps the other way: the first row clicks the last sibling, at childCount - 1.
            if (transform.GetSiblingIndex() == 0)
            {
                transform.parent.GetChild(transform.parent.childCount-1).GetComponent<ValrevioVideo>().OnButtonClick();
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.RefreshScrollbar);
            }
            else
            {
                transform.parent.GetChild(transform.GetSiblingIndex() - 1).GetComponent<ValrevioVideo>().OnButtonClick();
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.RefreshScrollbar);
            }
        }
    }

    void Start()
    {
        // Each Listen here has a matching Remove with the same handler in OnDestroy; add or drop
        // events in both places together.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, OnChangeUI);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.FirstPlay, IsFirstPlay);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ToPlayLastVideo, ToPlayLastVideo);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ToPlayNextVideo, ToPlayNextVideo);
    }

    void  OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, OnChangeUI);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.FirstPlay, IsFirstPlay);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ToPlayLastVideo, ToPlayLastVideo);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ToPlayNextVideo, ToPlayNextVideo);

    }
    void IsFirstPlay(params object[] arg)
    {
        // Only the first sibling responds, so FirstPlay starts the top row.
        if(transform.GetSiblingIndex().Equals(0))
        {
            OnButtonClick();
        }
    }
    void OnChangeUI(params object[] arg)
    {
        try
        {
            // arg[0] is the index of the entry now playing. That row shows the playing label;
            // every other row clears isPlaying and restores its idle colours and status.
            if ((int)arg[0] == index)
            {
                videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_playing");
            }
            else
            {
                isPlaying = false;
                videoNameText.color = Color.white;
                videoTimeText.color = noPlayColor;
                videoTotalTimeText.color = noPlayColor;
                // A deleted entry returns early with a greyed name. Other rows follow the same
                // text order as SetVideoMessage, and each text change is skipped while the row is
                // invalid.
                if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].isDelete == "2")
                {
                    videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("setting_playList_delete");
                    videoNameText.color = noPlayColor;
                    return;
                }
                if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].playStatus == "0")
                {
                    if(!isInvalid)
                    videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_notplay");
                }
                else if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime.Equals(HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime))
                {
                    if (!isInvalid)
                    {
                    videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("setting_played");
                    }
                }
                else
                {
                    if (!isInvalid)
                    {
                        videoTimeText.text = LanguageManager.Instance.LanguageSetUIText("index_play_played") + HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime;
                    }
                }
            }
        }
        catch (Exception )
        {
             int e = (int)arg[0];
        }
       
    }
}
