/*
 * Sets the aspect mode of the 2D video screen by scaling screen2D's localScale, then saves the
 * chosen mode (0 default, 1 is 4:3, 2 is 2:1, 3 fills all) to LocalSettingManager. OnBtnClickEvent
 * is the entry point: it moves the highlight to the clicked label, reads the video size from the
 * active backend, and dispatches to the matching scale method. Those methods work from screenSize,
 * captured from screen2D's sizeDelta in Start. Each new video resets the view to default scale
 * through the PlayNewVideo event.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// 画面比例调整
/// </summary>
public class ScreenScaleSettings : MonoBehaviour
{

    public RectTransform screen2D = default;

    [SerializeField]
    private TextMeshProUGUI[] screenScaleTexts;

    private int screenScaleIndex;

    /// <summary>
    /// Screen rectangle size in UI units. It stays zero until Start runs, so the ratio methods need
    /// Start to have run first.
    /// </summary>
    private Vector2 screenSize;//4k视频大小
    private float videoWidth;
    private float videoHeight;
    /// <summary>
    /// Orange highlight for the selected mode's label. All other labels are white.
    /// </summary>
    private Color selectedColor = new Color(1f, 0.3019608f, 0f, 1f);

    void Awake()
    {
        screenScaleIndex = 0;
        screenScaleTexts[0].color = selectedColor;
        for (int i = 1; i < screenScaleTexts.Length; i++)
        {
            screenScaleTexts[i].color = Color.white;
        }
    }

    public void OnClick_Default_Scale()
    {
        try
        {
            screen2D.localScale = new Vector3(1f, 1f, 1f);
            LocalSettingManager.GetInstance().setting.screenScale = 0;
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_Default_Scale:" + e.Message);
        }
    }

    public void OnClick_4_3_Scale()
    {
        try
        {
            // Compares the height-based 4:3 width ratio with the height fit. For a 1920x1080
            // screen and a 1920x1080 video, 1080*4/3/1920 = 0.75 is less than 1080/1080 = 1, so
            // the second branch runs.
            if (screenSize.y * 4f / 3f / videoWidth > screenSize.y / videoHeight)
            {
                float scale = screenSize.y * 4f / 3f / videoWidth / screenSize.y * videoHeight;
                screen2D.localScale = new Vector3(scale, 1f, 1f);

            }
            else if (screenSize.y * 4f / 3f / videoWidth < screenSize.y / videoHeight)
            {
                // Continuing the 1920x1080 example: scale1 = 0.75 * 1080 / 1080 = 0.75 and scale2
                // = 1 * 1920 / 1920 = 1, giving localScale (0.75, 1, 1).
                float scale1 = screenSize.y * 4f / 3f / videoWidth / screenSize.y * videoHeight;
                float scale2 = screenSize.y / videoHeight / screenSize.x * videoWidth;
                screen2D.localScale = new Vector3(scale1, scale2, 1f);

            }
            else
            {
                screen2D.localScale = new Vector3(1f, 1f, 1f);

            }
            LocalSettingManager.GetInstance().setting.screenScale = 1;

        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_4_3_Scale:" + e.Message);
        }
    }

    public void OnClick_2_1_Scale()
    {
        try
        {
            // Float division by zero does not throw, so a zero video size gives Infinity or NaN
            // here instead of reaching the catch. For a 1920x1080 video on a 1920x1080 screen, 1 <
            // 1080/960 = 1.125, so the scale becomes (1, 0.5, 1).
            if (videoWidth / screenSize.x < videoHeight / (screenSize.x / 2f))
            {
                screen2D.localScale = new Vector3(screenSize.x / videoWidth / screenSize.y * videoHeight, 0.5f, 1);
            }
            else if (videoWidth / screenSize.x >= videoHeight / (screenSize.x / 2f))
            {
                screen2D.localScale = new Vector3(1, screenSize.y / videoHeight / screenSize.x * videoWidth / 2, 1);
            }

            LocalSettingManager.GetInstance().setting.screenScale = 2;
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_16_9_Scale:" + e.Message);
        }
    }

    public void OnClick_All_Scale()
    {
        try
        {

            // Stretches one axis so the video fills the screen. For a 1920x800 video on a
            // 1920x1080 screen, 1 < 1.35, so the scale becomes (1, 1.35, 1). Equal ratios keep
            // 1:1.
            if (screenSize.x / videoWidth > screenSize.y / videoHeight)
            {
                float scale = screenSize.x / videoWidth / screenSize.y * videoHeight;
                screen2D.localScale = new Vector3(scale, 1f, 1f);
            }
            else if (screenSize.x / videoWidth < screenSize.y / videoHeight)
            {
                float scale = screenSize.y / videoHeight / screenSize.x * videoWidth;
                screen2D.localScale = new Vector3(1f, scale, 1f);
            }
            else
            {
                screen2D.localScale = new Vector3(1f, 1f, 1f);

            }
            LocalSettingManager.GetInstance().setting.screenScale = 3;
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_All_Scale:" + e.Message);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, SettingDefaultScreenScale);
        screenScaleTexts[0].color = selectedColor;
        screenScaleIndex = 0;
        // Read once here, so a later resize of screen2D is not reflected in the ratio
        // calculations.
        screenSize = screen2D.sizeDelta;
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, SettingDefaultScreenScale);

    }

    /// <summary>
    /// Hovering a label always turns it white, including the selected one. OnOutBtnEvent restores
    /// the orange highlight.
    /// </summary>
    public void OnEnterBtnEvent(int index)
    {
        screenScaleTexts[index].color = Color.white;
    }

    public void OnOutBtnEvent(int index)
    {
        if (screenScaleIndex == index)
        {
            screenScaleTexts[index].color = selectedColor;
        }
        else
        {
            screenScaleTexts[index].color = Color.white;
        }
    }

    public void OnBtnClickEvent(int index)
    {
        // Clears the old label's highlight before recording the new index. Nothing sets the new
        // label to the selected color here; it turns orange only when OnOutBtnEvent fires for it.
        screenScaleTexts[screenScaleIndex].color = Color.white;
        screenScaleIndex = index;
        // videoWidth and videoHeight are refreshed only here. Calling a scale method directly uses
        // the size from the last click, which is zero before the first.
        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.UMP)
        {
            videoWidth = VideoPlayerManager.Instance.umpMediaPlayer.VideoWidth;
            videoHeight = VideoPlayerManager.Instance.umpMediaPlayer.VideoHeight;
        }
        else if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.AVPro)
        {
            videoWidth = VideoPlayerManager.Instance.mediaPlayer_AVPro.Info.GetVideoWidth();
            videoHeight = VideoPlayerManager.Instance.mediaPlayer_AVPro.Info.GetVideoHeight();
        }
        // Indices outside 0 to 3 update screenScaleIndex but change neither the scale nor the
        // saved setting.
        switch (index)
        {
            case 0:
                {
                    OnClick_Default_Scale();
                    break;
                }
            case 1:
                {
                    OnClick_4_3_Scale();
                    break;
                }
            case 2:
                {
                    OnClick_2_1_Scale();
                    break;
                }
            case 3:
                {
                    OnClick_All_Scale();
                    break;
                }
            default:
                break;
        }
    }

    void SettingDefaultScreenScale(params object[] args)
    {
        OnClick_Default_Scale();
    }
}
