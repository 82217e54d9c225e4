/*
 * Keeps a list of playlist rows under content in step with the history play list held by
 * HistroyPlayListManager. A row's index field is the position of its entry in that history list,
 * and most handlers find a row by that index. InstantiateVideos builds or reuses rows. The event
 * handlers subscribed in Start rebuild, reorder, flag or delete rows, and each history change they
 * make is written back to HistroyPlayList.json. The scrollbar moves one page of minShowCount rows
 * per up or down press, and Update resets the up and down colliders every frame from the row count
 * and scrollbar value.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Drives the playlist rows under content: creates, reuses, reorders and removes ValrevioVideo rows,
/// keeps them in step with the history list, and scrolls one row of minShowCount items per up/down
/// press.
/// </summary>
public class IndexContentManager : MonoBehaviour
{
    public GameObject content;//目录
    public GameObject videoPrefab;
    public GameObject addBtnObj;
    public Scrollbar scrollbar;

    public PlayerUIButtonSwitch buttonSwitchUp;
    public PlayerUIButtonSwitch buttonSwitchDown;
    private List<ValrevioVideo> allValrevioVideo = new List<ValrevioVideo>();
    /// <summary>
    /// Number of rows currently shown. It counts only rows InstantiateVideos made visible, not
    /// entries skipped or rows hidden by ClearAllValrevioVideo.
    /// </summary>
    private int videoCount;
    private int VideoCount
    {
        // Reading the property has a side effect: addBtnObj is shown exactly when the count is
        // zero. Setting it does not touch the button, so the button follows only on the next read.
        // Update and OnEnable read the field directly.
        get
        {
            addBtnObj.SetActive(videoCount == 0);
            return videoCount;
        }
        set
        {
            videoCount = value;
        }
    }
    /// <summary>
    /// Scrollbar values within 0.0001 of 0 or 1 are treated as being at that end by
    /// ChangeUpAndDownImage.
    /// </summary>
    float tolerantValue = 0.0001f;
    /// <summary>
    /// Rows per scroll page. The scrollbar step for one page is minShowCount / (count -
    /// minShowCount); with 15 rows that is 5/10 = 0.5, so three pages sit at 1.0, 0.5 and 0.0.
    /// </summary>
    private int minShowCount = 5;
    /// <summary>
    /// Scales the per-second movement in AsyncSetSliderValue; at 1 a full one-page step takes about
    /// one second.
    /// </summary>
    private float sliderChangeSpeed = 1.0f;
    /// <summary>
    /// Kept so a new up or down press can stop an animation still in progress before starting its
    /// own.
    /// </summary>
    Coroutine sliderChangeCoroutine;
    private int valrevioVideoCount = 0;
    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        // Each Listen here has a matching Remove in OnDestroy; a new subscription needs both so
        // the static event hub keeps no handler of a destroyed object.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ChangeLastVideoTime, ChangeLastVideoTime);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.DeleteOneVideo, RemoveValrevioVideo);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ChangePlayListState, ChangePlayListState);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.VideoIsInvalid, VideoIsInvalid);
        // The end-reached callback drives VideoPlayOver, which later may send ChangeLastVideoTime
        // back to this class.
        VideoPlayerManager.Instance.umpMediaPlayer.AddEndReachedEvent(VideoPlayOver);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.RefreshScrollbar, RefreshScrollbarOnNextOrLastVideoPlay);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ValrevioVideoListPlay, ValrevioVideoListPlay);
    }
    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ChangeLastVideoTime, ChangeLastVideoTime);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.DeleteOneVideo, RemoveValrevioVideo);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ChangePlayListState, ChangePlayListState);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.VideoIsInvalid, VideoIsInvalid);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.RefreshScrollbar, RefreshScrollbarOnNextOrLastVideoPlay);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ValrevioVideoListPlay, ValrevioVideoListPlay);
        VideoPlayerManager.Instance.umpMediaPlayer.RemoveEndReachedEvent(VideoPlayOver);
    }

    /// <summary>
    /// For each entry in valrevioVideoPlayFileList that is already in the history, the old row and
    /// entry are removed and a new one is appended at the end. The rows are then reindexed, the
    /// current file is clicked and the history is saved.
    /// </summary>
    private void ValrevioVideoListPlay(params object[] args)
    {
        // For every played file whose path already appears in the history, the matching history
        // entry and row at the same j are removed and a fresh entry and row are appended, moving
        // that video to the end of both lists.
        for (int i = 0; i < FileListManager.Instance.valrevioVideoPlayFileList.Count; i++)
        {
            for (int j = 0; j < HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count; j++)
            {
                if (FileListManager.Instance.valrevioVideoPlayFileList[i].videoPath.Equals(HistroyPlayListManager.GetInstance().historyPlayList.videoList[j].videoPath))
                {
                    // Assumes allValrevioVideo[j] and videoList[j] refer to the same video, meaning
                    // the two lists are the same length and in the same order.
                    Destroy(allValrevioVideo[j].gameObject);

                    // Both RemoveAt calls use the same j, which is what keeps the row list and
                    // history list aligned.
                    allValrevioVideo.RemoveAt(j);
                    HistroyPlayListManager.GetInstance().historyPlayList.videoList.RemoveAt(j);
                    HistroyPlayListManager.GetInstance().historyPlayList.videoList.Add(FileListManager.Instance.valrevioVideoPlayFileList[i]);
                    ValrevioVideo valrevio = Instantiate(videoPrefab, content.transform).GetComponent<ValrevioVideo>();
                    FileUrlType currentFileUrlType = FileUrlType.Local;
                    // Any path containing "http" anywhere is treated as a network source; only
                    // local paths get a File.Exists check.
                    if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count - 1].videoPath.Contains("http"))
                    {
                        currentFileUrlType = FileUrlType.Http;
                    }
                    if (currentFileUrlType == FileUrlType.Local && !File.Exists(HistroyPlayListManager.GetInstance().historyPlayList.videoList[HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count - 1].videoPath))
                    {
                        // "2" marks a local file that is missing; unlike "1" such entries are kept
                        // in the list and on disk.
                        HistroyPlayListManager.GetInstance().historyPlayList.videoList[HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count - 1].isDelete = "2";
                    }
                    // The new row takes the last position; the loop below reindexes all rows
                    // anyway.
                    valrevio.SetVideoMessage(HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count - 1, (FileType)HistroyPlayListManager.GetInstance().historyPlayList.videoList[HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count - 1].fileType, currentFileUrlType);
                    allValrevioVideo.Add(valrevio);
                }
            }
        }

        // Resets every row's index to its list position, then clicks the row whose history path
        // equals the current file and sends RefreshScrollbar so the scrollbar jumps to its page.
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            allValrevioVideo[i].index = i;
            if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[i].videoPath.Equals(FileListManager.Instance.valrevioVideoPlayFile.videoPath))
            {
                allValrevioVideo[i].OnButtonClick();
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.RefreshScrollbar);
            }
        }
        // The reordered history is saved to persistent data after every list play.
        string json = JsonUtility.ToJson(HistroyPlayListManager.GetInstance().historyPlayList);
        //创建json文件
        FileLoad.CreateOrWriteConfigFile(Application.persistentDataPath, "HistroyPlayList.json", json);
    }
    /// <summary>
    /// Finds the row whose index equals the player's current list index and scrolls to the page
    /// holding its sibling position under content.
    /// </summary>
    private void RefreshScrollbarOnNextOrLastVideoPlay(params object[] args)
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).GetComponent<ValrevioVideo>().index.Equals(VideoPlayerManager.Instance.CurrentVideoListIndex))
            {
                // Both branches compute the zero-based page (p - 1) / minShowCount, where p is
                // sibling index + 1. With 15 rows: sibling 7 gives p 8, row 1, remainder 3, value
                // 1 - 0.5 × 1 = 0.5; sibling 4 gives p 5, row 1, remainder 0, so row - 1 = 0 and
                // value 1.0. Mathf.Max(1, …) keeps the divisor positive when there are
                // minShowCount rows or fewer.
                int row = (content.transform.GetChild(i).GetSiblingIndex() + 1) / minShowCount;
                if ((content.transform.GetChild(i).transform.GetSiblingIndex() + 1) % minShowCount == 0)
                {
                    float tmpValue = 1.0f - (float)minShowCount / Mathf.Max(1f, VideoCount - minShowCount) * (row - 1);
                    // A value of 1 is the top page, so the up button is disabled and the value
                    // clamped.
                    if (tmpValue >= 1.0f)
                    {
                        buttonSwitchUp.CloseCollider();
                        tmpValue = 1.0f;
                    }
                    scrollbar.value = tmpValue;
                    return;
                }
                else
                {
                    float tmpValue = 1.0f - (float)minShowCount / Mathf.Max(1f, VideoCount - minShowCount) * row;
                    if (tmpValue >= 1.0f)
                    {
                        buttonSwitchUp.CloseCollider();
                        tmpValue = 1.0f;
                    }
                    scrollbar.value = tmpValue;
                    return;
                }
            }
        }
    }
    private void OnEnable()
    {
        // InitBtnSwitch is not run at once but scheduled through TimerManager to fire once after
        // 0.1 seconds.
        TimerManager.Instance.AddTimeEvent(InitBtnSwitch, 0.1f, false, 0f);
        addBtnObj.SetActive(videoCount == 0);
    }
    /// <summary>
    /// 清除所有视频,该功能只能由资源管理器调用
    /// </summary>
    public void ClearAllValrevioVideo()
    {
        // Rows are hidden, not destroyed, so InstantiateVideos can reuse them by list position.
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            allValrevioVideo[i].gameObject.SetActive(false);
        }
        VideoCount = 0;
    }
    private void InitBtnSwitch()
    {
        if (scrollbar)
        {
            // Ceiling of the count divided by minShowCount: 0 rows give 0, 5 give 1, 6 give 2.
            int rowNumber = (VideoCount + minShowCount -1) / minShowCount;//总行数
            if (rowNumber <= 1)
            {
                buttonSwitchDown.CloseCollider();
                buttonSwitchUp.CloseCollider();
                return;
            }
            buttonSwitchDown.OpenCollider();
            buttonSwitchUp.OpenCollider();
            // With more than one page, a value at 1 means the top, so only up is disabled; at 0
            // only down is.
            if ((scrollbar.value + float.Epsilon) >= 1.0f)
            {
                buttonSwitchUp.CloseCollider();
                return;
            }
            if ((scrollbar.value - float.Epsilon) <= 0.0f)
            {
                buttonSwitchDown.CloseCollider();
            }
        }
    }
    private void Update()
    {
        ChangeUpAndDownImage();
    }
    private void ChangeUpAndDownImage()
    {
        // Update calls this every frame and every branch sets both colliders, so the collider
        // state follows from videoCount and scrollbar.value alone, whatever other methods set in
        // between.
        if (videoCount <= minShowCount)
        {
            buttonSwitchUp.CloseCollider();
            buttonSwitchDown.CloseCollider();
        }
        else
        {
            if (scrollbar.value - tolerantValue <= 0.0f)
            {
                buttonSwitchUp.OpenCollider();
                buttonSwitchDown.CloseCollider();
                // Values within tolerantValue of the bottom are snapped to exactly 0.
                scrollbar.value = 0.0f;
            }
            else if (scrollbar.value + tolerantValue >= 1.0f)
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
    }
    /// <summary>
    /// 实例化视频
    /// </summary>
    public void InstantiateVideos(List<ValrevioVideoPlayerFile> list)
    {
        // i advances even for entries flagged "1", so a row's index is its position in the full
        // list, gaps included. For entries a, b (flagged "1"), c, rows get indices 0 and 2, and c
        // reuses pool slot 2 if one exists.
        for (int i = 0; i < list.Count; i++)
        {
            //播放列表中的视频有可能在本地文件中被删除
            //在点击视频时解决
            if (list[i].isDelete == "1")
                continue;
            FileUrlType currentFileUrlType = FileUrlType.Local;
            if (list[i].videoPath.Contains("http"))
            {
                currentFileUrlType = FileUrlType.Http;
            }
            if (currentFileUrlType == FileUrlType.Local)
            {
                if (!File.Exists(list[i].videoPath))
                {
                    // The flag is written to the caller's list entry itself.
                    list[i].isDelete = "2";
                }
            }
            ValrevioVideo valrevio = null;
            if (i < allValrevioVideo.Count)
            {
                if (allValrevioVideo[i] != null)
                {
                    valrevio = allValrevioVideo[i];
                }
            }
            if (valrevio != null)
            {
                valrevio.gameObject.SetActive(true);
                valrevio.SetVideoMessage(i, (FileType)list[i].fileType, currentFileUrlType);
            }
            else
            {
                valrevio = Instantiate(videoPrefab, content.transform).GetComponent<ValrevioVideo>();
                valrevio.SetVideoMessage(i, (FileType)list[i].fileType, currentFileUrlType);
                allValrevioVideo.Add(valrevio);
            }
            VideoCount++;
        }
    }
    /// <summary>
    /// 当前播放列表的视频被删除时
    /// 或当视频列表有视频被删除时
    /// 需要移除相关联的次序
    /// </summary>
    /// <param name="limitIndex"></param>
    public void ChangePlayListIndex(int limitIndex)
    {
        // Every active row whose index is above limitIndex moves down by one; with limitIndex 2,
        // rows 3 and 4 become 2 and 3. Hidden rows keep their index.
        if (allValrevioVideo != null && allValrevioVideo.Count > 0)
        {
            for (int j = 0; j < allValrevioVideo.Count; j++)
            {
                if (allValrevioVideo[j].gameObject.activeSelf)
                {
                    if (allValrevioVideo[j].index > limitIndex)
                    {
                        allValrevioVideo[j].ChangeIndex(allValrevioVideo[j].index - 1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 播放指定视频
    /// </summary>
    /// <param name="url"></param>
    public void PlayAppointVideo(string url)
    {
        // Each row is matched to its history entry through the row's own index; the first match is
        // clicked and its page scrolled to, using the same paging as
        // RefreshScrollbarOnNextOrLastVideoPlay.
        if (allValrevioVideo != null && allValrevioVideo.Count > 0)
        {
            List<ValrevioVideoPlayerFile> list = HistroyPlayListManager.GetInstance().historyPlayList.videoList;
            for (int i = 0; i < allValrevioVideo.Count; i++)
            {
                if (list[allValrevioVideo[i].index].videoPath.Equals(url))
                {
                    allValrevioVideo[i].OnButtonClick();
                    // Uses the child at position i, which assumes the child order under content
                    // matches allValrevioVideo.
                    int row = (content.transform.GetChild(i).GetSiblingIndex() + 1) / minShowCount;
                    if ((content.transform.GetChild(i).transform.GetSiblingIndex() + 1) % minShowCount == 0)
                    {
                        float tmpValue = 1.0f - (float)minShowCount / Mathf.Max(1f, VideoCount - minShowCount) * (row - 1);
                        if (tmpValue >= 1.0f)
                        {
                            buttonSwitchUp.CloseCollider();
                            tmpValue = 1.0f;
                        }
                        scrollbar.value = tmpValue;
                        return;
                    }
                    else
                    {
                        float tmpValue = 1.0f - (float)minShowCount / Mathf.Max(1f, VideoCount - minShowCount) * row;
                        if (tmpValue >= 1.0f)
                        {
                            buttonSwitchUp.CloseCollider();
                            tmpValue = 1.0f;
                        }
                        scrollbar.value = tmpValue;
                        return;
                    }
                }
            }
        }
        else
        {
            Debug.Log("dev 播放列表为null,不能播放指定视频");
        }
    }

    /// <summary>
    /// 播放列表视频不存在
    /// </summary>
    private void VideoIsInvalid(params object[] args)
    {
        // args[0] is the path; only the first row whose entry has that path is marked.
        string str = args[0].ToString();
        Debug.Log("dev 修改路径为无效：" + str);
        List<ValrevioVideoPlayerFile> list = HistroyPlayListManager.GetInstance().historyPlayList.videoList;
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            if (list[allValrevioVideo[i].index].videoPath.Equals(str))
            {
                allValrevioVideo[i].VideoIsInvalid();
                return;
            }
        }
    }

    #region 播放列表相关代码

    private void ChangeLastVideoTime(params object[] args)
    {
        // args[0] must be a boxed int; the first row with that index updates its shown play time.
        int index = (int)args[0];
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            if (allValrevioVideo[i].index == index)
            {
                allValrevioVideo[i].ChangePlayTime();
                break;
            }
        }
        //更新播放列表
        if (index < HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count && index >= 0)
        {
            ValrevioVideoPlayerFile valrevioVideoPlayerFile = HistroyPlayListManager.GetInstance().historyPlayList.videoList[index];
            HistroyPlayListManager.GetInstance().ReAddVideoPlayFile(valrevioVideoPlayerFile);
        }
    }

    private void ChangePlayListState(params object[] args)
    {
        // Expects args[0] as the row index and args[1] as the playing flag; the casts below read
        // them regardless of the logged check.
        if (args.Length != 2)
        {
            Debug.Log("dev send ChangePlayListState 参数错误，请传递2个参数");
        }
        int index = (int)args[0];
        bool playing = (bool)args[1];
        // Find yields null when no row has that index, and then nothing changes.
        ValrevioVideo valrevioVideo = allValrevioVideo.Find(x => x.index == index);
        if (valrevioVideo)
        {
            valrevioVideo.ChangePlayState(playing);
        }
    }
    public void SliderMoveUp()
    {
        if (sliderChangeCoroutine != null)
        {
            StopCoroutine(sliderChangeCoroutine);
        }

        // Up raises the value toward 1, the top. rowNumber above 1 guarantees more than
        // minShowCount rows, so the step divisor is positive. With 15 rows from 0: the first press
        // ends at 0.5, the second at 1.0 and disables up.
        int rowNumber = (VideoCount + minShowCount - 1) / minShowCount;//总行数
        if (rowNumber <= 1)
        {
            return;
        }
        if ((scrollbar.value + float.Epsilon) >= 1.0f)
        {
            return;
        }
        // Moving away from the bottom always makes down usable again.
        buttonSwitchDown.OpenCollider();
        float endValue = scrollbar.value + (float)minShowCount / (VideoCount - minShowCount);
        if (endValue >= 1.0f)
        {
            buttonSwitchUp.CloseCollider();
            endValue = 1.0f;
        }
        sliderChangeCoroutine = StartCoroutine(AsyncSetSliderValue(scrollbar.value, endValue));
    }
    /// <summary>
    /// 由于设备滑动性能问题，不方便直接采取拖拽的方式，所有通过按钮的方式实现一排排的滑动
    /// </summary>
    public void SliderMoveDown()
    {
        if (sliderChangeCoroutine != null)
        {
            StopCoroutine(sliderChangeCoroutine);
        }

        int rowNumber = (VideoCount + minShowCount - 1) / minShowCount;//总行数
        if (rowNumber <= 1)
        {
            buttonSwitchDown.CloseCollider();
            return;
        }
        if ((scrollbar.value - float.Epsilon) <= 0.0f)
        {
            buttonSwitchDown.CloseCollider();
            return;
        }
        // With 12 rows the step is 5/7, about 0.714: from 1.0 a press ends near 0.286, and the
        // next would go below 0, so it clamps to 0 and disables down.
        float endValue = scrollbar.value - (float)minShowCount / (VideoCount - minShowCount);
        buttonSwitchUp.OpenCollider();
        if (endValue < 0.0f)
        {
            buttonSwitchDown.CloseCollider();
            endValue = 0.0f;
        }
        sliderChangeCoroutine = StartCoroutine(AsyncSetSliderValue(scrollbar.value, endValue));
    }

    IEnumerator AsyncSetSliderValue(float start, float end)
    {
        // Speed per second is the distance times sliderChangeSpeed but never less than one full
        // step. With 15 rows, 0.8 to 1.0 is 0.2 away, so it moves at 0.5 per second and arrives in
        // 0.4 seconds. Overshoot snaps to end.
        bool bAdd = end > start;
        float deltaValue = (end - start) * sliderChangeSpeed;
        float minSliderChangeValue = (float)minShowCount / (VideoCount - minShowCount) * sliderChangeSpeed;
        deltaValue = deltaValue >= 0 ? Mathf.Max(minSliderChangeValue, deltaValue) : -Mathf.Max(minSliderChangeValue, -deltaValue);
        // Advances once per frame and also ends at once if the value already reached end.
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
    #endregion

    #region 播放列表编辑相关

    public void InEditorState()
    {
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            allValrevioVideo[i].InEditorState();
        }
    }
    public void OutEditorState()
    {
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            allValrevioVideo[i].OutEditorState();
        }
    }

    /// <summary>
    /// Flags the selected entries "1", removes their rows, then rewrites the history without the
    /// flagged entries and reindexes the remaining rows to 0..n-1, and the player's index with them.
    /// </summary>
    public void DeleteSelectedVideos()
    {
        // i advances only for kept rows, because RemoveAt shifts the next row into slot i.
        for (int i = 0; i < allValrevioVideo.Count; )
        {
            //删除选中视频
            if (allValrevioVideo[i].bSelected)
            {
                //把本地文件中的数据改为"1",代表删除状态，删除文件数据
                HistroyPlayListManager.GetInstance().historyPlayList.videoList[allValrevioVideo[i].index].isDelete = "1";
                if (allValrevioVideo[i].index == VideoPlayerManager.Instance.CurrentVideoListIndex)
                {
                    // Sent before the row is destroyed, while the current index still refers to
                    // the deleted entry.
                    VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.DeleteCurrentVideo);
                }
                Destroy(allValrevioVideo[i].gameObject);
                allValrevioVideo.RemoveAt(i);
            }
            else
            {
                // Kept rows get their click handling re-enabled, which CloseAllVideoEvents may
                // have turned off.
                allValrevioVideo[i].GetComponent<EventTrigger>().enabled = true;
                i++;
            }
        }
        //更新本地视频文件

        Debug.Log("     ===============           "+ HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count);
        // The new list drops entries flagged "1" and keeps those flagged "2".
        ValrevioVideoPlayerFileList videoPlayerFileList = new ValrevioVideoPlayerFileList();
        videoPlayerFileList.videoList = new List<ValrevioVideoPlayerFile>();
        //视频删除后把删除标记为1的数据过滤掉
        for (int i = 0; i < HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count; i++)
        {
            if (HistroyPlayListManager.GetInstance().historyPlayList.videoList[i].isDelete != "1")
            {
                videoPlayerFileList.videoList.Add(HistroyPlayListManager.GetInstance().historyPlayList.videoList[i]);
            }
        }
        string json = JsonUtility.ToJson(videoPlayerFileList);
        //创建json文件
        FileLoad.CreateOrWriteConfigFile(Application.persistentDataPath, "HistroyPlayList.json", json);
        //注意更新内存中的历史数据
        HistroyPlayListManager.GetInstance().historyPlayList.videoList.Clear();
        for (int i = 0; i < videoPlayerFileList.videoList.Count; i++)
        {
            HistroyPlayListManager.GetInstance().historyPlayList.videoList.Add(videoPlayerFileList.videoList[i]);
        }

        // Old indices are compacted in row order and the player's index is remapped. Rows 0 to 4
        // with 1 and 3 deleted and current 4: kept rows 0, 2, 4 become 0, 1, 2, and the current
        // index becomes 2.
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            if (allValrevioVideo[i].index == VideoPlayerManager.Instance.CurrentVideoListIndex)
            {
                VideoPlayerManager.Instance.CurrentVideoListIndex = i;
            }
            allValrevioVideo[i].index = i;
        }
        // InitBtnSwitch then reads VideoCount, which also refreshes addBtnObj.
        VideoCount = allValrevioVideo.Count;
        InitBtnSwitch();//更新按钮状态
        if (allValrevioVideo.Count == 0)
        {
            PlayListSettingManager.instance.NoVideoState();
            addBtnObj.SetActive(true);
            PlayListSettingManager.InEditorState = false;
            // Children 1 and 2 of this object, by position, are shown once the list is empty.
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            Debug.Log("dev 显示NullText 文本");
        }
    }

    /// <summary>
    /// 选择全部视频
    /// </summary>
    public void OnSelectedAllVideo()
    {
        // bResult becomes true if any row is unselected. Then all rows are selected; otherwise,
        // with every row already selected or none present, all are deselected. PlayListVideoState
        // is sent only when rows exist.
        bool bResult = false;
        for (int i = 0; i < allValrevioVideo.Count; i++)
        {
            if (!allValrevioVideo[i].bSelected)
            {
                bResult = true;
                break;
            }
        }

        if (bResult)
        {
            for (int i = 0; i < allValrevioVideo.Count; i++)
            {
                allValrevioVideo[i].InSelectedState();
            }
            if (allValrevioVideo.Count > 0)
            {
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListVideoState, true);
            }
        }
        else
        {
            for (int i = 0; i < allValrevioVideo.Count; i++)
            {
                allValrevioVideo[i].OutSelectedState();
            }
            if (allValrevioVideo.Count > 0)
            {
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListVideoState, false);
            }
        }
    }

    //点击加号时关闭视频播放列表下面视频的点击事件
    public void CloseAllVideoEvents()
    {
        // Clicks on every row are disabled only when at least one row is selected; otherwise
        // nothing changes. Rows are read from content's children, not from allValrevioVideo.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            //如果点击添加，把按钮反选
            if (content.transform.GetChild(i).GetComponent<ValrevioVideo>().bSelected)
            {
                for (int j = 0; j < content.transform.childCount; j++)
                {
                    content.transform.GetChild(j).GetComponent<EventTrigger>().enabled = false;
                }
                return;
            }
        }
    }

    //打开所有视频的事件
    public void OpenAllVideoEvents()
    {
        // Re-enables the EventTrigger on every child of content, hidden rows included.
        for (int i = 0, length = content.transform.childCount; i < length; i++)
        {
            content.transform.GetChild(i).GetComponent<EventTrigger>().enabled = true;
        }
    }

    /// <summary>
    /// 移除一个视频
    /// </summary>
    private void RemoveValrevioVideo(params object[] args)
    {
        // args[0] is the row index; args[1] is read only when rows remain and at least one is
        // active.
        int index = -1;
        if (args.Length != 0)
        {
            index = (int)args[0];
        }
        else
        {
            Debug.Log("dev 删除播放列表未传index参数");
        }
        if (index != -1)
        {
            //由于传过来的索引值是视频在播放列表中的播放顺序
            //且播放列表已经移除当前播放的视频，剩余视频的索引正好对应了playList中应该播放的顺序
            //直接用playList.indexOf(index)替代
            List<ValrevioVideo> tList = allValrevioVideo.FindAll(x => x.index == index);
            if (tList != null)
            {
                for (int i = 0; i < tList.Count; i++)
                {
                    allValrevioVideo.Remove(tList[i]);
                    VideoCount--;
                    //销毁物体
                    Destroy(tList[i].gameObject);
                }

                if (allValrevioVideo.Count == 0)
                {
                    VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);
                }
                else
                {
                    // bResult stays true when every remaining row is hidden, for example after
                    // ClearAllValrevioVideo, and that case is reported as PlayListChanged, the
                    // same as an empty list.
                    bool bResult = true;
                    for (int j = 0; j < allValrevioVideo.Count; j++)
                    {
                        if (allValrevioVideo[j].gameObject.activeSelf)
                        {
                            bResult = false;
                            break;
                        }
                    }
                    if (bResult)
                    {
                        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);
                    }
                    else
                    {
                        // In this branch args[1] must exist and be a boxed bool; when true the
                        // removed index is passed on.
                        if ((bool)args[1])
                        {
                            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListIndexChanged, index);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("dev 移除播放列表逻辑出现问题，删除一个不存在的索引，从新排查逻辑");
            }
        }
    }

    #endregion
    private void VideoPlayOver()
    {
        // Looping playback never reaches the delayed check.
        if (!VideoPlayerManager.Instance.umpMediaPlayer.Loop)
        {
            TimerManager.Instance.AddTimeEvent(AsyncVideoPlayOver, 0.5f, false);//这里延迟一是为了避免频繁检测，二是为了给其他线程一定的时间改变结果，可酌情修改
        }
    }
    private void AsyncVideoPlayOver()
    {
        // After the 0.5 second delay, if the player is still stopped and a row for the current
        // index exists, ChangeLastVideoTime is sent, which this class's own handler turns into a
        // row time update and a ReAddVideoPlayFile call.
        if (!VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying)
        {
            ValrevioVideo valrevio = allValrevioVideo.Find(x => x.index == VideoPlayerManager.Instance.CurrentVideoListIndex);
            if (valrevio != null)
            {
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeLastVideoTime, VideoPlayerManager.Instance.CurrentVideoListIndex);
            }
        }
    }
}
