/*
 * Sets up a list row that leads back up one level. SetBackFile picks the row's icon from fileIcons
 * by backType and sets its label, and the pointer enter/out handlers show or hide the row's own
 * Image as a highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackFileManager : MonoBehaviour
{
    public Sprite[] fileIcons;
    private FileListManager fileManager;

    public void SetBackFile(int backType)
    {
        transform.Find("FileIcon").GetComponent<Image>().sprite = fileIcons[backType];
        transform.Find("TextName").GetComponent<Text>().text = "...返回上层";
    }

    public void OnButtonClick()
    {
        if (fileManager == null)
        {
            fileManager = GameObject.Find("FileList").GetComponent<FileListManager>();
        }
    }
    public void OnButtonEnter()
    {
        transform.GetComponent<Image>().enabled = true;
    }

    public void OnButtonOut()
    {
        transform.GetComponent<Image>().enabled = false;
    }
}
