/*
 * Keeps the video time slider usable only while the current player has a video path and no
 * second-level panel is open, and turns slider input into seeks on VideoPlayerManager. Dragging
 * shows a time label that follows the pointer, and releasing after a drag seeks to the slider
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VedioTimeSliderManager : MonoBehaviour
{
    public GameObject selectTime;
    public VideoPlayerManager video;
    public Slider slider;
    [SerializeField] private EventTrigger sliderTrigger;

    /// <summary>
    /// Last state applied to the slider and its trigger, so Update flips them only when the
    /// condition changes rather than every frame.
    /// </summary>
    private bool isValid = true;
    private bool isDrag;
    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so the listener stays registered while the
        // object is disabled.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.UIEventButtonUpWithoutHit, UIButtonUp);
    }

    void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.UIEventButtonUpWithoutHit, UIButtonUp);
    }

    void Update()
    {
        if (isValid == true)
        {
            // A driver type other than UMP or AVPro leaves the slider in its current state.
            if (video.CurrentVideoDriveType == PlayDriveType.UMP)
            {
                if (string.IsNullOrEmpty(video.umpMediaPlayer.Path) || SecondLevelUI.GetInstance.IsOpen())
                {
                    isValid = false;
                    slider.interactable = false;
                    sliderTrigger.enabled = false;
                }
            }
            else if (video.CurrentVideoDriveType == PlayDriveType.AVPRO)
            {
                if (string.IsNullOrEmpty(video.mediaPlayer_AVPro.m_VideoPath) || SecondLevelUI.GetInstance.IsOpen())
                {
                    isValid = false;
                    slider.interactable = false;
                    sliderTrigger.enabled = false;
                }
            }
        }
        else
        {
            if (video.CurrentVideoDriveType == PlayDriveType.UMP)
            {
                if (!string.IsNullOrEmpty(video.umpMediaPlayer.Path) && !SecondLevelUI.GetInstance.IsOpen())
                {
                    isValid = true;
                    slider.interactable = true;
                    sliderTrigger.enabled = true;
                }
            }
            else if (video.CurrentVideoDriveType == PlayDriveType.AVPRO)
            {
                if (!string.IsNullOrEmpty(video.mediaPlayer_AVPro.m_VideoPath) && !SecondLevelUI.GetInstance.IsOpen())
                {
                    isValid = true;
                    slider.interactable = true;
                    sliderTrigger.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// 视频时间滑动条值改变
    /// </summary>
    public void OnVideoTimeSliderChanged()
    {
        video.SetVideoTimeValueChange(slider.value);
    }

    private void UIButtonUp(params object[] args)
    {
    }

    /// <summary>
    /// 拖拽进度条时触发
    /// </summary>
    /// <param name="x">进度条当前的位置</param>
    public void OnDrag(float x)
    {
        isDrag = true;
        selectTime.gameObject.SetActive(true);
        // The label sits 40 units above the slider at the given x. A child named Text is required,
        // or the lookup throws.
        selectTime.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, 40f, 0);
        selectTime.transform.Find("Text").GetComponent<Text>().text = video.OnChangingVideoTimeValue(slider.value);
    }

    /// <summary>
    /// 拖拽进度位置改变后触发
    /// </summary>
    public void OffDrag()
    {
        // Only a release that followed OnDrag seeks here. isDrag is cleared either way, so later
        // releases do nothing until another drag.
        if (isDrag)
        {
            selectTime.gameObject.SetActive(false);
            video.SetVideoTimeValueChange(slider.value);
        }
        isDrag = false;
    }
}
