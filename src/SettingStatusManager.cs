/*
 * Holds shared runtime status flags, the screen model choice, the OS version string filled in by
 * LanguageManager, and a fixed app version. The public static instance is created lazily by
 * GetInstance, and other code may read the field directly.
 */
using UnityEngine;

public class SettingStatusManager {
  public bool LightStatus = true;
  public bool AngleStatus = false;
  public bool VideoPlayStatus = false;

  public bool ResetUiPosition;

  public string currentSystem = "0.0";
  public static readonly string version = "0.2.6";

  public enum ScreenModel {
    M_2D,
    M_3DLR,
    M_3DUD,
    M_180,
    M_180LR,
    M_180UD,
    M_360,
    M_360LR,
    M_360UD,
    M_FishEye,
    M_FishEyeLR,
    M_FishEyeUD
  }

  public ScreenModel model;
  /// <summary>
  /// Assigned only by GetInstance; reading it before any GetInstance call yields null.
  /// </summary>
  public static SettingStatusManager instance;

  public static SettingStatusManager GetInstance() {
    if (instance == null) {
      instance = new SettingStatusManager();
    }

    return instance;
  }

  private void SettingsManager() {
    Debug.Log("Sss");
    FileLoad.LoadFile(Application.persistentDataPath, "historicaldata.json");
  }
}
