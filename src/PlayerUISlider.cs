/*
 * Passes laser pointer callbacks for a slider to serialized UnityEvents, and Start adds this
 * component's handlers to them. Hover swaps the image on the slider handle to the hover sprite and
 * scales it by DataTools.HoverScale; out restores both. A button-up event with no hit clears the
 * pressed flag and tells a VedioTimeSliderManager on the same object to stop dragging.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerUISlider : MonoBehaviour {
    public UISliderLayout layout;

    public UnityEngine.Events.UnityEvent mOnEnter;
    public UnityEngine.Events.UnityEvent mOnClick;
    public UnityEngine.Events.UnityEvent mOnOut;
    public UnityEngine.Events.UnityEvent mOnDown;
    public UnityEngine.Events.UnityEvent mOnUp;


    public Canvas canvas;
    public Slider slider;
    public RectTransform sliderT;
    public Sprite norSprite;
    public Sprite hovSprite;


    /// <summary>
    /// 设置当前图片的原始缩放（用来做向上向下隐藏按钮的缩放）
    /// </summary>
    Vector3 orgScale = Vector3.one;

    float _refreshRule = 0.02f;
    bool isenter = false;
    bool isdown = false;
    Image tip;

    void Start () {
        mOnEnter.AddListener(OnButtonEnter);
        mOnClick.AddListener(OnButtonClick);
        mOnOut.AddListener(OnButtonOut);
        mOnDown.AddListener(OnButtonDown);
        mOnUp.AddListener(OnButtonUp);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.UIEventButtonUpWithoutHit, UIButtonUp);

        // Needs slider to be assigned. The handle's Image and its scale are cached here for the
        // hover effect.
        tip = slider.handleRect.GetComponent<Image>();
        if (tip)
        {
            orgScale = tip.transform.localScale;
        }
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

    public void SteamVrLaserPointer_PointerUp()
    {
        if (mOnUp != null)
        {
            mOnUp.Invoke();
        }
    }

    void Update () {

    }


    public void OnButtonClick()
    {
        Debug.Log("OnSliderClick");
    }

    public void OnButtonEnter()
    {
        isenter = true;
        tip.sprite = hovSprite;
        // Scales from the cached orgScale, so repeated hovers never compound.
        tip.transform.localScale = orgScale * DataTools.HoverScale;
    }


    public void OnButtonOut()
    {
        isenter = false;
        tip.sprite = norSprite;
        tip.transform.localScale = orgScale;
    }

    public void OnButtonDown()
    {
        isdown = true;
    }
    public void OnButtonUp()
    {

    }

    void UIButtonUp(params object[] args)
    {
        isdown = false;

        // Looked up when the event fires, so a slider without a VedioTimeSliderManager just skips
        // this step.
        if(GetComponent<VedioTimeSliderManager>() != null)
        {
            GetComponent<VedioTimeSliderManager>().OffDrag();
        }
        

    }
}
