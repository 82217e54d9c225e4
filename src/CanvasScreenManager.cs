/*
 * Applies the stored brightness to a UI Image mask whenever LoadBrightValue fires, listening only
 * while the component is enabled.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using UnityEngine.UI;

public class CanvasScreenManager : MonoBehaviour
{

    public Image mask;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    private void OnEnable()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.LoadBrightValue, SettingBright);
    }
    private void OnDisable()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.LoadBrightValue, SettingBright);
    }

    void SettingBright(params object[] args) 
    {
        ChangeMaskAlpha(LocalSettingManager.GetInstance().setting.brightValue);
    }

    public void ChangeMaskAlpha(float value) {
        // Uses the same mapping as BrightMaskManager: alpha = (1 - value) * 0.9, so a value of 0.2
        // gives 0.72.
        mask.color = new Color(1, 1, 1, (1 - value) * 0.9f);
    }
}
