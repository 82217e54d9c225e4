/*
 * A brightness slider UI. Hovering shows a message panel, and hovering the button enlarges its
 * collider. Slider changes write the brightness into LocalSettingManager's setting, and a
 * LoadBrightValue event copies the stored value back into the slider.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;
using UnityEngine.UI;

public class BrightSetting : MonoBehaviour
{
    public GameObject settingMessage;
    public BrightMaskManager csm;
    public BoxCollider settingCollider;
    public Slider slider;

    public void OnEnterBrightSetting()
    {
        settingMessage.SetActive(true);
    }

    public void OnOutBrightSetting()
    {
        settingMessage.SetActive(false);
    }

    public void OnEnterBtn()
    {
        // The enlarged box keeps the original bottom edge at -30 and reaches up to 176 (center 73
        // ± 103), so the pointer stays inside while moving upward.
        settingCollider.size = new Vector3(100, 206, 0.1f);
        settingCollider.center = new Vector3(0, 73f, 0);
    }

    public void OnOutBtn()
    {
        settingCollider.size = new Vector3(60, 60, 0.1f);
        settingCollider.center = new Vector3(0, 0, 0);
    }

    public void OnBrightValueChanged()
    {
        // Writes only the in-memory setting; the masks pick up the new value the next time
        // LoadBrightValue is sent.
        LocalSettingManager.GetInstance().setting.brightValue = slider.value;
    }

    // Use this for initialization
    void Start()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.LoadBrightValue, SettingBright);
    }

    private void OnDestroy() {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.LoadBrightValue, SettingBright);
    }

    void SettingBright(params object[] args)
    {
        slider.value = LocalSettingManager.GetInstance().setting.brightValue;
    }


}
