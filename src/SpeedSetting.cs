/*
 * Sets the video playback speed and runs a hover-driven speed menu. The OnClick methods set the
 * rate on the VideoPlayerManager's player and on the UMP player, then store a speed code from 1 to
 * 4 in the local settings. When LoadPlaybackSpeed fires, SettingSpeed maps the stored code back to
 * those methods, and each new video resets the speed to 1x. OnBtnClickEvent instead takes an index
 * into speedValues and tracks the highlighted entry. Update opens the menu after showTime of
 * hovering and hides it once the pointer has been off both the trigger and the menu for hideTime.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpeedSetting : MonoBehaviour
{
    public VideoPlayerManager videoPlayManager;
    public UMP.UniversalMediaPlayer umpMediaPlayer;
    public GameObject bg;
    public PointerEnterListener bgPointerListener;

    /// <summary>
    /// bHovering tracks the trigger area. showOrHideTimer restarts on each enter and out, so each
    /// delay counts from the latest change.
    /// </summary>
    bool bHovering;
    float showOrHideTimer;
    public float showTime = 0.2f;
    public float hideTime = 0.5f;

    [SerializeField]
    TextMeshProUGUI[] speedTexts;
    /// <summary>
    /// Indexed by the menu position passed to the button events, so speedTexts needs an entry for
    /// each index used; index 1 is 1x.
    /// </summary>
    float[] speedValues = { 0.5f, 1f, 1.25f, 1.5f, 2f };
    int speedIndex = 1;
    /// <summary>
    /// Marks the selected speed.
    /// </summary>
    Color selectedColor = new Color(1f, 77 / 255f, 0f, 1);

    public void OnClick_0_5_Speed()
    {
        // If either player throws, the error is logged and the remaining lines are skipped, so the
        // setting is not saved.
        try
        {
            videoPlayManager.GetVideoPlayer().Control.SetPlaybackRate(0.5f);
            umpMediaPlayer.PlayRate = 0.5f;
            // Stored codes: 1 means 0.5x, 2 means 1x, 3 means 1.5x and 4 means 2x. SettingSpeed
            // reads them back.
            LocalSettingManager.GetInstance().setting.playbackSpeed = 1;
        }
        catch (Exception e)
        {
            Debug.LogError("OnClick_0_5_Speed:" + e.Message);
        }
    }

    public void OnClick_1_0_Speed()
    {
        try
        {
            videoPlayManager.GetVideoPlayer().Control.SetPlaybackRate(1f);
            umpMediaPlayer.PlayRate = 1f;
            LocalSettingManager.GetInstance().setting.playbackSpeed = 2;
        }
        catch (Exception e)
        {
            Debug.LogError("OnClick_1_0_Speed:" + e.Message);
        }
    }

    public void OnClick_1_5_Speed()
    {
        try
        {
            videoPlayManager.GetVideoPlayer().Control.SetPlaybackRate(1.5f);
            umpMediaPlayer.PlayRate = 1.5f;
            LocalSettingManager.GetInstance().setting.playbackSpeed = 3;
        }
        catch (Exception e)
        {
            Debug.LogError("OnClick_1_5_Speed:" + e.Message);
        }
    }

    public void OnClick_2_0_Speed()
    {
        try
        {
            videoPlayManager.GetVideoPlayer().Control.SetPlaybackRate(2f);
            umpMediaPlayer.PlayRate = 2f;
            LocalSettingManager.GetInstance().setting.playbackSpeed = 4;
        }
        catch (Exception e)
        {
            Debug.LogError("OnClick_2_0_Speed:" + e.Message);
        }
    }

    public void OnEnterSpeedSetting()
    {
        bHovering = true;
        showOrHideTimer = 0;
    }

    public void OnOutSpeedSetting()
    {
        bHovering = false;
        showOrHideTimer = 0;
    }

    private void OnEnable()
    {
        // Listens only while enabled, so a LoadPlaybackSpeed raised while this object is inactive
        // is not handled here.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.LoadPlaybackSpeed, SettingSpeed);
    }

    void Start()
    {
        // Added in Start and removed in OnDestroy, so a new video resets the speed even while this
        // object is disabled.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, SettingDefaultSpeed);
        // Highlights the 1x entry to match speedIndex.
        speedTexts[1].color = selectedColor;
        speedIndex = 1;
        SecondLevelUI.GetInstance.AddSecondObj(bg);
    }

    // Update is called once per frame
    void Update()
    {
        if (bHovering)
        {
            showOrHideTimer += Time.deltaTime;
            if (showOrHideTimer >= showTime)
            {
                // Called on every frame after the hover passes showTime, not only once.
                SecondLevelUI.GetInstance.OpenSecondUI(bg);
            }
        }
        else
        {
            if (bg.activeSelf)
            {
                // A pointer over the menu itself keeps the timer at zero, so the menu stays open.
                // With hideTime 0.5, leaving both areas hides it after half a second.
                if (bgPointerListener.IsHover)
                {
                    showOrHideTimer = 0;
                }
                else
                {
                    showOrHideTimer += Time.deltaTime;
                }
                if (showOrHideTimer >= hideTime)
                {
                    bg.SetActive(false);
                }
            }
        }
    }

    private void OnDisable()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.LoadPlaybackSpeed, SettingSpeed);
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, SettingDefaultSpeed);
    }
    public void OnEnterBtnEvent(int index)
    {
        // The hovered entry always turns white, including the selected one. OnOutBtnEvent puts the
        // highlight back.
        speedTexts[index].color = Color.white;
    }
    public void OnOutBtnEvent(int index)
    {
        if (speedIndex == index)
        {
            speedTexts[index].color = selectedColor;
        }
        else
        {
            speedTexts[index].color = Color.white;
        }
    }
    public void OnBtnClickEvent(int index)
    {
        // This clears the highlight on the previous entry. The new one is highlighted by
        // OnOutBtnEvent when the pointer leaves it.
        speedTexts[speedIndex].color = Color.white;
        speedIndex = index;

        // Sets the rate through VideoPlayerManager, its AVPro player field and the player's
        // Control; the UMP player and the stored code are not changed here.
        videoPlayManager.SetVideoPlayerPlayRate(speedValues[index]);
        videoPlayManager.mediaPlayer_AVPro.m_PlaybackRate = speedValues[index];
        videoPlayManager.GetVideoPlayer().Control.SetPlaybackRate(speedValues[index]);
    }

    void SettingDefaultSpeed(params object[] args)
    {
        // This also saves code 2 to the settings.
        OnClick_1_0_Speed();
    }

    void SettingSpeed(params object[] args)
    {
        // A code outside 1 to 4 leaves the speed as it is.
        int speedType = LocalSettingManager.GetInstance().setting.playbackSpeed;
        switch (speedType)
        {
            case 1:
                OnClick_0_5_Speed();
                break;
            case 2:
                OnClick_1_0_Speed();
                break;
            case 3:
                OnClick_1_5_Speed();
                break;
            case 4:
                OnClick_2_0_Speed();
                break;
            default:
                break;
        }
    }
}
