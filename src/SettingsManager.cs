/*
 * Handles the settings buttons by flipping flags on the shared SettingStatusManager and announcing
 * each change on VALREVIO_Events_Player. The re-center button only raises ResetUiPosition. Update
 * then fills the ring and sends ReSetCenter each frame until the ring is full or Return ends the
 * press through HidePressProgress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the re-center press: while ResetUiPosition is set, a progress ring fills over recenterTime
/// seconds and the view is re-centered every frame until it is full.
/// </summary>
public class SettingsManager : MonoBehaviour
{
    [SerializeField] private GameObject remindReturnMsg;

    [Header("时间进度")]
    public Image progressImage;
    private float progressTimer;

    /// <summary>
    /// Seconds for a full ring. Each frame adds deltaTime / 3, so at 60 fps about 180 frames pass
    /// before fillAmount reaches 1.
    /// </summary>
    private float recenterTime = 3;
    private bool isRecenter;
    private int frameCount;

    private void OnEnable()
    {
        remindReturnMsg.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.LoadBrightValue);
    }

    // Update is called once per frame
    void Update()
    {
        if (SettingStatusManager.GetInstance().ResetUiPosition == true)
        {
            progressImage.enabled = true;
            progressTimer += Time.deltaTime / recenterTime;
            progressImage.fillAmount = progressTimer;
            // Sent every frame rather than once, so UIAboutManagr.ResetCenter keeps re-aligning
            // the UI to the head until the ring is full.
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ReSetCenter);

            if (progressImage.fillAmount >= 1)
            {
                SettingStatusManager.GetInstance().ResetUiPosition = false;
                HidePressProgress();
            }
        }

        // Cancels a press only while the ring is showing. HidePressProgress also clears
        // ResetUiPosition, so the fill does not resume on the next frame.
        if (ZButtonEvent.ReturnButtonDown() && progressImage.enabled == true)
        {
            HidePressProgress();
        }
    }

    /// <summary>
    /// 开关环境光按钮
    /// </summary>
    public void OnClickLightSetting()
    {
        SettingStatusManager.GetInstance().LightStatus = !SettingStatusManager.GetInstance().LightStatus;//环境光开关
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.OnClickLightSetting);
    }

    /// <summary>
    /// 开关跟随按钮
    /// </summary>
    public void OnClickAngleSetting()
    {
        SettingStatusManager.GetInstance().AngleStatus = !SettingStatusManager.GetInstance().AngleStatus;//followHMD开关
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.OnClickAngleSetting);
        remindReturnMsg.SetActive(true);
        // Turning follow off still shows the message, but the coroutine's loop condition fails at
        // once and it is hidden that same frame. Turning follow on keeps it up for 3 s or until
        // follow is switched off.
        StartCoroutine(AsyncHideRemindMsg());
    }

    /// <summary>
    /// 开关回到中心按钮
    /// </summary>
    public void OnResetCenterClick()
    {
        // A second press mid-fill does not restart the ring, because progressTimer keeps its value
        // until HidePressProgress runs.
        SettingStatusManager.GetInstance().ResetUiPosition = true;
        isRecenter = true;
    }
    IEnumerator AsyncHideRemindMsg()
    {
        float t = 0;
        while (t < 3f && SettingStatusManager.GetInstance().AngleStatus == true)
        {
            t += Time.deltaTime;
            yield return null;
        }

        remindReturnMsg.SetActive(false);
    }
    public void HidePressProgress()
    {
        progressImage.fillAmount = 0;
        progressTimer = 0;
        progressImage.enabled = false;
        isRecenter = false;
        SettingStatusManager.GetInstance().ResetUiPosition = false;
    }
}
