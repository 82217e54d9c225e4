/*
 * Passes laser pointer enter, out, click and down callbacks to serialized UnityEvents, and Start
 * adds this component's own handlers to those events. A click is passed on to a
 * ValrevioFileManager and to a ValrevioVideo on the same object when either is present. Enter and
 * down set the hover and pressed flags. A button-up event with no hit clears the pressed flag and
 * countY.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScrollView : MonoBehaviour 
{
    public string canvasName;
    public UnityEngine.Events.UnityEvent mOnEnter;
    public UnityEngine.Events.UnityEvent mOnClick;
    public UnityEngine.Events.UnityEvent mOnOut;
    public UnityEngine.Events.UnityEvent mOnDown;
    public UnityEngine.Events.UnityEvent mOnTriggerUp;
    Canvas canvas;


    float preY;
    float currentY;
    float countY;

    bool isenter = false;
    bool isdown = false;

    /// <summary>
    /// These listeners are added in code on top of any wired in the Inspector, so each Invoke runs
    /// both.
    /// </summary>
    void Start () {
        mOnEnter.AddListener(OnButtonEnter);
        mOnClick.AddListener(OnButtonClick);
        mOnOut.AddListener(OnButtonOut);
        mOnDown.AddListener(OnButtonDown);

        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.UIEventButtonUpWithoutHit, UIButtonUp);
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.UIEventButtonUpWithoutHit, UIButtonUp);
    }

    public void SteamVrLaserPointer_PointerOut()
    {
        if (mOnOut != null)
        {
            mOnOut.Invoke();
        }
    }

    public void SteamVrLaserPointer_PointerIn()
    {
        if (mOnEnter != null)
        {
            mOnEnter.Invoke();
        }
    }

    public void SteamVrLaserPointer_PointerClick()
    {
        if (mOnClick != null)
        {
            mOnClick.Invoke();
        }
    }

    public void SteamVrLaserPointer_PointerDown()
    {
        if (mOnDown != null)
        {
            mOnDown.Invoke();
        }
    }
    public void OnButtonClick()
    {
        // Both lookups run, so an object with both components calls the file manager's handler
        // first and then the video's.
        ValrevioFileManager scanLocalFile = GetComponent<ValrevioFileManager>();
        if (scanLocalFile)
        {
            scanLocalFile.OnPointClick();
        }

        ValrevioVideo video = GetComponent<ValrevioVideo>();
        if (video)
        {
            video.OnButtonClick();
        }

    }

    public void OnButtonEnter()
    {
        isenter = true;
    }


    public void OnButtonOut()
    {
        isenter = false;
    }

    public void OnButtonDown()
    {
        isdown = true;
    }

    /// <summary>
    /// Registered in Start for the button-up-without-hit event, so a press can end even when the
    /// release is not on this object.
    /// </summary>
    void UIButtonUp(params object[] args)
    {
        isdown = false;
        countY = 0;
    }

    void Set()
    {
    }

    /// <summary>
    /// Puts the parent's anchored position back to zero, which undoes any scroll offset applied to
    /// it.
    /// </summary>
    void ResetContent()
    {
        transform.parent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }

    
}
