/*
 * Keeps one multicast callback per event name. Attaching combines delegates under the name;
 * detaching removes one and drops the name once none remain. Dispatching calls every attached
 * callback with the same data and does nothing for an unknown name.
 */
using System.Collections.Generic;

namespace Engine
{
    /// <summary>
    /// 事件管理：按事件名挂接回调，派发时调用该事件名下的所有回调
    /// </summary>
    public class EventsMgr : Util.Singleton<EventsMgr>
    {
        public delegate void EventCallback(object data);

        private Dictionary<string, EventCallback> m_dictEvents = new Dictionary<string, EventCallback>();

        public void AttachEvent(string eventName, EventCallback callback)
        {
            if (m_dictEvents.ContainsKey(eventName))
            {
                // Delegates are combined, so attaching the same callback twice makes it run twice
                // per dispatch.
                m_dictEvents[eventName] += callback;
            }
            else
            {
                m_dictEvents.Add(eventName, callback);
            }
        }

        public void DetachEvent(string eventName, EventCallback callback)
        {
            if (!m_dictEvents.ContainsKey(eventName))
            {
                return;
            }
            // Delegate removal takes off the last matching occurrence; when none remain the result
            // is null.
            m_dictEvents[eventName] -= callback;
            if (m_dictEvents[eventName] == null)
            {
                // Removing the emptied name keeps the dictionary free of null entries.
                m_dictEvents.Remove(eventName);
            }
        }

        public void DispatchEvent(string eventName, object data)
        {
            EventCallback callback;
            // The null check covers any entry that holds no callbacks.
            if (m_dictEvents.TryGetValue(eventName, out callback) && callback != null)
            {
                callback(data);
            }
        }
    }
}
