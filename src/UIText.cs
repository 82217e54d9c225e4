/*
 * At Start, replaces the TextMeshPro text on this object with the LanguageManager string for key;
 * an empty key or an empty result leaves the text as it is.
 */
using TMPro;
using UnityEngine;

public class UIText : MonoBehaviour {
    [SerializeField]string key;
    void Start () {
        GetTextLanguage();
    }

    public void GetTextLanguage()
    {
        if(!string.IsNullOrEmpty(key))
        {
           string text= LanguageManager.Instance.LanguageSetUIText(key);
            if(!string.IsNullOrEmpty(text))
            {
                this.GetComponent<TextMeshProUGUI>().text = text;
            }
        }
    }
}
