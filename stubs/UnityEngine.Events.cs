// Stand-in for Unity's events (UnityEngine.Events): listeners, wired ones included, are kept in
// order; Instantiate copies them onto the copied objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// This also drops listeners wired in the inspector, since all share one list; Unity's
        /// RemoveAllListeners removes only listeners added by code.
        /// </summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        internal UnityEventBase Copy(Func<object, object> retarget)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate listener in listeners)
            {
                object target = retarget(listener.Target);
                copy.listeners.Add(target == listener.Target ? listener : Delegate.CreateDelegate(listener.GetType(), target, listener.Method));
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate listener in listeners.ToArray())
            {
                ((UnityAction)listener)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate listener in listeners.ToArray())
            {
                ((UnityAction<T0>)listener)(arg0);
            }
        }
    }
}
