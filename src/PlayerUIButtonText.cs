/*
 * Enlarges a Text to 1.1 times its size while the laser pointer hovers and sets it back to unit
 * scale on out. Pointer callbacks invoke serialized UnityEvents, and Start adds the enter, click
 * and out handlers to them, so any Inspector listeners run alongside.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIButtonText : MonoBehaviour {
    public UnityEngine.Events.UnityEvent mOnEnter;
    public UnityEngine.Events.UnityEvent mOnClick;
    public UnityEngine.Events.UnityEvent mOnOut;

    Text selfText;

    void Start()
    {
        selfText = GetComponent<Text>();
        mOnEnter.AddListener(OnButtonEnter);
        mOnClick.AddListener(OnButtonClick);
        mOnOut.AddListener(OnButtonOut);
    }

    private void OnDestroy()
    {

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

    public void OnButtonClick()
    {

    }

    public void OnButtonEnter()
    {
        if(selfText)
        {
            // These are fixed values, not relative to the starting scale: a text set to another
            // scale ends at 1 after its first out.
            selfText.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }


    public void OnButtonOut()
    {
        if (selfText)
        {
            selfText.transform.localScale = Vector3.one;
        }
    }
}
