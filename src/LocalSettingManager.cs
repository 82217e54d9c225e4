/*
 * Holds the app's LocalSetting loaded from Settings.json in persistent data, created on first
 * GetInstance. A file that fails to parse is deleted and replaced in memory by defaults without
 * being rewritten; a missing file gets defaults that are written straight away.
 * UpdateLocalSettingFile serializes the current object back to the same file.
 */
using System.IO;
using UnityEngine;
public class LocalSettingManager {
  public LocalSetting setting;
  private static LocalSettingManager instance;

  /// <summary>
  /// Lazily creates the single instance; the constructor loads settings, so the first call does
  /// file I/O.
  /// </summary>
  public static LocalSettingManager GetInstance() {
    if (instance == null) {
      instance = new LocalSettingManager();
    }

    return instance;
  }

  private LocalSettingManager() {
    LoadLocalSetting();
  }

  /// <summary>
  /// 加载本地的配置数据
  /// </summary>
  private void LoadLocalSetting() {
    Debug.Log("todo load local setting");
    // A null result is taken as no saved file and leads to the defaults branch.
    string data = FileLoad.LoadFile(Application.persistentDataPath, "Settings.json");
    if (data != null) {
      Debug.Log("dev data ==" + data);
      try {
        setting = JsonUtility.FromJson<LocalSetting>(data);
      } catch (System.Exception ex) {
        Debug.Log("dev 解析setting 出错,纠错，删除文件，保证app下次启动正常使用," + ex.Message);
        // Removes the unreadable file; the defaults below stay in memory until
        // UpdateLocalSettingFile is called.
        File.Delete(Application.persistentDataPath + "/Settings.json");
        setting = new LocalSetting();
        setting.brightValue = 0.39f;
        setting.voiceValue = 0.58f;
        setting.playbackSpeed = 1;
        setting.isLighting = true; 
      }
    } else {
      Debug.Log("dev data==null");
      setting = new LocalSetting();
      setting.brightValue = 0.39f;
      setting.voiceValue = 0.58f;
      setting.playbackSpeed = 1;
      setting.isLighting = true; // 确保默认开启灯光
      UpdateLocalSettingFile();
    }
  }

  /// <summary>
  /// Writes the whole setting object, so any field changed in memory is saved together with the
  /// rest.
  /// </summary>
  public void UpdateLocalSettingFile() {
    string json = JsonUtility.ToJson(setting);
    //创建json文件
    FileLoad.CreateOrWriteConfigFile(Application.persistentDataPath, "Settings.json", json);
  }
}
/// <summary>
/// 这个配置放到Unity的PersistentDate目录中
/// 文件名字固定为:Settings.json
/// </summary>
[System.Serializable]
public class LocalSetting {
  //播放速度  正常值为1，最大设为1.5
  public int playbackSpeed;
  //屏幕亮度 
  public float brightValue;
  //取值[0.0，6.4]
  //音量大小
  public float voiceValue;//=3.705/6.4=0.58
  //取值范围[0.0，6.4]
  //屏幕缩放
  public int screenScale;
  public bool isLighting;

  //banner是否开启
  public bool isBGLighting = true; //banner是否开启
}
