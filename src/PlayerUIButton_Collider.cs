/*
 * Gives a UI image hover and click feedback through Unity's EventSystem pointer interfaces. On
 * enter it switches the sprite or color, scales the image by DataTools.HoverScale and shows a tip
 * image. When bMoveUp is set, it also slides the image up through repeated TimerManager calls. On
 * exit it reverses each of these. Each interface method forwards to a public Point method that
 * also raises the matching UnityEvent. A click toggles a clicked flag that picks between the
 * clicked and unclicked sprite pairs. Disabling the object runs the exit path.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerUIButton_Collider : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler, IPointerDownHandler,IPointerUpHandler
{
    public Sprite norSprite;
    public Sprite hovSprite;
    public Sprite norClickedSprite;
    public Sprite hovClickedSprite;

    public Image targeImage;

    /// <summary>
    /// 设置当前图片的原始缩放（用来做向上向下隐藏按钮的缩放）
    /// </summary>
    Vector3 orgScale = Vector3.one;

    /// <summary>
    /// 代表悬停状态下向上移动的距离
    /// </summary>
    float moveOffsetY = 10;

    /// <summary>
    /// 代表悬停状态下向上移动的速率
    /// </summary>
    int moveTickTime = 10;
    /// <summary>
    /// 判断当前是否是往上走
    /// </summary>
    [SerializeField]
    private bool bMoveUp = false;

    [SerializeField]
    public bool bOnHover = false;

    /// <summary>
    /// 如果这个是图片，则变化的是Image Color
    /// 否则，换的是Sprite Renderer
    /// </summary>
    [Header("修改颜色orUI")]
    public bool bChangeColor = false;

    /// <summary>
    /// 默认颜色
    /// </summary>
    public Color norColor;
    /// <summary>
    /// 高亮颜色
    /// </summary>
    public Color hoverColor;

    /// <summary>
    /// 是否点击之后换Sprite
    /// </summary>
    private bool bClickedChangeSprite = false;
    /// <summary>
    /// Flipped on each PointClick. It selects the clicked sprite pair only while
    /// bClickedChangeSprite is true.
    /// </summary>
    private bool clicked = false;


    [Header("是否开启放大缩小效果")]
    //鼠标悬停时 是否执行放大操作
    public bool isHoverScale = true;


    public UnityEngine.Events.UnityEvent mOnEnter;
    public UnityEngine.Events.UnityEvent mOnClick;
    public UnityEngine.Events.UnityEvent mOnOut;
    public UnityEngine.Events.UnityEvent mOnPressed;
    public UnityEngine.Events.UnityEvent mOnPressUp;
    public UnityEngine.Events.UnityEvent mOnDown;

    /// <summary>
    /// 存储原始的图片位置
    /// </summary>
    Vector3 orgLocalPos;


    public Image tipText;

    /// <summary>
    /// Handles of the up and return moves, kept so enter and exit can each remove the other's
    /// timer.
    /// </summary>
    int moveUpID;

    int moveOrgID;

    /// <summary>
    /// Progress shared by both moves, from 0 to moveTickTime. Because it survives enter and exit, a
    /// move reversed halfway continues from where it stopped.
    /// </summary>
    int moveStep;

    private void Awake()
    {

        if (targeImage == null)
        {
            targeImage = GetComponent<Image>();
            if (targeImage == null)
            {
                targeImage = GetComponentInChildren<Image>();
            }
        }

        // The rest position is recorded only when bMoveUp is on at Awake; both move methods offset
        // from it.
        if (bMoveUp)
        {
            orgLocalPos = targeImage.transform.localPosition;
        }

        //初始化原始缩放
        if (targeImage)
        {
            orgScale = targeImage.transform.localScale;
        }
    }

    void OnEnable()
    {
        if (tipText)
        {
            tipText.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        PointOut();
    }

    public void PointEnter()
    {
        bOnHover = true;
        if (bChangeColor == false)
        {
            //是点击之后换Sprite  在overlay模式下 只根据sprite来判断
            if (bClickedChangeSprite)
            {
                if (clicked)
                {
                    targeImage.sprite = hovClickedSprite;
                }

                else
                {
                    targeImage.sprite = hovSprite;
                }
            }
            else
            {
                targeImage.sprite = hovSprite;
            }
        }
        else//不是换sprite 变换颜色
        {
            targeImage.color = hoverColor;
        }
        if (isHoverScale)
        {
            targeImage.transform.localScale = orgScale * DataTools.HoverScale;
        }

        if (bMoveUp)
        {
            // The return timer is stopped first so the two moves do not fight over moveStep.
            TimerManager.Instance.RemoveTimerEvent(moveOrgID);
            // MoveTargetY is scheduled through TimerManager, and the handle is kept so PointOut
            // can remove it.
            moveUpID = TimerManager.Instance.AddTimeEvent(MoveTargetY, 0, moveTickTime);
        }

        if (mOnEnter != null)
        {
            mOnEnter.Invoke();
        }
        if (tipText)
        {
            tipText.gameObject.SetActive(true);
        }
    }

    public void PointOut()
    {
        bOnHover = false;
        if (bChangeColor == false)
        {

            if (bClickedChangeSprite)
            {
                if (clicked)
                {
                    targeImage.sprite = norClickedSprite;
                }

                else
                {
                    targeImage.sprite = norSprite;
                }
            }
            else
            {
                targeImage.sprite = norSprite;
            }

        }
        else
        {
            targeImage.color = norColor;
        }

        // The scale is reset even when isHoverScale is off, which forces it back to the value
        // captured in Awake.
        targeImage.transform.localScale = orgScale;

        if (bMoveUp)
        {
            TimerManager.Instance.RemoveTimerEvent(moveUpID);
            moveOrgID = TimerManager.Instance.AddTimeEvent(MoveTargetOrg, 0, moveTickTime);
        }

        if (mOnOut != null)
        {
            mOnOut.Invoke();
        }

        if (tipText)
        {
            tipText.gameObject.SetActive(false);
        }
    }

    public void PointClick()
    {
        if (mOnClick != null)
        {
            mOnClick.Invoke();
        }

        // Toggled after mOnClick runs, so its listeners still see the state from before this
        // click.
        clicked = !clicked;

        // Hover visuals are applied because the pointer is still over the image; with
        // bClickedChangeSprite off, the sprite is hovSprite either way.
        if (bChangeColor == false)
        {

            if (bClickedChangeSprite)
            {
                if (clicked)
                {
                    targeImage.sprite = hovClickedSprite;
                }

                else
                {
                    targeImage.sprite = hovSprite;
                }
            }
            else
            {
                targeImage.sprite = hovSprite;
            }

        }
        else
        {
            targeImage.color = hoverColor;
        }
    }

    public void PointDown()
    {
        if (mOnDown != null)
        {
            mOnDown.Invoke();
        }
    }

    public void PointPressed()
    {
        if (mOnPressed != null)
        {
            mOnPressed.Invoke();
        }
    }

    public void PointPressUp()
    {
        if (mOnPressUp != null)
        {
            mOnPressUp.Invoke();
        }
    }

    void MoveTargetY()
    {
        moveStep++;
        // Example with moveOffsetY 10 and moveTickTime 10: each call raises y by 1, reaching
        // orgLocalPos.y + 10 after ten calls and holding there.
        moveStep = moveStep > moveTickTime ? moveTickTime : moveStep;
        targeImage.transform.localPosition = new Vector3(orgLocalPos.x, orgLocalPos.y + moveStep * moveOffsetY / moveTickTime, orgLocalPos.z);
    }
    void MoveTargetOrg()
    {
        moveStep--;
        // Clamped at 0, so the image settles exactly at its original position.
        moveStep = moveStep < 0 ? 0 : moveStep;
        targeImage.transform.localPosition = new Vector3(orgLocalPos.x, orgLocalPos.y + moveStep * moveOffsetY / moveTickTime, orgLocalPos.z);
    }

    #region PointerHandler


    public void OnPointerEnter(PointerEventData eventData)
    {
        PointEnter();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PointClick();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        PointOut();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PointDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PointPressUp();
    }
    #endregion
}
