/*
 * Controls the head-locked menu canvases around video playback. Player events from UMP and AVPro,
 * the Update poll and bus events all write shared state: the static currentCanvas mode,
 * currentHideTime and currentStatus. LateUpdate turns that state into visibility every frame, so
 * during playback the index and settings canvases hide after hideTime seconds until a handler
 * restarts the countdown. Update also routes the Return button through several checks before
 * falling back to the quit dialog, and the sliders move and scale the playback screens.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

public class UIAboutManagr : MonoBehaviour
{
    public static UIAboutManagr Instance;

    public VideoPlayerManager videoPlayerManager;
    public Transform camPose;
    public GameObject canvasMain;
    public GameObject canvasIndex;
    public GameObject canvasSettings;
    public GameObject canvasAddFile;
    /// <summary>
    /// Static and shared. RefreshCurrentHideTime and ShowSettingAndIndexCanvas act only in
    /// VideoPlayer mode, which Update sets whenever the current player is playing.
    /// </summary>
    public static CurrentCanvas currentCanvas = CurrentCanvas.FileManager;

    public GameObject settingPanelMask;
    public GameObject settingPanelMask2;
    public GameObject videoListPanelMask;
    public GameObject quitPanel;
    public IndexContentManager indexContentManager;
    /// <summary>
    /// 界面隐藏
    /// </summary>
    public GameObject closeBoxObj { get; set; }

    /// <summary>
    /// Seconds of playback without a reset before LateUpdate hides the index and settings canvases.
    /// </summary>
    private float hideTime = 5;
    private float currentHideTime;
    /// <summary>
    /// Desired visibility of the index and settings canvases, applied in every LateUpdate. A direct
    /// SetActive on them lasts only until that LateUpdate unless this field is set as well.
    /// </summary>
    private bool currentStatus = true;
    /// <summary>
    /// Rest rotation that Return restores when it switches follow mode off. ResetCenter replaces
    /// it.
    /// </summary>
    private Quaternion orgQuaternion;
    private float focusTime;

    #region 调试屏幕
    public GameObject screen2D;
    public GameObject screen3D;
    public GameObject[] screen180s;
    public Slider screenDistanceSlider;
    #endregion


    /// <summary>
    /// Starting heights captured in Awake. LateUpdate adds them to the camera height so the panels
    /// ride with the head.
    /// </summary>
    float settingOffset;
    float canvasIndexOffset;
    float canvasAddFileOffset;
    float canvasQuitOffset;
    void Awake()
    {
        Instance = this;
        settingOffset = canvasSettings.transform.localPosition.y;
        canvasIndexOffset = canvasIndex.transform.localPosition.y;
        canvasAddFileOffset = canvasAddFile.transform.localPosition.y;
        canvasQuitOffset = quitPanel.transform.position.y;
    }
    public Slider screenSizeSlider;

    void Start()
    {
        canvasIndex.SetActive(false);
        // Toggling off and on makes the index canvas's components run OnDisable and OnEnable once
        // more at start.
        canvasIndex.SetActive(true);
        orgQuaternion = transform.rotation;

        // UMP reports pause, play and stop, but AVPro only pause and stop, so AVPro's playing
        // state is polled in Update.
        videoPlayerManager.umpMediaPlayer.AddPausedEvent(PlayerPausedEventUMP);
        videoPlayerManager.umpMediaPlayer.AddPlayingEvent(PlayerPlayEvent);
        videoPlayerManager.umpMediaPlayer.AddStoppedEvent(PlayerStopEvent);

        videoPlayerManager.mediaPlayer_AVPro.AddPausedEvent(PlayerPausedEventAVPro);
        videoPlayerManager.mediaPlayer_AVPro.AddStopEvent(PlayerStopEventAVPro);

    }

    #region AVPRO播放器的暂停事件
    /// <summary>
    /// 停止事件
    /// </summary>
    void PlayerStopEvent()
    {
        float time = 0.5f;
        // The check is deferred through TimerManager: 0.5 s normally, 2 s when looping.
        // AsyncPlayerStopEventUMP does nothing if playback is running again by then.
        if (videoPlayerManager.umpMediaPlayer.Loop == true)
        {
            time = 2;
        }

        TimerManager.Instance.AddTimeEvent(AsyncPlayerStopEventUMP, time);
    }
    /// <summary>
    /// AVPRO的停止事件
    /// </summary>
    void PlayerStopEventAVPro()
    {
        Debug.Log("dbg AVPRO的停止事件====1");

        // Ignored unless AVPro is the current driver. Unlike the UMP path, it also sends
        // ChangeLastVideoTime with the current list index.
        if (videoPlayerManager.CurrentVideoDriveType == PlayDriveType.AVPRO)
        {
            Debug.Log("dbg AVPRO的停止事件====2");

            currentCanvas = CurrentCanvas.FileManager;

            // The menus are not forced over an open add-file canvas, but the mode switch and play
            // status still apply.
            if (canvasAddFile.activeSelf == false)
            {
                canvasSettings.SetActive(true);
                canvasIndex.SetActive(true);
                currentHideTime = 0;
                currentStatus = true;
            }
            SettingStatusManager.GetInstance().VideoPlayStatus = false;
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeLastVideoTime, VideoPlayerManager.Instance.CurrentVideoListIndex);
        }
    }
    void AsyncPlayerStopEventUMP()
    {
        if (!videoPlayerManager.IsPlaying())
        {
            if (!VideoPlayerManager.Instance.umpMediaPlayer.isReadyPlay)
            {
                currentCanvas = CurrentCanvas.FileManager;

                if (canvasAddFile.activeSelf == false)
                {
                    canvasSettings.SetActive(true);
                    canvasIndex.SetActive(true);
                    currentHideTime = 0;
                    currentStatus = true;
                }
                SettingStatusManager.GetInstance().VideoPlayStatus = false;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);
            }

        }
    }
    void PlayerPlayEvent()
    {
        currentCanvas = CurrentCanvas.VideoPlayer;
    }
    /// <summary>
    /// UMP播放器的暂停事件
    /// </summary>
    void PlayerPausedEventUMP()
    {
        //暂停代码
        currentCanvas = CurrentCanvas.FileManager;
        canvasSettings.SetActive(true);
        canvasIndex.SetActive(true);
        currentHideTime = 0;
        currentStatus = true;
        videoPlayerManager.umpMediaPlayer.Pause();
    }
    /// <summary>
    /// AVPRO播放器的暂停事件
    /// </summary>
    void PlayerPausedEventAVPro()
    {
        //暂停代码
        currentCanvas = CurrentCanvas.FileManager;
        canvasSettings.SetActive(true);
        canvasIndex.SetActive(true);
        currentHideTime = 0;
        currentStatus = true;
    }
    #endregion
    void OnEnable()
    {
        // Each Listen has a matching Remove in OnDisable, so a disabled object receives no bus
        // events.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.OpenAddFile, OpenAddFile);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.CloseAddFile, CloseAddFile);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.EnterUIToRefreshCurrentHideTime, RefreshCurrentHideTime);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ReSetCenter, ResetCenter);
    }
    void OnDisable()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.OpenAddFile, OpenAddFile);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.CloseAddFile, CloseAddFile);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.EnterUIToRefreshCurrentHideTime, RefreshCurrentHideTime);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ReSetCenter, ResetCenter);
    }

    public void ResetCenterUI()
    {
        ResetCenter();
    }

    private void ResetCenter(params object[] args)
    {
        // The head rotation also becomes the new rest rotation, so a later Return in follow mode
        // comes back to this pose rather than the starting one.
        transform.rotation = camPose.rotation;
        orgQuaternion = transform.rotation;
    }

    void OpenAddFile(params object[] args)
    {
        currentCanvas = CurrentCanvas.FileManager;
        // Setting this false stops LateUpdate from re-showing the index and settings canvases
        // while the add-file canvas is open.
        currentStatus = false;
        canvasMain.SetActive(false);
        canvasIndex.SetActive(false);
        canvasSettings.SetActive(false);
        canvasAddFile.SetActive(true);
    }
    void CloseAddFile(params object[] args)
    {
        currentCanvas = CurrentCanvas.FileManager;
        canvasMain.SetActive(true);
        canvasIndex.SetActive(true);
        currentStatus = true;

        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (VideoPlayerManager.Instance.mediaPlayer_AVPro.Control.IsPlaying() == true)
            {
                canvasSettings.SetActive(true);
            }
        }

        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.UMP)
        {
            if (VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying == true)
            {
                canvasSettings.SetActive(true);
            }
        }

        canvasAddFile.SetActive(false);
    }

    private void RefreshCurrentHideTime(params object[] args)
    {
        // args[0] must be a bool or the cast throws. During playback, false toggles the menus:
        // visible ones hide at once because the timer jumps to hideTime, and hidden ones show with
        // a fresh countdown.
        if ((bool)args[0] == false)
        {
            if (currentCanvas == CurrentCanvas.VideoPlayer)
            {
                if (canvasSettings.activeSelf == true)
                {
                    currentStatus = false;
                    currentHideTime = hideTime;
                }
                else
                {
                    currentStatus = true;
                    currentHideTime = 0;
                }
            }

        }
        else
        {
            // True keeps the menus up and restarts the 5 s countdown.
            if (currentCanvas == CurrentCanvas.VideoPlayer)
            {
                currentStatus = true;
                currentHideTime = 0;
            }
        }
    }

    void Update()
    {
        if (videoPlayerManager.CurrentVideoDriveType == PlayDriveType.AVPRO)
        {
            // This poll only ever switches to VideoPlayer. Moving back to FileManager is left to
            // the pause, stop and add-file handlers.
            if (videoPlayerManager.mediaPlayer_AVPro.Control.IsPlaying() && (videoPlayerManager.mediaPlayer_AVPro.Control.IsFinished() == false))
            {
                currentCanvas = CurrentCanvas.VideoPlayer;
            }
        }


        if (videoPlayerManager.CurrentVideoDriveType == PlayDriveType.UMP)
        {
            if (videoPlayerManager.umpMediaPlayer.IsPlaying == true)
            {
                currentCanvas = CurrentCanvas.VideoPlayer;
            }
        }

        if (ZButtonEvent.ReturnButtonDown() == true)
        {
            // Each check below is a separate if, so one press can handle several of them. The quit
            // dialog is toggled only when none applied.
            bool isOperationSuccess = false;
            if (SettingStatusManager.GetInstance().AngleStatus == true)
            {
                SettingStatusManager.GetInstance().AngleStatus = false;
                currentStatus = true;
                currentHideTime = 0;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.OnClickAngleSetting);
                if (transform.rotation != orgQuaternion)
                {
                    transform.rotation = orgQuaternion;
                }

                isOperationSuccess = true;
            }

            if (canvasAddFile.activeSelf == true)
            {
                FileListManager.Instance.OnBackBtnClick();
                isOperationSuccess = true;
            }

            // Return first closes the enter panel. Only a press with that panel closed cancels the
            // edit and leaves the editor.
            if (PlayListSettingManager.InEditorState == true)
            {
                if (PlayListSettingManager.instance.enterPanelObj.activeSelf)
                {
                    PlayListSettingManager.instance.OnHideEnterPanel();
                }
                else
                {
                    PlayListSettingManager.instance.OnCancelClick();
                    indexContentManager.OutEditorState();
                }
                isOperationSuccess = true;
            }
            if (SettingStatusManager.GetInstance().ResetUiPosition == true)
            {
                SettingStatusManager.GetInstance().ResetUiPosition = false;
                isOperationSuccess = true;
            }

            if (isOperationSuccess == false)
            {
                if (quitPanel.activeSelf == false)
                    OnQuitBtnClick();
                else
                    OnCancelQuitAppClick();
            }
        }

    }

    void LateUpdate()
    {
        // Follow mode overwrites the rotation every frame, after all Update calls.
        if (SettingStatusManager.GetInstance().AngleStatus == true)
        {
            transform.rotation = camPose.rotation;
        }

        // When nothing plays, the countdown is held at 0, so the menus never auto-hide outside
        // playback.
        if (!videoPlayerManager.IsPlaying())
        {
            currentHideTime = 0;
        }

        if (currentHideTime < hideTime)
        {
            // While a second-level panel or the quit dialog is open, the timer is capped at 3 s
            // instead of advancing, so the menus stay up. For example, 4.2 s drops to 3, and after
            // the panel closes 2 more seconds pass before they hide.
            if (SecondLevelUI.GetInstance.IsOpen() || quitPanel.activeSelf)
                currentHideTime = currentHideTime > 3f ? 3f : currentHideTime;
            else
                currentHideTime += Time.deltaTime;
        }
        else
        {
            // Nothing here sets currentStatus back to true. A handler that shows the menus must
            // also zero currentHideTime, or this branch hides them again in the same LateUpdate.
            currentStatus = false;
        }

        canvasIndex.SetActive(currentStatus);
        canvasSettings.SetActive(currentStatus);

        // Heights follow the camera only while the settings canvas is visible, so the panels keep
        // their last height otherwise.
        if (canvasSettings.activeSelf == true)
        {
            canvasSettings.transform.localPosition = new Vector3(canvasSettings.transform.localPosition.x, settingOffset + camPose.position.y, canvasSettings.transform.localPosition.z);
            canvasIndex.transform.localPosition = new Vector3(canvasIndex.transform.localPosition.x, canvasIndexOffset + camPose.position.y, canvasIndex.transform.localPosition.z);
            canvasAddFile.transform.localPosition = new Vector3(canvasAddFile.transform.localPosition.x, canvasAddFileOffset + camPose.position.y, canvasAddFile.transform.localPosition.z);
            quitPanel.transform.localPosition = new Vector3(quitPanel.transform.localPosition.x, canvasQuitOffset + camPose.position.y, quitPanel.transform.localPosition.z);
        }
    }

    public void ShowSettingAndIndexCanvas(params object[] args)
    {
        if (currentCanvas == CurrentCanvas.VideoPlayer)
        {
            canvasIndex.SetActive(true);
            canvasSettings.SetActive(true);
            currentHideTime = 0;
            currentStatus = true;
        }
    }
    private void OnApplicationQuit()
    {
        HistroyPlayListManager.GetInstance().WriteLocalFile();
        LocalSettingManager.GetInstance().UpdateLocalSettingFile();
    }

    // 当前播放屏幕距离相机的距离
    public void OnScreenDistanceSliderValueChange()
    {
        // Z grows linearly with the slider: value 0 gives 15.46 and value 0.5 gives 18.46.
        screen2D.transform.position = new Vector3(screen2D.transform.position.x, screen2D.transform.position.y, 15.46f + 6f * screenDistanceSlider.value);
        screen3D.transform.position = new Vector3(screen3D.transform.position.x, screen3D.transform.position.y, 15.46f + 6f * screenDistanceSlider.value);
        // The 180 screens are placed at (0, 0, 40 × value) in world space, which drops any x or y
        // they had.
        Vector3 pos = new Vector3(0, 0, 40f * screenDistanceSlider.value);
        for (int i = 0; i < screen180s.Length; i++)
        {
            screen180s[i].transform.position = pos;
        }
    }

    public void OnScreenSizeSliderValueChange()
    {

        // Uniform scale of 1 + value, so a slider at 0 keeps the size and 1 doubles it.
        screen2D.transform.localScale = new Vector3(1 + 1 * screenSizeSlider.value, 1 + 1 * screenSizeSlider.value, 1 + 1 * screenSizeSlider.value);
        screen3D.transform.localScale = new Vector3(1 + 1 * screenSizeSlider.value, 1 + 1 * screenSizeSlider.value, 1 + 1 * screenSizeSlider.value);
    }


    //左下角退出按钮点击事件
    public void OnQuitBtnClick()
    {
        settingPanelMask.SetActive(true);
        // The second mask is optional; the object's own null check also skips a destroyed one.
        if (settingPanelMask2)
            settingPanelMask2.SetActive(true);
        quitPanel.SetActive(true);

        // Menus show with a reset countdown only when the add-file canvas is closed, while the
        // masks and quit panel show either way.
        if (canvasAddFile.activeSelf == false)
        {
            canvasSettings.SetActive(true);
            canvasIndex.SetActive(true);
            currentHideTime = 0;
            currentStatus = true;
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.HeadOKClick);
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.TriggerClick);
        }
    }
    public void QuitApp()
    {
        HistroyPlayListManager.GetInstance().WriteLocalFile();
        // Application.Quit raises OnApplicationQuit, which writes the history again and saves
        // local settings. In the Editor the call is ignored.
        Application.Quit();
    }
    public void OnCancelQuitAppClick()
    {
        settingPanelMask.SetActive(false);
        if (settingPanelMask2)
            settingPanelMask2.SetActive(false);
        // Also hides the video-list mask, which OnQuitBtnClick does not show.
        videoListPanelMask.SetActive(false);
        quitPanel.SetActive(false);
    }

    //回到前台时间
    void OnApplicationFocus(bool focus)
    {
        // Runs on both gaining and losing focus, since focus is not checked.
        focusTime = Time.time;
    }

    public enum CurrentCanvas
    {
        FileManager,
        VideoPlayer,
    }
}
