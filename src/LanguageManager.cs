/*
 * Picks a UI language from the system language and loads key/value text for it from a Resources
 * text file into a dictionary. Other code reads strings through the static Instance, which is set
 * in Awake. LanguageSetUIText returns an empty string for any key not loaded, so callers never get
 * an exception on a missing key.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public Language language;
    private static LanguageManager instance;
    public static LanguageManager Instance
    {
        get { return instance; }
    }
    private Dictionary<string, string> dict = new Dictionary<string, string>();
    /// <summary>
    /// Chinese, Simplified Chinese and Traditional Chinese map to Chinese; English, Japanese and
    /// Korean map to themselves; any other system language falls back to English.
    /// </summary>
    private void Awake()
    {
        SystemLanguage systemLanguage = Application.systemLanguage;
        switch (systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                language = Language.Chinese;
                break;
            default:
                if (systemLanguage == SystemLanguage.English)
                {
                    language = Language.English;
                }
                else if (systemLanguage == SystemLanguage.Japanese)
                {
                    language = Language.Japanese;
                }
                else if (systemLanguage == SystemLanguage.Korean)
                {
                    language = Language.Korean;
                }
                else
                {
                    language = Language.English;
                }
                break;
        }
        // Writes the OS major.minor version into SettingStatusManager.instance, which must already
        // have been created through GetInstance before this Awake runs.
        SettingStatusManager.instance.currentSystem = System.Environment.OSVersion.Version.Major + "." + System.Environment.OSVersion.Version.Minor;
        Debug.Log("CurrentSystem:" + SettingStatusManager.instance.currentSystem);
        instance = this;
        GetLanguageContent(language);
    }

    public void GetLanguageContent(Language lan)
    {
        // Loads Resources/LanguageTxt/<enum name>; a missing file leaves the dictionary as it was
        // and only logs.
        TextAsset txt = Resources.Load<TextAsset>("LanguageTxt/" + lan.ToString());
        if (txt == null)
        {
            Debug.Log("语言文件为空，请检查");
            return;
        }
        // File format: entries separated by '&', each entry in the form key|value. Line breaks are
        // stripped from values, and a blank entry such as a trailing line break is skipped. A
        // duplicate key makes Dictionary.Add throw.
        string[] allData = txt.text.Split('&');

        foreach (string item in allData)
        {
            if (!string.IsNullOrWhiteSpace(item))
            {
                string[] data = item.Split('|');
                // Each non-blank entry must contain '|', otherwise data[1] is out of range.
                dict.Add(data[0], data[1].Replace("\n", ""));
            }
        }
    }

    /// <summary>
    /// Returns the loaded text for key, or string.Empty when the key is absent.
    /// </summary>
    public string LanguageSetUIText(string key)
    {
        if (!dict.ContainsKey(key))
        {
            return string.Empty;
        }

        return dict[key];
    }
}
