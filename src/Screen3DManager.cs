/*
 * Manages the mesh that shows video in 360 mode. It subscribes to player events in Start and
 * unsubscribes in OnDestroy: deleting a video hides the mesh, and starting a new one in 360 mode
 * shows it. A 360-offset change or a new video re-applies the UV scale and offset stored for the
 * active backend, and a brightness change writes the material's _Brightness value.
 */
using UnityEngine;

public class Screen3DManager : MonoBehaviour {
    public MeshRenderer mesh;

    [Header("AVPro参数")]
    [SerializeField] private Vector2 m_ScaleAVPro = Vector2.one;
    [SerializeField] private Vector2 m_OffsetAVPor = Vector2.zero;

    [Header("UMP参数")]
    [SerializeField] private Vector2 m_ScaleUMP = new Vector2(1, -1);
    [SerializeField] private Vector2 m_OffsetUMP = new Vector2(0, 1);


    private bool isplay = false;

    private void Start() {
        //VALREVIO_Events_Player右键菜单视频删除刷新
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.VideoIsDelete, VideoIsDelete);

        // 播放新视频，重新设置
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, PlayNewVideo);

        // 采用Shader方式更改参数
        {
            VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.Change360Model_Change360Offset, SetShaderEvent);
        }

        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ChangeVideoLight, VideoLightChange);

    }

    void OnDestroy() {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.VideoIsDelete, VideoIsDelete);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, PlayNewVideo);

        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.Change360Model_Change360Offset, SetShaderEvent);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ChangeVideoLight, VideoLightChange);
    }

    /// <summary>
    /// 更改亮度
    /// </summary>
    /// <param name="args"></param>
    void VideoLightChange(params object[] args) {
        // args[0] must be a boxed float; unboxing a boxed int or double here throws
        // InvalidCastException.
        mesh.material.SetFloat("_Brightness", (float)args[0]);
    }

    void VideoIsDelete(params object[] args)
    {
        mesh.enabled = false;
    }

    private void PlayNewVideo(params object[] args)
    {
        // In any screen model other than M_360, a new video leaves the mesh's visibility and UV
        // settings untouched.
        if (SettingStatusManager.GetInstance().model != SettingStatusManager.ScreenModel.M_360)
            return;

        mesh.enabled = true;

        SetShader();
    }

    void SetShaderEvent(params object[] args) {
        SetShader();
    }

    /// <summary>
    /// Only materials[0] is changed. If the drive type is neither AVPro nor UMP, the previous scale
    /// and offset stay in place.
    /// </summary>
    void SetShader() {
        if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.AVPro)
        {
            mesh.materials[0].mainTextureScale = m_ScaleAVPro;
            mesh.materials[0].mainTextureOffset = m_OffsetAVPor;

            Debug.Log("dev 修改360 参数" + m_ScaleAVPro);
        }
        else if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.UMP)
        {
            mesh.materials[0].mainTextureScale = m_ScaleUMP;
            mesh.materials[0].mainTextureOffset = m_OffsetUMP;
        }
    }
}
