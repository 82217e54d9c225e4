/*
 * Swaps a lock-angle button's sprites between locked and unlocked pairs whenever an angle setting
 * click event arrives. Start caches the PlayerUIButton_Collider on the same object, subscribes to
 * the event, and shows the unlocked pair; OnDestroy unsubscribes. The handler reads AngleStatus
 * from SettingStatusManager, so that flag must already hold the new value when the event is sent.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public class AngleSetting : MonoBehaviour
{
    [SerializeField] private Sprite normalLockSprite;
    [SerializeField] private Sprite hoverLockSprite;
    [SerializeField] private Sprite normalUnLockSprite;
    [SerializeField] private Sprite hoverUnLockSprite;

    private PlayerUIButton_Collider lockAngleUIBtn;
    // Use this for initialization
    void Start()
    {
        // A PlayerUIButton_Collider is required on this GameObject; without one, the handler
        // throws when the event fires.
        lockAngleUIBtn = GetComponent<PlayerUIButton_Collider>();

        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.OnClickAngleSetting, AngleSettingChanged);

        lockAngleUIBtn.norSprite = normalUnLockSprite;
        lockAngleUIBtn.hovSprite = hoverUnLockSprite;

    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.OnClickAngleSetting, AngleSettingChanged);
    }

    void AngleSettingChanged(params object[] args) 
    {
        if (SettingStatusManager.GetInstance().AngleStatus)
        {
            lockAngleUIBtn.norSprite = normalLockSprite;
            lockAngleUIBtn.hovSprite = hoverLockSprite;

            // Storing the new pair alone would leave the visible image stale, so the image is set
            // now, using the hover sprite if the pointer is currently over the button.
            if (lockAngleUIBtn.bOnHover)
            {
                lockAngleUIBtn.targeImage.sprite = hoverLockSprite;
            }
            else
            {
                lockAngleUIBtn.targeImage.sprite = normalLockSprite;
            }
        }
        else
        {
            lockAngleUIBtn.norSprite = normalUnLockSprite;
            lockAngleUIBtn.hovSprite = hoverUnLockSprite;

            if (lockAngleUIBtn.bOnHover)
            {
                lockAngleUIBtn.targeImage.sprite = hoverUnLockSprite;
            }
            else
            {
                lockAngleUIBtn.targeImage.sprite = normalUnLockSprite;
            }
        }
    }

}
