/*
 * Tracks whether the pointer is over this object and exposes it as IsHover. The EventSystem sets
 * the flag through the enter and exit handlers, and PointerEnter and PointerExit let other code
 * set it directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PointerEnterListener: MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    //进场标记
    private bool isHover;
    public bool IsHover {
        get {
            return isHover;
        }
    }

    //由EventSystem调用,让启用了 Collider （物理碰撞器） 和 EventTrigger （事件触发器）的物体拥有此功能
    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("PointerEnter" + base.name);
        isHover = true;
    }
    
    public void PointerEnter()
    {
        //子物体
        Debug.Log("PointerEnterChild" + base.name);
        isHover = true;
    }

    //离场事件
    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("PointerExit" + base.name);
        isHover = false;
    }

    public void PointerExit()
    {
        Debug.Log("PointerExitChild" + base.name);
        //子物体
        isHover = false;
    }

    //UI关闭是执行
    private void OnDisable()
    {
        // Clears the flag so the object starts unhovered when it is enabled again.
        isHover = false;
    }
}
