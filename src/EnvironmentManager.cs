using System.Collections; using System.Collections.Generic; using UnityEngine;

/// <summary>
/// Listens for light setting clicks only while enabled; the handler shows the skybox while the light is on.
/// </summary>
public class EnvironmentManager : MonoBehaviour
{
    public GameObject skybox;
    void OnEnable()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.OnClickLightSetting, LightSettingChanged);
    }

    void OnDisable() 
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.OnClickLightSetting,LightSettingChanged);
    }

    void LightSettingChanged(params object[] args) 
    {
        skybox.SetActive(SettingStatusManager.GetInstance().LightStatus);
    }

}
