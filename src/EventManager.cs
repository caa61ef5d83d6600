/*
 * Keeps one multicast callback per event name in the singleton's dictionary. AddEvent folds each
 * new listener into that name's delegate, and PushEvent calls them all in the order they were
 * added.
 */
using System.Collections.Generic;

namespace HKEvent
{
    /// <summary>
    /// 事件回调
    /// </summary>
    public delegate void EventCallBack(object sender, object param);

    /// <summary>
    /// 事件管理：按事件名把事件派发给监听者
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        private Dictionary<string, EventCallBack> m_eventDic = new Dictionary<string, EventCallBack>();

        /// <summary>
        /// 添加事件监听
        /// </summary>
        public void AddEvent(string eventName, EventCallBack callBack)
        {
            EventCallBack cur;
            m_eventDic.TryGetValue(eventName, out cur);
            // A missing name leaves cur null, and null + callBack is just callBack. Adding the
            // same callback twice makes it run twice.
            m_eventDic[eventName] = cur + callBack;
        }

        /// <summary>
        /// 派发事件
        /// </summary>
        public void PushEvent(string eventName, object sender, object param)
        {
            EventCallBack callBack;
            // An event name with no listeners does nothing.
            if (m_eventDic.TryGetValue(eventName, out callBack) && callBack != null)
            {
                callBack(sender, param);
            }
        }
    }
}
