// Stand-in for Unity's UnityEvent, UnityEvent<T0> and the UnityAction delegates.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 _arg0);

    /// <summary>
    /// A list of listeners invoked in the order they were added; a listener added twice runs twice.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal static void InvokeAll<TAction>(List<TAction> _listeners, System.Action<TAction> _call)
        {
            foreach (TAction listener in _listeners.ToArray())
            {
                _call(listener);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction _call)
        {
            m_Listeners.Add(_call);
        }

        public void RemoveListener(UnityAction _call)
        {
            m_Listeners.Remove(_call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        /// <summary>
        /// Calls only the listeners added with AddListener; Unity's Invoke also calls the event's
        /// persistent listeners set in the inspector, which this stub does not have.
        /// </summary>
        public void Invoke()
        {
            InvokeAll(m_Listeners, _listener => _listener());
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call)
        {
            m_Listeners.Add(_call);
        }

        public void RemoveListener(UnityAction<T0> _call)
        {
            m_Listeners.Remove(_call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke(T0 _arg0)
        {
            InvokeAll(m_Listeners, _listener => _listener(_arg0));
        }
    }
}
