/*
 * Drives a volume panel made of a slider that sets the video player volume, a row of step buttons
 * tinted up to the current level, a speaker icon that switches to mute sprites at zero, and a
 * popup shown after a hover delay. The step, up/down and icon handlers change the volume by
 * setting the slider value, so SliderValueChangeEvent applies it. The starting value comes from
 * LocalSettingManager in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoiceSetting : MonoBehaviour
{


    [Header("小音标")]
    public Color disableColor;
    [Header("音量图标")]
    [SerializeField]
    private Sprite normalSprite;
    [SerializeField]
    private Sprite hoverSprite;
    [SerializeField]
    private Sprite normalMuteSprite;
    [SerializeField]
    private Sprite hoverMuteSprite;

    public Color enableColor = Color.white;
    private float preVoice = -1;
    public PlayerUIButton voiceBtn;
    public Slider audioSlider;
    public GameObject settingMessage;
    public PointerEnterListener settingMessagePointerListener;
    public VideoPlayerManager videoPlayManager;
    public float showTime = 0.2f;
    public float hideTime = 0.5f;
    private bool bHovering = false;

    /// <summary>
    /// Seven evenly spaced volume steps from 0 to 1; valueIndex points into this array.
    /// </summary>
    float[] values = { 0, 0.167f, 0.33f, 0.5f, 0.67f, 0.833f, 1 };

    [SerializeField]
    private PlayerUIButton_Collider[] valueUIBtnCollider;
    private int valueIndex = 0;

    void OnDisable()
    {
    }

    void Awake()
    {
        audioSlider.onValueChanged.AddListener(SliderValueChangeEvent);
    }

    void SliderValueChangeEvent(float value)
    {
        // Picks the highest step not above value: for 0.4 the loop sets index 0, then 1, then 2,
        // and stops at 0.5, leaving valueIndex at 2.
        for (int i = 0; i < values.Length; i++)
        {
            if (value < values[i])
            {
                break;
            }
            valueIndex = i;
        }
        videoPlayManager.SetVideoPlayerVolume(value);
        // Changes in the first two seconds of play time, such as the initial value set from Start,
        // are not written back to the settings file.
        if (Time.time > 2)
        {
            LocalSettingManager.GetInstance().setting.voiceValue = value;
            LocalSettingManager.GetInstance().UpdateLocalSettingFile();
        }

        for (int i = 0; i < valueUIBtnCollider.Length; i++)
        {
            PlayerUIButton_Collider tempBtn = valueUIBtnCollider[i];
            // Buttons below valueIndex get the enabled color, so with valueIndex 2, buttons 0 and
            // 1 are lit. A button currently showing its hover color keeps it, and only its stored
            // normal color changes.
            if (i < valueIndex)
            {
                tempBtn.norColor = enableColor;
                if (tempBtn.targeImage.color != tempBtn.hoverColor)
                {
                    tempBtn.targeImage.color = enableColor;
                }
            }
            else
            {
                tempBtn.norColor = disableColor;
                if (tempBtn.targeImage.color != tempBtn.hoverColor)
                {
                    tempBtn.targeImage.color = disableColor;
                }
            }
        }

        // 修改图标
        if (value > float.Epsilon)
        {
            // A non-zero volume uses the speaker sprites, and the hover flag decides which of them
            // shows now.
            voiceBtn.normalSprite = normalSprite;
            voiceBtn.highlightSprite = hoverSprite;

            if (voiceBtn.onHover)
            {
                voiceBtn.selfImage.sprite = hoverSprite;
            }
            else
            {
                voiceBtn.selfImage.sprite = normalSprite;
            }
        }
        else
        {
            voiceBtn.normalSprite = normalMuteSprite;
            voiceBtn.highlightSprite = hoverMuteSprite;

            if (voiceBtn.onHover)
            {
                voiceBtn.selfImage.sprite = hoverMuteSprite;
            }
            else
            {
                voiceBtn.selfImage.sprite = normalMuteSprite;
            }
        }
    }

    public void OnEnterVoiceSetting()
    {
        bHovering = true;

        showOrHideTimer = 0;
    }

    public void OnOutVoiceSetting()
    {
        bHovering = false;

        showOrHideTimer = 0;
    }

    public void OnEnterBtn()
    {
    }

    public void OnOutBtn()
    {
    }


    public void OnVoiceValueChanged()
    {
        LocalSettingManager.GetInstance().setting.voiceValue = audioSlider.value;
        videoPlayManager.GetVideoPlayer().Control.SetVolume(audioSlider.value);
    }

    public void OnClickVoiceIcon()
    {
        // Toggles mute: a non-zero volume is saved in preVoice and replaced by 0, and from zero
        // the saved level is restored, falling back to 0.5 when none was saved.
        if (audioSlider.value > float.Epsilon)
        {
            preVoice = (LocalSettingManager.GetInstance().setting.voiceValue);
            LocalSettingManager.GetInstance().setting.voiceValue = 0;
            audioSlider.value = 0;
        }
        else
        {
            if (preVoice <= 0)
            {
                preVoice = 0.5f;
            }
            LocalSettingManager.GetInstance().setting.voiceValue = preVoice;
            audioSlider.value = preVoice;
        }
    }


    void Start()
    {
        SettingVoice();
        SecondLevelUI.GetInstance.AddSecondObj(settingMessage);
    }

    private void OnEnable()
    {
        if (settingMessage)
        {
            settingMessage.SetActive(false);
        }
    }

    private float showOrHideTimer = 0;

    void Update()
    {
        // While the icon is hovered, the popup opens once showTime has accumulated. After the
        // pointer leaves, the popup closes once hideTime passes without the pointer over the
        // popup, and hovering the popup restarts that countdown.
        if (bHovering)
        {
            showOrHideTimer += Time.deltaTime;
            if (showOrHideTimer >= showTime)
            {
                SecondLevelUI.GetInstance.OpenSecondUI(settingMessage);
            }
        }
        else
        {
            if (settingMessage.activeSelf)
            {
                if (settingMessagePointerListener.IsHover == false)
                {
                    showOrHideTimer += Time.deltaTime;
                }
                else
                {
                    showOrHideTimer = 0;
                }
                if (showOrHideTimer >= hideTime)
                {
                    settingMessage.SetActive(false);
                }
            }
        }
    }



    /// <summary>
    /// The argument is an index into values, not a volume; 3 moves the slider to 0.5.
    /// </summary>
    public void OnChangeValueClick(int value)
    {
        valueIndex = value;
        audioSlider.value = values[value];
        Debug.Log("qrt valueIndex==" + valueIndex);
    }

    public void OnUpBtnClick()
    {
        valueIndex += 1;
        if (valueIndex >= values.Length)
        {
            valueIndex = values.Length - 1;
        }
        audioSlider.value = values[valueIndex];
    }

    public void OnDownBtnClick()
    {
        valueIndex -= 1;
        if (valueIndex < 0)
        {
            valueIndex = 0;
        }
        audioSlider.value = values[valueIndex];
    }
    private void OnDestroy()
    {
    }

    private void SettingVoice()
    {
        SetIndexByVoiceValue(LocalSettingManager.GetInstance().setting.voiceValue);
        // Mute sprites are also set directly here, covering a stored value equal to the slider's
        // current value, which raises no change event.
        audioSlider.value = LocalSettingManager.GetInstance().setting.voiceValue;
        if (audioSlider.value <= float.Epsilon)
        {
            voiceBtn.normalSprite = normalMuteSprite;
            voiceBtn.highlightSprite = hoverMuteSprite;

            if (voiceBtn.onHover)
            {
                voiceBtn.selfImage.sprite = hoverMuteSprite;
            }
            else
            {
                voiceBtn.selfImage.sprite = normalMuteSprite;
            }

        }
    }

    /// <summary>
    /// Finds the first step i where voiceValue lies between values[i-1] and values[i], which rounds
    /// up: 0.4 gives index 3 (0.5).
    /// </summary>
    private void SetIndexByVoiceValue(float voiceValue)
    {
        int lastIndex = 0;
        for (int i = 0; i < values.Length; i++)
        {
            if (voiceValue <= values[i] && voiceValue >= values[lastIndex])
            {
                valueIndex = i;
                break;
            }
            lastIndex = i;
        }
    }
}
