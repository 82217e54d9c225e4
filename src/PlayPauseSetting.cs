/*
 * Switches the player's bottom-bar transport buttons between enabled and dimmed, and swaps the
 * play button between its play and pause artwork. Each frame, Update checks whether the active
 * playback backend (UMP or AVPro) has a media path and whether the playlist container has entries,
 * and enables or disables the seek and play triggers to match. Button clicks only broadcast
 * VALREVIO_Events_Player events or call VideoPlayerManager; the actual seeking and track changes
 * happen in the listeners. Play-state artwork follows the PlayStatusChanged event, which is
 * registered in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// 控制上下部 播放，暂停 按键显示
/// </summary>
public class PlayPauseSetting : MonoBehaviour {
    /// <summary>
    /// 高清视频
    /// </summary>
    public VideoPlayerManager video;

    /// <summary>
    /// Two sprite pairs (normal and hover) for each play state; PlayStatusChanged copies one pair
    /// into playUIButton.
    /// </summary>
    public Sprite isPlayNormal;
    public Sprite isPlayHover;
    public Sprite isPauseNormal;
    public Sprite isPauseHover;
    [SerializeField]
    private PlayerUIButton playUIButton = default;

    [SerializeField]
    private EventTrigger playTrigger = default;

    [SerializeField]
    private EventTrigger backTrigger = default;

    [SerializeField]
    private EventTrigger forwardTrigger = default;

    [SerializeField]
    private EventTrigger back10Trigger = default;

    [SerializeField]
    private EventTrigger forward10Trigger = default;

    public GameObject content = default;
    /// <summary>
    /// Plain white at half alpha, used to tint the Image of a disabled trigger.
    /// </summary>
    private Color disEnableBtnColor = new Color(1f, 1f, 1f, 0.5f);
    /// <summary>
    /// Remembers whether the seek buttons are currently enabled, so Update only rewrites them when
    /// the path state flips rather than every frame.
    /// </summary>
    private bool isValid = true;

    private void Start() {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayStatusChanged, PlayStatusChanged);
    }

    void Update() {
        // Only the path of the backend currently in use is checked, so switching backends can flip
        // the buttons even if the other backend still has a path.
        if (isValid)
        {
            if (video.CurrentVideoDriveType == PlayDriveType.UMP)
            {
                // An empty UMP path means nothing is loaded: the four seek triggers (back, forward
                // and both 10-second ones) are disabled and dimmed, and isValid drops to false.
                if (string.IsNullOrEmpty(video.umpMediaPlayer.Path))
                {
                    isValid = false;
                    backTrigger.enabled = false;
                    backTrigger.GetComponent<Image>().color = disEnableBtnColor;
                    forwardTrigger.enabled = false;
                    forwardTrigger.GetComponent<Image>().color = disEnableBtnColor;
                    back10Trigger.enabled = false;
                    back10Trigger.GetComponent<Image>().color = disEnableBtnColor;
                    forward10Trigger.enabled = false;
                    forward10Trigger.GetComponent<Image>().color = disEnableBtnColor;

                }
            }
            else if (video.CurrentVideoDriveType == PlayDriveType.AVPro)
            {
                // Same handling as the UMP branch, but keyed on the AVPro player's m_VideoPath.
                if (string.IsNullOrEmpty(video.mediaPlayer_AVPro.m_VideoPath))
                {
                    isValid = false;
                    backTrigger.enabled = false;
                    backTrigger.GetComponent<Image>().color = disEnableBtnColor;
                    back10Trigger.enabled = false;
                    back10Trigger.GetComponent<Image>().color = disEnableBtnColor;
                    forward10Trigger.enabled = false;
                    forward10Trigger.GetComponent<Image>().color = disEnableBtnColor;
                    forwardTrigger.enabled = false;
                    forwardTrigger.GetComponent<Image>().color = disEnableBtnColor;
                }
            }
            
        }
        else
        {
            // Once a path appears again on the active backend, the four seek triggers are
            // re-enabled and restored to opaque white.
            if(video.CurrentVideoDriveType == PlayDriveType.UMP)
            {
                if (!string.IsNullOrEmpty(video.umpMediaPlayer.Path))
                {
                    isValid = true;
                    backTrigger.enabled = true;
                    backTrigger.GetComponent<Image>().color = Color.white;
                    back10Trigger.enabled = true;
                    back10Trigger.GetComponent<Image>().color = Color.white;
                    forward10Trigger.enabled = true;
                    forward10Trigger.GetComponent<Image>().color = Color.white;
                    forwardTrigger.enabled = true;
                    forwardTrigger.GetComponent<Image>().color = Color.white;
                }
            }
            else if (video.CurrentVideoDriveType == PlayDriveType.AVPro)
            {
                if (!string.IsNullOrEmpty(video.mediaPlayer_AVPro.m_VideoPath))
                {
                    isValid = true;
                    backTrigger.enabled = true;
                    backTrigger.GetComponent<Image>().color = Color.white;
                    back10Trigger.enabled = true;
                    back10Trigger.GetComponent<Image>().color = Color.white;
                    forward10Trigger.enabled = true;
                    forward10Trigger.GetComponent<Image>().color = Color.white;
                    forwardTrigger.enabled = true;
                    forwardTrigger.GetComponent<Image>().color = Color.white;
                }
            }
           
        }
        // Unlike the seek buttons, this check is not gated by isValid and runs every frame: play
        // is usable only while the playlist container has at least one child.
        if (content.transform.childCount == 0)
        {
            playTrigger.enabled = false;
            playTrigger.GetComponent<Image>().color = disEnableBtnColor;
        }
        else if (content.transform.childCount > 0)
        {
            playTrigger.enabled = true;
            playTrigger.GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// 停止监听
    /// </summary>
    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayStatusChanged, PlayStatusChanged);
    }



    /// 播放暂停监听方法
    private void PlayStatusChanged(params object[] args)
    {       
        // VideoPlayStatus true selects the play pair. Storing both normal and highlight sprites
        // lets later hover changes on playUIButton show the right art, and the current sprite is
        // set at once so the change is visible without waiting for a pointer event.
        if (SettingStatusManager.GetInstance().VideoPlayStatus)
        {
            playUIButton.normalSprite = isPlayNormal;
            playUIButton.highlightSprite = isPlayHover;           
            if (playUIButton.onHover)
            {
                playUIButton.selfImage.sprite = isPlayHover;
            }
            else if (playUIButton.onHover == false)
            {
                playUIButton.selfImage.sprite = isPlayNormal;
            }
        }
        else
        {
            playUIButton.normalSprite = isPauseNormal;
            playUIButton.highlightSprite = isPauseHover;
            if (playUIButton.onHover)
            {
                playUIButton.selfImage.sprite = isPauseHover;
            }
            else if (playUIButton.onHover == false)
            {
                playUIButton.selfImage.sprite = isPauseNormal;
            }
        }
    }

    /// <summary>
    /// 点击播放按钮
    /// </summary>
    public void OnClickPlayButton() {
        

        // First play happens only when neither backend has a path, the history list is non-empty,
        // and the container has entries; in that case FirstPlay is broadcast instead of resuming.
        if (string.IsNullOrEmpty(VideoPlayerManager.Instance.mediaPlayer_AVPro.m_VideoPath)
            && string.IsNullOrEmpty(VideoPlayerManager.Instance.umpMediaPlayer.Path) 
            && HistroyPlayListManager.instance.historyPlayList.videoList.Count > 0 
            && content.transform.childCount > 0)
        {
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.FirstPlay);
        }
        else
        {
            
            // Returns only when both the container and the history list are empty. For example,
            // with an empty container but 3 history entries, the code still reaches
            // ChangePlayStatus(true).
            if (content.transform.childCount == 0 && HistroyPlayListManager.instance.historyPlayList.videoList.Count == 0)
                return;

            video.ChangePlayStatus(true);
            Debug.Log("不能走这个++++");
        }
    }
  
    /// <summary>
    /// 快退
    /// </summary>
    public void OnPlayBackClick() {
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.QuickDown);
    }

    /// <summary>
    /// 播放下一个
    /// </summary>
    public void OnToNextVideoPlayClick() {

        // The message carries the child position i of the entry whose ValrevioVideo.index matches
        // the current list index, not the index itself. If no child matches, nothing is sent.
        for (int i = 0; i < content.transform.childCount; i++)
        {
           if(content.transform.GetChild(i).GetComponent<ValrevioVideo>().index.Equals(VideoPlayerManager.Instance.CurrentVideoListIndex))
          {
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ToPlayNextVideo, i);
                break;
           }
        }
    }

    /// <summary>
    /// 播放上一个
    /// </summary>
    public void OnToLastVideoPlayClick()
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).GetComponent<ValrevioVideo>().index.Equals(VideoPlayerManager.Instance.CurrentVideoListIndex))
            {
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ToPlayLastVideo, i);
                break;
            }
        }
    }

    /// <summary>
    /// 播放上一段10S
    /// </summary>
    public void OnPlayBack10Click()
    {
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.QuickDown10);
    }

    /// <summary>
    /// 快进
    /// </summary>
    public void OnPlayForwardClick() {
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.QuickUp);
    }

    /// <summary>
    /// 播放下一段10S
    /// </summary>
    public void OnPlayForward10Click()
    {
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.QuickUp10);
    }

    private void VideoStoped()
    {
        Debug.Log("dev VideoStoped 修改了状态");

        // Waits 0.5 s before rechecking, or 2 s when the UMP player is looping, giving a looping
        // clip time to restart before it is judged stopped.
        float delayTime = 0.5f;
        if (VideoPlayerManager.Instance.umpMediaPlayer.Loop)
        {
            delayTime = 2;
        }

        // AsyncVideoStoped runs later through TimerManager, so the stop decision reflects the
        // player state after the delay rather than at the moment of the call.
        TimerManager.Instance.AddTimeEvent(AsyncVideoStoped, delayTime, false, 0);
    }

    private void AsyncVideoStoped()
    {
        // Only the UMP player is inspected. It counts as stopped when it is not playing, not
        // ready, and not isReadyPlay.
        if (!VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying 
            && !VideoPlayerManager.Instance.umpMediaPlayer.IsReady 
            && !VideoPlayerManager.Instance.umpMediaPlayer.isReadyPlay)
        {
            SettingStatusManager.GetInstance().VideoPlayStatus = false;
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);
        }
        else
        {
            // This branch sets the status to playing without broadcasting PlayStatusChanged, so
            // the button artwork is left as it was.
            SettingStatusManager.GetInstance().VideoPlayStatus = true;
        }
    }
}
