// Stand-in for Unity's GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A scene node: a Transform plus components, active or not.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        /// <summary>Set on prefab templates: they and their children stay out of the scene.</summary>
        internal bool m_IsTemplate;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _name) : this(_name, false)
        {
        }

        public GameObject(string _name, params Type[] _components) : this(_name, false)
        {
            foreach (Type type in _components)
            {
                AddComponent(type);
            }
        }

        private GameObject(string _name, bool _template)
        {
            name = _name;
            m_IsTemplate = _template;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!_template)
            {
                StandInPlayer.RegisterSceneObject(this);
            }
        }

        /// <summary>
        /// A prefab template: neither it nor objects parented under it are part of the scene
        /// (no messages on AddComponent, no updates, not found by Find); Instantiate makes live copies.
        /// </summary>
        internal static GameObject CreateTemplate(string _name)
        {
            return new GameObject(_name, true);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any value is stored here; Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, unlike Unity, which throws when the tag is not defined
            // in the project's tag list.
            set { m_Tag = value; }
        }

        public bool CompareTag(string _tag)
        {
            return m_Tag == _tag;
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>True when neither this object nor any of its parents is a template or destroyed.</summary>
        internal bool IsInScene
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (t.m_GameObject.m_IsTemplate || t.m_GameObject.m_Destroyed)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool _value)
        {
            if (m_ActiveSelf == _value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = _value;
            StandInPlayer.OnActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _componentType)
        {
            if (_componentType == null || !typeof(Component).IsAssignableFrom(_componentType) || _componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + _componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(_componentType))
            {
                return _componentType.IsInstanceOfType(m_Transform) ? m_Transform : ReplaceTransform(_componentType);
            }
            // Only RequireComponent is honoured here; Unity also refuses a second component of a
            // type marked DisallowMultipleComponent, which this stub does not check.
            foreach (RequireComponent require in _componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(_componentType, true);
            AttachComponent(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && IsInScene)
            {
                StandInPlayer.OnBehaviourAdded(behaviour);
            }
            return component;
        }

        internal void AttachComponent(Component _component)
        {
            _component.m_GameObject = this;
            m_Components.Add(_component);
        }

        /// <summary>Swaps the plain Transform for a RectTransform, keeping place, parent and children.</summary>
        internal Transform ReplaceTransform(Type _transformType)
        {
            Transform old = m_Transform;
            Transform fresh = (Transform)Activator.CreateInstance(_transformType, true);
            fresh.m_GameObject = this;
            fresh.m_LocalPosition = old.m_LocalPosition;
            fresh.m_LocalRotation = old.m_LocalRotation;
            fresh.m_LocalScale = old.m_LocalScale;
            fresh.m_Parent = old.m_Parent;
            fresh.m_Children.AddRange(old.m_Children);
            foreach (Transform child in fresh.m_Children)
            {
                child.m_Parent = fresh;
            }
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = fresh;
            }
            m_Components[m_Components.IndexOf(old)] = fresh;
            m_Transform = fresh;
            old.m_Destroyed = true;
            return fresh;
        }

        public Component GetComponent(Type _type)
        {
            foreach (Component component in m_Components)
            {
                if (_type.IsInstanceOfType(component) && !component.m_Destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type _type)
        {
            List<Component> result = new List<Component>();
            CollectComponents(_type, result);
            return result.ToArray();
        }

        public T[] GetComponents<T>()
        {
            return Cast<T>(GetComponents(typeof(T)));
        }

        public Component GetComponentInChildren(Type _type)
        {
            return GetComponentInChildren(_type, false);
        }

        public Component GetComponentInChildren(Type _type, bool _includeInactive)
        {
            Component[] found = GetComponentsInChildren(_type, _includeInactive);
            return found.Length > 0 ? found[0] : null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), _includeInactive);
        }

        public Component[] GetComponentsInChildren(Type _type)
        {
            return GetComponentsInChildren(_type, false);
        }

        /// <summary>Depth first from this object; inactive objects are skipped unless asked for.</summary>
        public Component[] GetComponentsInChildren(Type _type, bool _includeInactive)
        {
            List<Component> result = new List<Component>();
            CollectInChildren(_type, _includeInactive, result);
            return result.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Cast<T>(GetComponentsInChildren(typeof(T), false));
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            return Cast<T>(GetComponentsInChildren(typeof(T), _includeInactive));
        }

        public Component GetComponentInParent(Type _type)
        {
            Component[] found = GetComponentsInParent(_type, false);
            return found.Length > 0 ? found[0] : null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component[] GetComponentsInParent(Type _type, bool _includeInactive)
        {
            List<Component> result = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (_includeInactive || t.m_GameObject.activeInHierarchy)
                {
                    t.m_GameObject.CollectComponents(_type, result);
                }
            }
            return result.ToArray();
        }

        public T[] GetComponentsInParent<T>()
        {
            return Cast<T>(GetComponentsInParent(typeof(T), false));
        }

        public T[] GetComponentsInParent<T>(bool _includeInactive)
        {
            return Cast<T>(GetComponentsInParent(typeof(T), _includeInactive));
        }

        private void CollectComponents(Type _type, List<Component> _result)
        {
            foreach (Component component in m_Components)
            {
                if (_type.IsInstanceOfType(component) && !component.m_Destroyed)
                {
                    _result.Add(component);
                }
            }
        }

        private void CollectInChildren(Type _type, bool _includeInactive, List<Component> _result)
        {
            if (!_includeInactive && !activeInHierarchy)
            {
                return;
            }
            CollectComponents(_type, _result);
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectInChildren(_type, _includeInactive, _result);
            }
        }

        private static T[] Cast<T>(Component[] _components)
        {
            T[] result = new T[_components.Length];
            for (int i = 0; i < _components.Length; i++)
            {
                result[i] = (T)(object)_components[i];
            }
            return result;
        }

        /// <summary>An active scene object by name, or by path ("Parent/Child"; a leading '/' means a root).</summary>
        public static GameObject Find(string _name)
        {
            string[] parts = _name.TrimStart('/').Split('/');
            foreach (GameObject go in StandInPlayer.SceneObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.m_Transform;
                int i = parts.Length - 2;
                while (i >= 0 && t.m_Parent != null && t.m_Parent.m_GameObject.name == parts[i])
                {
                    t = t.m_Parent;
                    i--;
                }
                if (i < 0 && (!_name.StartsWith("/") || t.m_Parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string _methodName)
        {
            SendMessage(_methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string _methodName, object _value)
        {
            SendMessage(_methodName, _value, SendMessageOptions.RequireReceiver);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string _methodName, object _value, SendMessageOptions _options)
        {
            bool received = false;
            // Inactive objects still get the message here; Unity does not send messages to
            // inactive objects.
            foreach (Component component in m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.m_Destroyed)
                {
                    received |= Messages.Send(behaviour, _methodName, _value);
                }
            }
            if (!received && _options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + _methodName + " has no receiver!");
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
