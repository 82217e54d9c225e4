/*
 * Keeps the history play list view in step with HistroyPlayListManager. On every PlayListChanged
 * event, and once in Start, it clears the video prefabs and then shows either the list with a
 * clean button or an empty state. It broadcasts PlayListIsEmpty with the result.
 * PlayListIndexChanged events are forwarded to IndexContentManager. Subscribing in Awake means
 * events sent before Start are still handled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasIndexManager : MonoBehaviour
{
    public GameObject IndexContent;
    public GameObject cleanButton;
    public GameObject cleanBg;

    void Awake()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayListChanged, OnPlayListChanged);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayListIndexChanged, OnPlayListIndexChanged);
    }

    // Use this for initialization
    void Start ()
    {
        OnPlayListChanged();
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayListChanged, OnPlayListChanged);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayListIndexChanged, OnPlayListIndexChanged);
    }

    void OnPlayListChanged(params object[] args)
    {
        ClearVideoList();
        // IndexContent needs at least two children: child 0 is shown when active videos exist, and
        // child 1 is shown when none do.
        if (HistroyPlayListManager.GetInstance().ActiveVideoCount() == 0)
        {
            IndexContent.transform.GetChild(0).gameObject.SetActive(false);
            IndexContent.transform.GetChild(1).gameObject.SetActive(true);
            cleanButton.gameObject.SetActive(false);
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListIsEmpty, true);

            return;
        }

        IndexContent.transform.GetChild(0).gameObject.SetActive(true);
        // Child 0 is activated before the videos are instantiated into it.
        IndexContent.GetComponent<IndexContentManager>().InstantiateVideos(HistroyPlayListManager.GetInstance().historyPlayList.videoList);
        IndexContent.transform.GetChild(1).gameObject.SetActive(false);
        cleanButton.gameObject.SetActive(true);
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListIsEmpty, false);

    }

    void OnPlayListIndexChanged(params object[] args)
    {
        // args[0] must be a boxed int; any other type makes this cast throw.
        int listIndex = (int)args[0];
        IndexContent.GetComponent<IndexContentManager>().ChangePlayListIndex(listIndex);
    }

    public void CleanPlayList()
    {
        // The data is cleaned before the view is rebuilt, so the rebuild reads the cleaned list.
        HistroyPlayListManager.GetInstance().CleanPlayList();
        OnPlayListChanged();
        HideCleanBG();
    }
    //清空列表视频Prefab
    public void ClearVideoList()
    {
        IndexContentManager manager = IndexContent.GetComponent<IndexContentManager>();
        // Clearing is skipped when IndexContent has no IndexContentManager.
        if (manager)
            manager.ClearAllValrevioVideo();
    }

    public void ShowCleanBG()
    {
        Debug.Log(11);
        cleanBg.SetActive(true);
    }

    public void HideCleanBG()
    {
        cleanBg.SetActive(false);
    }
}
