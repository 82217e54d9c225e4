/*
 * Shows the playing video on a RawImage sized to a 720-high box, and a placeholder texture while
 * nothing plays. The play and delete events toggle between the two.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class MoveTest : MonoBehaviour
{
    private bool isplay;
    public VideoPlayer videoPlayer;
    private RawImage rawImage;

    public Texture nullSprite;
    // Start is called before the first frame update
    void Start()
    {
        rawImage = GetComponent<RawImage>();
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.VideoIsDelete, VideoIsDelete);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, PlayNewVideo);
    }
    /// <summary>
    /// Removes the handlers registered in Start.
    /// </summary>
    void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.VideoIsDelete, VideoIsDelete);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, PlayNewVideo);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame while idle, so a deleted video is replaced by the placeholder on the
        // next frame.
        if (!isplay) {
            rawImage.texture = nullSprite;
            return;
        }

        if (videoPlayer.texture == null) return;
        // Width follows the video's aspect ratio at height 720, capped at 1280. For example,
        // 1920x1080 gives 1280 and 1440x1080 gives 960, while 3840x1080 is capped to 1280, which
        // squeezes it horizontally.
        float fWidth = 720.0f / videoPlayer.texture.height * videoPlayer.texture.width > 1280 ? 1280 : 720.0f / videoPlayer.texture.height * videoPlayer.texture.width;
        rawImage.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, 720f);
        rawImage.texture = videoPlayer.texture;
    }

    Texture2D CutTexture(Texture2D originTexture, int width, int height)
    {
        Texture2D tex = new Texture2D(width / 2, height / 2, TextureFormat.ARGB32, false);
        Color[] cArray = originTexture.GetPixels(0, 0, width / 2, height / 2);

        tex.SetPixels(0, 0, width / 2, height / 2, cArray);
        tex.Apply();

        return tex;
    }

    private void VideoIsDelete(params object[] args)
    {
        isplay = false;
    }

    private void PlayNewVideo(params object[] args)
    {
        isplay = true;
    }
}
