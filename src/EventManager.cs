/*
 * A name-keyed publish and subscribe. Register appends a callback to the list for a name, and
 * UnRegister removes one occurrence. PushEvent calls each callback of that name in registration
 * order, passing the sender and an Event that carries both the name and the sender.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaRio
{
    public delegate void EventCallBack(object sender, Event args);

    public class Event
    {
        public string name;
        public object sender;
    }

    // 事件管理: handlers registered under an event name get every push of that name
    public class EventManager : Singleton<EventManager>
    {
        private Dictionary<string, List<EventCallBack>> handlers = new Dictionary<string, List<EventCallBack>>();

        public void Register(string eventName, EventCallBack callBack)
        {
            if (!handlers.ContainsKey(eventName))
            {
                handlers[eventName] = new List<EventCallBack>();
            }
            // Duplicates are kept, so a callback registered twice runs twice per push.
            handlers[eventName].Add(callBack);
        }

        public void UnRegister(string eventName, EventCallBack callBack)
        {
            if (handlers.ContainsKey(eventName))
            {
                handlers[eventName].Remove(callBack);
            }
        }

        public void PushEvent(string eventName, object sender)
        {
            if (!handlers.ContainsKey(eventName))
            {
                return;
            }
            Event args = new Event();
            args.name = eventName;
            args.sender = sender;
            // The loop walks a copy, so a callback may register or unregister during a push; those
            // changes take effect from the next push.
            List<EventCallBack> callBacks = new List<EventCallBack>(handlers[eventName]);
            for (int i = 0; i < callBacks.Count; i++)
            {
                callBacks[i](sender, args);
            }
        }
    }
}
