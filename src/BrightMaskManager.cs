/*
 * On each LoadBrightValue event, sets the sprite's alpha from the stored brightness value.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public class BrightMaskManager : MonoBehaviour
{
    public SpriteRenderer sp;
    // Use this for initialization
    void Start()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.LoadBrightValue, SettingBright);
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.LoadBrightValue, SettingBright);
    }

    void SettingBright(params object[] args) 
    {        
        ChangeMaskAlpha(LocalSettingManager.GetInstance().setting.brightValue);
    }

    public void ChangeMaskAlpha(float value) {
        // The alpha is (1 - value) * 0.9: a value of 1 gives 0, a value of 0.5 gives 0.45, and a
        // value of 0 gives the maximum of 0.9.
        sp.color = new Color(1, 1 ,1, (1 - value) * 0.9f);
    }
}
