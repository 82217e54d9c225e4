/*
 * Drives the brightness and loop controls inside the more-settings panel. Every brightness change,
 * whether from the slider, a level button or the up/down buttons, ends in
 * SliderValueChangeLightEvent, because the buttons only set lightSlider.value and the slider's
 * listener does the rest. That listener snaps the value to one of seven levels, sends the video
 * brightness, repaints the level buttons and saves the level. The loop button toggles looping on
 * both video players, and OnEnable reads the loop state back each time the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreSettingUIManager : MonoBehaviour
{
    /// <summary>
    /// 亮度级数
    /// </summary>
    private float[] lightValues = new float[]
     {
        0f,
        0.17f,
        0.38f,
        0.5f,
        0.66f,
        0.83f,
        1.00f
     };
    /// <summary>
    /// Index into lightValues of the current level; it stays -1 until the first slider event or
    /// button press.
    /// </summary>
    private int lightValueIndex = -1;
    public Sprite disableSprite;
    public Sprite enableSprite;

    [SerializeField]
    private Slider lightSlider;
    [SerializeField]
    private Material skyMaterial;
    [SerializeField]
    private Material videoM;
    [SerializeField]
    private PlayerUIButton_Collider[] ligthUIBtnColliders;

    /// <summary>
    /// 视频循环标识
    /// </summary>
    private bool bLoop;
    [SerializeField]
    private Image loopImage;
    [SerializeField]
    private Sprite unLoopSprite;
    [SerializeField]
    private Sprite loopSprite;


    public LightSetting lightSetting;

    private void Awake()
    {
        lightSlider.onValueChanged.AddListener(SliderValueChangeLightEvent);
    }

    private void OnEnable()
    {
        if (VideoPlayerManager.Instance)
        {
            bLoop = VideoPlayerManager.Instance.umpMediaPlayer.Loop;
            loopImage.sprite = bLoop ? loopSprite : unLoopSprite;
        }
    }

    private void Start()
    {
        // Hidden right after setup. MoreSetting.Awake activates the panel first, so this Awake has
        // already registered the slider listener.
        gameObject.SetActive(false);
    }

    public void SetLightInit()
    {
        lightSlider.value = LocalSettingManager.GetInstance().setting.brightValue;
    }

    /// <summary>
    /// 关闭 更多设置 界面
    /// </summary>
    public void OnClickCloseMoreSettingUI()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 滑动条改变 更改亮度
    /// </summary>
    /// <param name="arg0"></param>
    private void SliderValueChangeLightEvent(float arg0)
    {
        #region 滑动条亮度
        if (isFirstSet)
        {
            index += 1;
            if (index.Equals(2))
            {
                isFirstSet = false;
            }
        }
        // Example: 0.4 passes 0, 0.17 and 0.38, then stops at 0.5, giving index 2.
        for (int i = 0; i < lightValues.Length; i++)
        {
            if (arg0 >= lightValues[i])
            {
                lightValueIndex = i;
            }
            else
            {
                break;
            }
        }
        if (videoM && !isFirstSet)
        {
            // Maps slider 0..1 to brightness 0.3..2.0; for example, 0.5 sends 1.15.
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeVideoLight, arg0 * 1.7f + 0.3f);
        }
        else if (videoM && isFirstSet)
        {
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeVideoLight, 1f);
        }
        #endregion

        #region 按钮亮度
        for (int i = 0; i < ligthUIBtnColliders.Length; i++)
        {
            PlayerUIButton_Collider lightUIBtnColl = ligthUIBtnColliders[i];
            // Buttons below the level index show enabled and the rest disabled; at index 2,
            // buttons 0 and 1 are lit. A button currently showing its hover sprite keeps it, and
            // only its norSprite changes.
            if (i >= lightValueIndex)
            {
                lightUIBtnColl.norSprite = disableSprite;
                if (lightUIBtnColl.targeImage.sprite != lightUIBtnColl.hovSprite)
                {
                    lightUIBtnColl.targeImage.sprite = disableSprite;
                }
            }
            else
            {
                lightUIBtnColl.norSprite = enableSprite;
                if (lightUIBtnColl.targeImage.sprite != lightUIBtnColl.hovSprite)
                {
                    lightUIBtnColl.targeImage.sprite = enableSprite;
                }
            }
        }
        #endregion

        #region 保存亮度值
        if (lightValueIndex >= 0)
        {
            LocalSettingManager.GetInstance().setting.brightValue = lightValues[lightValueIndex];
            // Stores the snapped level, not the raw slider value. The file is written only after
            // the first five seconds of play, so the SetLightInit call at startup does not rewrite
            // it.
            if (Time.time > 5) LocalSettingManager.GetInstance().UpdateLocalSettingFile();
        }
        #endregion
    }

    /// <summary>
    /// 设置亮度等级 按键
    /// </summary>
    /// <param name="value">亮度index</param>
    public void OnChangeValueClick(int value)
    {
        lightValueIndex = value;
        lightSlider.value = lightValues[value];
    }

    public void OnUpBtnClick()
    {
        // From -1 this goes to 0. The slider setter fires the listener only if the value actually
        // changes.
        lightValueIndex += 1;
        if (lightValueIndex >= lightValues.Length)
        {
            lightValueIndex = lightValues.Length - 1;
        }
        lightSlider.value = lightValues[lightValueIndex];
    }

    public void OnDownBtnClick()
    {
        lightValueIndex -= 1;
        if (lightValueIndex < 0)
        {
            lightValueIndex = 0;
        }
        lightSlider.value = lightValues[lightValueIndex];
    }

    public void OnLoopBtnClick()
    {
        bLoop = !bLoop;
        loopImage.sprite = bLoop ? loopSprite : unLoopSprite;

        VideoPlayerManager.Instance.umpMediaPlayer.Loop = bLoop;
        VideoPlayerManager.Instance.mediaPlayer_AVPro.m_Loop = bLoop;
        VideoPlayerManager.Instance.mediaPlayer_AVPro.Control.SetLooping(bLoop);
    }

    private int index;
    private bool isFirstSet = false;
}
