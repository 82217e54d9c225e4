/*
 * Shows the 2D video screen that matches the active player. On a ChangeVideoDriveType event it
 * activates the AVPro or the UMP screen object and points the raw image at UMP's shared video
 * texture. Update copies that texture into the screen material each frame.
 */
using UMP;
using UnityEngine;
using UnityEngine.UI;

public class Texture2DCtl : MonoBehaviour
{
    public GameObject screen2D_Avpro;
    public GameObject screen2D_MPMP;
    public UniversalMediaPlayer umpMediaPlayer;
    public Material screen2DMat;
    public RawImage screen2DImage;
    // Start is called before the first frame update
    void Start()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ChangeVideoDriveType, Change2DDisplay);
    }

    // Update is called once per frame
    void Update()
    {
        if (screen2DMat)
        {
            // Set on every frame, so the material picks up a new videoTexture without needing
            // another event.
            screen2DMat.SetTexture("_MainTex", UniversalMediaPlayer.videoTexture);
        }
    }

    void Change2DDisplay(params object[] args)
    {
        PlayDriveType playType = (PlayDriveType)args[0];
        // Any other drive type hides both screens.
        screen2D_Avpro.SetActive(playType == PlayDriveType.AVPRO);
        screen2D_MPMP.SetActive(playType == PlayDriveType.UMP);
        if (playType == PlayDriveType.UMP)
        {
            screen2DImage.texture = UniversalMediaPlayer.videoTexture;
        }
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ChangeVideoDriveType, Change2DDisplay);
    }
}
