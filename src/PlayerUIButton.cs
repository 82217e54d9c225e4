/*
 * Swaps a button image between a normal and a highlight sprite while the laser pointer hovers. It
 * also scales the image by DataTools.HoverScale and shows an optional tips image. Pointer
 * callbacks invoke the serialized UnityEvents, and Start wires these to the enter, click and out
 * handlers. When no normal sprite is set, the image is visible only during hover. Disabling the
 * object puts it back in the out state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIButton : MonoBehaviour
{
    public Sprite normalSprite;
    public Sprite highlightSprite;
    [Header("控制是否使用缩放")]
    public bool useScaleEffect = true;

    /// <summary>
    /// The scale captured in Start. Hover multiplies it and out restores it, so repeated hovers
    /// never compound.
    /// </summary>
    Vector3 orgScale = Vector3.one;

    public Image tipsText;
    public UnityEngine.Events.UnityEvent mOnEnter;
    public UnityEngine.Events.UnityEvent mOnClick;
    public UnityEngine.Events.UnityEvent mOnOut;

    [SerializeField]
    public Image selfImage;
    [HideInInspector]
    public bool onHover = false;

    void Start()
    {
        // The Image found here replaces whatever was assigned to selfImage in the Inspector.
        selfImage = GetComponent<Image>();
        if (selfImage == null)
        {
            selfImage = GetComponentInChildren<Image>();
        }

        mOnEnter.AddListener(OnButtonEnter);
        mOnClick.AddListener(OnButtonClick);
        mOnOut.AddListener(OnButtonOut);

        //初始化时记录原始缩放
        if (selfImage)
        {
            orgScale = selfImage.transform.localScale;
        }

        if (normalSprite == null && selfImage)//选择直接通过显隐来控制的直接不显示
        {
            selfImage.enabled = false;
        }
    }

    private void OnDestroy()
    {

    }

    private void OnDisable()
    {
        // Resets the visuals so a disabled button does not stay highlighted, then raises mOnOut
        // for its listeners.
        OnButtonOut();
        if (mOnOut != null)
        {
            mOnOut.Invoke();
        }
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
        Debug.Log("Button Click");
    }

    public void OnButtonEnter()
    {
        onHover = true;
        // With no highlight sprite the image is neither changed nor scaled on hover; only the tips
        // image reacts.
        if (selfImage && highlightSprite)
        {
            selfImage.enabled = true;
            selfImage.sprite = highlightSprite;

            if (useScaleEffect)
            {
                selfImage.transform.localScale = orgScale * DataTools.HoverScale;
            }
        }

        if (tipsText)
        {
            tipsText.gameObject.SetActive(true);
        }
    }


    public void OnButtonOut()
    {
        onHover = false;
        if (selfImage)//鼠标放上 移开的变换
        {
            if (useScaleEffect)
            {
                selfImage.transform.localScale = orgScale;
            }

            // Example: with normalSprite null, hover enables the image with the highlight sprite
            // and out hides it again.
            if (normalSprite)
            {
                selfImage.sprite = normalSprite;
            }
            else
            {
                selfImage.enabled = false;
            }
        }

        if (tipsText)
        {
            tipsText.gameObject.SetActive(false);
        }
    }
}
