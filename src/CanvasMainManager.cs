/*
 * Shows or hides two tip texts based on play list events. Both appear when the play list is
 * reported empty, and both hide when it is not empty or when a new video starts playing. Every
 * frame, tipsText2 is forced off while the screen mode is M_3DLR or M_360, overriding any show
 * from the list event.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public class CanvasMainManager : MonoBehaviour
{
    public GameObject tipsText1;
    public GameObject tipsText2;

    public GameObject toaskAngleUI;

    void Awake()
    {
        // Listening from Awake catches a PlayListIsEmpty event sent from another object's Start
        // during the same scene load.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayListIsEmpty, OnPlayListChanged);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, OnPlayNewVideo);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.OnFinishAngleSetting, FinishAngleSetting);
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayListIsEmpty, OnPlayListChanged);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.OnFinishAngleSetting, FinishAngleSetting);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, OnPlayNewVideo);
    }

    void OnPlayNewVideo(params object[] args) 
    {
        tipsText1.SetActive(false);
        tipsText2.SetActive(false);
    }

    private void Update()
    {
        if (SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_3DLR
            || SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_360) {
            tipsText2.SetActive(false);         
        }
    }

    //title显示
    void OnPlayListChanged(params object[] args)
    {
        // args[0] is the bool that CanvasIndexManager sends with PlayListIsEmpty; true means there
        // are no active videos.
        if ((bool)args[0])
        {
            tipsText1.SetActive(true);
            tipsText2.SetActive(true);
        }
        else
        {
            tipsText1.SetActive(false);
            tipsText2.SetActive(false);
        }
    }
    void FinishAngleSetting(params object[] args) 
    {
      
    }
}
