/*
 * Static helpers that attach or detach UGUI callbacks on a given object, either through an
 * EventTrigger entry or through the onClick, onEndEdit and onValueChanged events of a Button,
 * InputField or Slider. Each helper looks up the component first and, where it is missing, quietly
 * does nothing or adds an EventTrigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace GalvaFen.UI
{
    /// <summary>
    /// 界面控件处理类
    /// </summary>
    public static class NHWidgetHandler
    {
        #region 扩展方法, 为GameObject组件添加方法, 按功能分类

        /// <summary>
        /// 添加 UGUI 事件类通用方法
        /// </summary>
        /// <param name="widget">要添加事件的GameObject</param>
        /// <param name="triggerType">事件触发类型</param>
        /// <param name="action">触发时回调的方法</param>
        internal static void AddInterfaceEvent(this GameObject widget, EventTriggerType triggerType, UnityAction<BaseEventData> action)
        {
            // An existing EventTrigger is reused, so calling this twice for the same trigger type
            // appends two entries and the action runs twice per event.
            EventTrigger m_Trigger = widget.GetComponent<EventTrigger>();
            if (!m_Trigger) m_Trigger = widget.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = triggerType;
            entry.callback = new EventTrigger.TriggerEvent();
            entry.callback.AddListener(action.Invoke);
            m_Trigger.triggers.Add(entry);
        }
        #endregion

        #region UGUI组件相关事件注册方法

        /// <summary>
        /// 按钮事件添加方法
        /// </summary>
        internal static void AddButtonListener(this GameObject widget, UnityAction action)
        {
            Button but = widget.GetComponent<Button>();
            // Without a Button component the call is a no-op, so a wrong target fails silently.
            if (but) but.onClick.AddListener(action.Invoke);
        }

        internal static void AddButtonListener(this Transform widget, UnityAction action)
        {
            Button but = widget.GetComponent<Button>();
            if(but) but.onClick.AddListener(action.Invoke);
        }

        internal static void RemoveButtonListener(this GameObject widget, UnityAction action)
        {
            Button but = widget.GetComponent<Button>();
            // The listener was registered as action.Invoke, so removal only matches when the same
            // action instance is passed that was added.
            if (but) but.onClick.RemoveListener(action.Invoke);
        }

        internal static void RemoveButtonListener(this Transform widget, UnityAction action)
        {
            Button but = widget.GetComponent<Button>();
            if (but) but.onClick.RemoveListener(action.Invoke);
        }

        internal static void ClearButtonListener(this GameObject widget)
        {
            Button but = widget.GetComponent<Button>();
            // RemoveAllListeners clears only listeners added from code, not persistent ones set in
            // the Inspector.
            if (but) but.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Unlike the button helpers, this and the slider helper are not extension methods and take
        /// the object as a plain argument.
        /// </summary>
        internal static void AddInputFiledEndEditListener(GameObject widget, UnityAction<string> action)
        {
            InputField m_InputField = widget.GetComponent<InputField>();
            if (m_InputField) m_InputField.onEndEdit.AddListener(action.Invoke);
        }

        internal static void AddSliderValueChangeListener(GameObject widget, UnityAction<float> action)
        {
            Slider m_Slider = widget.GetComponent<Slider>();
            if (m_Slider) m_Slider.onValueChanged.AddListener(action.Invoke);
        }

        #endregion
    }
}
