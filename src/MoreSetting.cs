/*
 * Opens the more-settings panel once the pointer has rested on a button, and hides it again once
 * the pointer has been off both the button and the panel's background for a while. The enter/out
 * handlers flip the hover flag and reset one shared timer. Each frame, Update counts that timer
 * against showTime or hideTime. Awake and Start force the panel active and register it with
 * SecondLevelUI, so it is set up before first use.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoreSetting : MonoBehaviour
{
    /// <summary>
    /// 更多设置页面
    /// </summary>
    public GameObject moreSettingUI;
    /// <summary>
    /// 鼠标悬停
    /// </summary>
    private bool bHovering;
    /// <summary>
    /// 显示，隐藏计时器
    /// </summary>
    private float showOrHideTimer;
    /// <summary>
    /// 悬停显示的时间
    /// </summary>
    public float showTime = 0.2f;
    /// <summary>
    /// 悬停隐藏的时间
    /// </summary>
    public float hideTime = 0.5f;
    /// <summary>
    /// 阴影
    /// </summary>
    public GameObject bg;
    public PointerEnterListener bgPointListener;

    private void Awake()
    {
        // Replaces any inspector value with the panel's child named BG; the call throws if that
        // child is missing.
        bg = moreSettingUI.transform.Find("BG").gameObject;
        if (!moreSettingUI.activeSelf)
        {
            moreSettingUI.SetActive(true);
        }
    }

    private void Start()
    {
        SecondLevelUI.GetInstance.AddSecondObj(moreSettingUI);

        MoreSettingUIManager msUIManager = moreSettingUI.GetComponent<MoreSettingUIManager>();
        if (msUIManager)
        {
            msUIManager.SetLightInit();
        }
    }

    /// <summary>
    /// X 悬停事件
    /// </summary>
    public void OnEnterBtn()
    {
        bHovering = true;
        showOrHideTimer = 0f;
    }

    /// <summary>
    /// X 离开事件
    /// </summary>
    public void OnOutBtn()
    {
        bHovering = false;
        showOrHideTimer = 0f;
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    private void Update()
    {
        if (bHovering)
        {
            showOrHideTimer += Time.deltaTime;
            if (showOrHideTimer >= showTime)
            {
                SecondLevelUI.GetInstance.OpenSecondUI(moreSettingUI);
                return;
            }
        }
        else
        {
            if (moreSettingUI.activeSelf)
            {
                // While the pointer is over the background the timer stays at zero, so with
                // hideTime 0.5 the panel closes 0.5 s after the pointer leaves both the button and
                // the background.
                if (bgPointListener.IsHover)
                {
                    showOrHideTimer = 0f;
                }
                else
                {
                    showOrHideTimer += Time.deltaTime;
                }
                if (showOrHideTimer >= hideTime)
                {
                    moreSettingUI.SetActive(false);
                }
            }
        }
    }

    public void OnLoopClick()
    {
        
    }
}
