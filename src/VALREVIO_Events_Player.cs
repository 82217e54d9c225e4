/*
 * A static publish/subscribe registry for player events, in which a Hashtable maps each EventsType
 * value to a multicast Handler delegate. Listen combines a handler into the stored delegate,
 * Remove subtracts it, and Send invokes whatever is stored with the caller's arguments. The table
 * is shared by all callers for the lifetime of the program, so a subscriber that never calls
 * Remove stays in it.
 */
using System.Collections;
using UnityEngine;


public class VALREVIO_Events_Player
{
    public enum EventsType
    {
        OnClickLightSetting,
        OnClickAngleSetting,
        OnFinishAngleSetting,
        PlayStatusChanged,
        OpenAddFile,
        CloseAddFile,
        UIEventButtonUpWithoutHit,
        PlayListChanged,
        PlayNewVideo,
        ChangeLastVideoTime,
        LoadPlaybackSpeed,
        LoadBrightValue,
        LoadVoiceValue,
        LoadScreenScale,
        EnterUIToRefreshCurrentHideTime,
        PlayListIsEmpty,
        ChangeCurrentPlayVideo,
        TouchPadSlideLeft,
        TouchPadSlideRight,
        TouchPadSlideUp,
        TouchPadSlideDown,
        QuickUp,
        QuickUp10,
        QuickDown,
        QuickDown10,
        DeleteAllVideo,
        DeleteOneVideo,
        VideoIsDelete,
        Model3DLR,
        Model3DUD,
        Model2D,
        Model360,
        Model180,
        Model180LR,
        ChangeVideoDriveType,
        ReSetCenter,
        DeleteCurrentVideo,
        ChangePlayListState,
        VideoIsInvalid, // 无效视频
        TriggerClick,
        HeadOKClick,
        PlayListIndexChanged,
        Change360Model_Change360Offset,     // 360全景视频参数改变的时候触发的事件
        FirstPlay,                          // 本地列表增加视频，准备播放第一个视频
        ToPlayNextVideo,                    // 轨迹板滑动方向键，播放下个视频
        ToPlayLastVideo,                    // 轨迹板滑动方向键，播放上个视频
        RefreshScrollbar,                   // 刷新Skippy条，切换视频，滑动进度条，快进快退等操作的时候都会触发
        EndPlay,                            // 视频播放完成，重置播放器时间
        PlayListVideoState,                 // 同步列表中不同视频状态，需要清除其他视频的不同状态的情况下，强制所有视频属性为正常
        ChangeVideoLight,                   //调整视频亮度
        ValrevioVideoListPlay,                  //playlist play
        ValrevioVideoPlayedColor,               //playlist played color

    }

    /// <summary>
    /// Keys are boxed EventsType values and values are Handler delegates; reading a missing key
    /// returns null rather than throwing, which all three methods rely on.
    /// </summary>
    private static Hashtable listeners = new Hashtable();
    public delegate void Handler(params object[] args);

    public static void Listen(EventsType eventMessage, Handler action)
    {
        Handler handler = listeners[eventMessage] as Handler;
        if (handler != null)
        {
            // Delegate + builds a new multicast delegate, so adding the same handler twice makes
            // it run twice per Send.
            listeners[eventMessage] = handler + action;
        }
        else
        {
            listeners[eventMessage] = action;
        }
    }

    public static void Remove(EventsType eventMessage, Handler action)
    {
        Handler handler = listeners[eventMessage] as Handler;
        if (handler != null)
        {
            // Delegate - removes the last matching occurrence; removing the only handler stores
            // null, which Send then treats as no subscribers.
            listeners[eventMessage] = handler - action;
        }
    }

    public static void Send(EventsType eventMessage, params object[] args)
    {
        Handler handler = listeners[eventMessage] as Handler;
        if (handler != null)
        {
            // Handlers run synchronously in subscription order, and an exception from one stops
            // the ones after it.
            handler(args);
        }
    }
}
