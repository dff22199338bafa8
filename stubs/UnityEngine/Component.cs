// Stand-in for Unity's Component and Behaviour.
using System;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.m_Transform : null; }
        }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string _tag)
        {
            return m_GameObject.CompareTag(_tag);
        }

        public Component GetComponent(Type _type) { return m_GameObject.GetComponent(_type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component[] GetComponents(Type _type) { return m_GameObject.GetComponents(_type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type _type) { return m_GameObject.GetComponentInChildren(_type); }
        public Component GetComponentInChildren(Type _type, bool _includeInactive) { return m_GameObject.GetComponentInChildren(_type, _includeInactive); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool _includeInactive) { return m_GameObject.GetComponentInChildren<T>(_includeInactive); }
        public Component[] GetComponentsInChildren(Type _type) { return m_GameObject.GetComponentsInChildren(_type); }
        public Component[] GetComponentsInChildren(Type _type, bool _includeInactive) { return m_GameObject.GetComponentsInChildren(_type, _includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool _includeInactive) { return m_GameObject.GetComponentsInChildren<T>(_includeInactive); }
        public Component GetComponentInParent(Type _type) { return m_GameObject.GetComponentInParent(_type); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return m_GameObject.GetComponentsInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool _includeInactive) { return m_GameObject.GetComponentsInParent<T>(_includeInactive); }

        public void SendMessage(string _methodName) { m_GameObject.SendMessage(_methodName); }
        public void SendMessage(string _methodName, object _value) { m_GameObject.SendMessage(_methodName, _value); }
        public void SendMessage(string _methodName, object _value, SendMessageOptions _options) { m_GameObject.SendMessage(_methodName, _value, _options); }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null)
                {
                    StandInPlayer.OnEnabledChanged(behaviour);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
