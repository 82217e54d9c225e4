/*
 * Shows one eye's half of a 3D video frame on this mesh. Each frame, Update copies the VideoPlayer
 * texture and, for up-down or left-right 3D models, sets the material's scale and offset so the
 * LEFT and RIGHT meshes sample different halves. With no video playing it shows defaultTexTure at
 * full size. Player events set the playing flag and hide the mesh while the add-file view is open,
 * showing it again only in the 3D models.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class Move3D : MonoBehaviour
{
    private bool isplay;
    public LR lR;
    public VideoPlayer videoPlayer;
    public Texture defaultTexTure;

    private MeshRenderer mesh;

    void Awake()
    {
        mesh = GetComponent<MeshRenderer>();
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.VideoIsDelete, VideoIsDelete);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, PlayNewVideo);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.OpenAddFile, OpenAddFile);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.CloseAddFile, CloseAddFile);


    }
    /// <summary>
    /// Unregisters the four handlers added in Awake, so the event system keeps no reference to a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.VideoIsDelete, VideoIsDelete);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, PlayNewVideo);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.OpenAddFile, OpenAddFile);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.CloseAddFile, CloseAddFile);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isplay)
        {
            // Reading mesh.material gives this renderer its own material instance, so these
            // changes affect only this mesh.
            mesh.material.mainTextureScale = new Vector2(1, 1);
            mesh.material.mainTextureOffset = Vector2.zero;  
            mesh.material.mainTexture = defaultTexTure;

            return;
        }
        if (videoPlayer.texture == null) return;
        mesh.material.mainTexture = videoPlayer.texture;
        // UV origin is bottom-left: in up-down mode LEFT takes the top half (offset y 0.5) and
        // RIGHT takes the bottom half.
        if (SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_3DUD)
        {
            if (lR == LR.LEFT)
            {
                mesh.material.mainTextureScale = new Vector2(1, 0.5f);
                mesh.material.mainTextureOffset = new Vector2(0, 0.5f);
            }
            if (lR == LR.RIGHT)
            {
                mesh.material.mainTextureScale = new Vector2(1, 0.5f);
                mesh.material.mainTextureOffset = Vector2.zero;
            }
        }
        // In left-right mode LEFT takes the left half and RIGHT the half starting at u 0.5. Other
        // models leave the last scale and offset in place.
        if (SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_3DLR)
        {
            if (lR == LR.LEFT)
            {
                mesh.material.mainTextureScale = new Vector2(0.5f, 1);
                mesh.material.mainTextureOffset = Vector2.zero;
            }
            if (lR == LR.RIGHT)
            {
                mesh.material.mainTextureScale = new Vector2(0.5f, 1);
                mesh.material.mainTextureOffset = new Vector2(0.5f, 0);
            } 
        }
    }

    private void VideoIsDelete(params object[] args) {
        isplay = false;
    }

    /// <summary>
    /// Shows the mesh only in a 3D model; in any other model the mesh is left as it is here.
    /// </summary>
    private void PlayNewVideo(params object[] args) {
        isplay = true;

        if (SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_3DLR || SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_3DUD)
        {
            mesh.enabled = true;
        }
    }

    private void OpenAddFile(params object[] args)
    {
        mesh.enabled = false;
    }

    private void CloseAddFile(params object[] args)
    {
        if (SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_3DLR || SettingStatusManager.GetInstance().model == SettingStatusManager.ScreenModel.M_3DUD)
        {
            mesh.enabled = true;
        }
    }

    public enum LR { LEFT, RIGHT }
}
