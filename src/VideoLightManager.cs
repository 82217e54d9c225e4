/*
 * Listens for ChangeVideoLight player events and writes the first argument, which must be a boxed
 * float, to the _Brightness property. It writes to either the shared lightM material or the
 * renderer's own material instance, depending on isM_OR_R.
 */
using System.Collections.Generic;
using UnityEngine;

public class VideoLightManager : MonoBehaviour
{

    public MeshRenderer lightRenderer;
    public Material lightM;
    public bool isM_OR_R = true;

    void Awake()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.ChangeVideoLight, VideoLightChange);
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.ChangeVideoLight, VideoLightChange);
    }

    void VideoLightChange(object[] args)
    {
        if (isM_OR_R)
        {
            lightM.SetFloat("_Brightness", (float)args[0]);
        }
        else
        {
            lightRenderer.material.SetFloat("_Brightness", (float)args[0]);
        }

    }
}
