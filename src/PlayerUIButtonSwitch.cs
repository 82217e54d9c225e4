/*
 * Switches a UI button between usable and unusable. It enables or disables the EventTrigger and
 * sets the Image to its starting color or to that color at half alpha. Init caches the components
 * and both colors once, on first use, so OpenCollider and CloseCollider also work when called
 * before Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerUIButtonSwitch : MonoBehaviour
{
    Image image;
    BoxCollider boxCollider;

    Color disableColor;
    Color enableColor;

    EventTrigger eventTrigger;

    bool bInit = false;

    void Start()
    {
        if (!bInit)
        {
            Init();
        }
    }

    void Init()
    {
        eventTrigger = GetComponent<EventTrigger>();
        image = GetComponent<Image>();
        boxCollider = GetComponent<BoxCollider>();

        // Without an Image, bInit stays false, so Init runs again on every later call.
        if (image == null)
        {
            return;
        }
        enableColor = new Color(image.color.r, image.color.g, image.color.b, image.color.a);
        // Example: a starting alpha of 0.8 gives a disabled alpha of 0.4.
        disableColor = new Color(image.color.r, image.color.g, image.color.b, image.color.a * 0.5f);
        bInit = true;
    }

    /// <summary>
    /// 控制打开Collider 会影响到碰撞检测
    /// </summary>
    public void OpenCollider()
    {
        if (!bInit)
        {
            Init();
        }
        if (eventTrigger)
        {
            eventTrigger.enabled = true;
        }

        if (image)
        {
            image.color = enableColor;
        }
    }

    public void CloseCollider()
    {
        if (!bInit)
        {
            Init();
        }

        if (eventTrigger)
        {
            eventTrigger.enabled = false;
            // Runs the trigger's exit entries with null event data so any hover effect ends before
            // it goes inactive; those handlers must cope with null.
            eventTrigger.OnPointerExit(null);
        }

        if (image)
        {
            image.color = disableColor;
        }
    }

}
