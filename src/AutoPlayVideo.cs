/*
 * Four seconds after start, opens test.mp4 from the persistent data folder in the AVPro
 * MediaPlayer with autoplay, half volume and looping. It then sets the screen mode to M_3DUD,
 * marks the material and UGUI displays as playing, and sends Model2D. A missing file only logs an
 * error and is not retried, and a null player skips everything.
 */
using UnityEngine;
using System.Collections;
using RenderHeads.Media.AVProVideo;
using System.IO;

public class AutoPlayVideo : MonoBehaviour
{
    public MediaPlayer player;
    public ApplyToMaterial applyToMaterial;
    public DisplayUGUI displayUGUI;
    private IEnumerator Start()
    {
        //等待文件拷贝入U盘需要时间
        yield return new WaitForSeconds(4);
        string filePath = Application.persistentDataPath + "/test.mp4";
        
        if (player != null)
        {
            if (File.Exists(filePath))
            {
                player.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, filePath, true);
                player.Control.SetVolume(0.5f);
                player.Control.SetLooping(true);
                SettingStatusManager.GetInstance().model = SettingStatusManager.ScreenModel.M_3DUD;
                applyToMaterial.SetIsPlay(true);
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.Model2D);
                displayUGUI.SetIsPlay(true);
            }
            else
            {
                Debug.LogError("FileNotExist:" + filePath);
            }
        }
        
    }

}
