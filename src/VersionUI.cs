/*
 * Shows the localized software version label followed by Application.version in this object's
 * Text, set once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionUI : MonoBehaviour 
{
    void Start()
    {
        this.GetComponent<Text>().text = LanguageManager.Instance.LanguageSetUIText("softwareversion")+Application.version;
    }
}
