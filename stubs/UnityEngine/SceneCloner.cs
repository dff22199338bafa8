// Stand-in for Unity's object cloning (Instantiate): copies a hierarchy through its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy as Unity's serializer does: same components; serialized fields
    /// (public or [SerializeField], not static, readonly or [NonSerialized]; every field of the
    /// engine's own classes) copied by value; references into the hierarchy mapped to the copies.
    /// </summary>
    internal static class SceneCloner
    {
        private const int MAX_DEPTH = 10;
        private static readonly Assembly sz_EngineAssembly = typeof(Object).Assembly;

        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object _a, Object _b)
            {
                return ReferenceEquals(_a, _b);
            }

            public int GetHashCode(Object _o)
            {
                return RuntimeHelpers.GetHashCode(_o);
            }
        }

        /// <summary>Clones the hierarchy of _source under _parent; the map leads from each original
        /// GameObject and component to its copy. The copy goes live unless its parent is off-scene.</summary>
        internal static Dictionary<Object, Object> Clone(GameObject _source, Transform _parent, bool _worldPositionStays, KeyValuePair<Vector3, Quaternion>? _placement)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
            GameObject root = CreateCopies(_source, map);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopySerialized(pair.Key, pair.Value, map, 0);
                }
            }
            root.name = _source.name + "(Clone)";
            Transform rootTransform = root.m_Transform;
            if (_parent != null)
            {
                rootTransform.SetParent(_parent, _worldPositionStays);
            }
            if (_placement.HasValue)
            {
                rootTransform.position = _placement.Value.Key;
                rootTransform.rotation = _placement.Value.Value;
            }
            if (_parent == null || _parent.m_GameObject.IsInScene)
            {
                StandInPlayer.MakeLive(root);
            }
            return map;
        }

        private static GameObject CreateCopies(GameObject _source, Dictionary<Object, Object> _map)
        {
            GameObject copy = GameObject.CreateTemplate(_source.name);
            copy.layer = _source.layer;
            copy.tag = _source.tag;
            copy.m_ActiveSelf = _source.m_ActiveSelf;
            _map[_source] = copy;

            Transform sourceTransform = _source.m_Transform;
            RectTransform sourceRect = sourceTransform as RectTransform;
            if (sourceRect != null)
            {
                ((RectTransform)copy.ReplaceTransform(typeof(RectTransform))).CopyLayout(sourceRect);
            }
            Transform copyTransform = copy.m_Transform;
            copyTransform.m_LocalPosition = sourceTransform.m_LocalPosition;
            copyTransform.m_LocalRotation = sourceTransform.m_LocalRotation;
            copyTransform.m_LocalScale = sourceTransform.m_LocalScale;
            _map[sourceTransform] = copyTransform;

            foreach (Component component in _source.m_Components)
            {
                if (component is Transform || component.m_Destroyed)
                {
                    continue;
                }
                Component copyComponent = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.AttachComponent(copyComponent);
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)copyComponent).m_Enabled = behaviour.m_Enabled;
                }
                _map[component] = copyComponent;
            }

            foreach (Transform child in sourceTransform.m_Children)
            {
                if (child.m_GameObject.m_Destroyed)
                {
                    continue;
                }
                Transform childCopy = CreateCopies(child.m_GameObject, _map).m_Transform;
                childCopy.m_Parent = copyTransform;
                copyTransform.m_Children.Add(childCopy);
            }
            return copy;
        }

        /// <summary>Copies the serialized fields of _source into _target (same type), with the
        /// serialization callbacks around it.</summary>
        private static void CopySerialized(object _source, object _target, Dictionary<Object, Object> _map, int _depth)
        {
            ISerializationCallbackReceiver sourceReceiver = _source as ISerializationCallbackReceiver;
            if (sourceReceiver != null)
            {
                Try(sourceReceiver.OnBeforeSerialize);
            }
            for (Type t = _source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    object value;
                    if (IsSerialized(field) && TryCopy(field.GetValue(_source), field.FieldType, _map, _depth, out value))
                    {
                        field.SetValue(_target, value);
                    }
                }
            }
            ISerializationCallbackReceiver targetReceiver = _target as ISerializationCallbackReceiver;
            if (targetReceiver != null)
            {
                Try(targetReceiver.OnAfterDeserialize);
            }
        }

        private static void Try(Action _callback)
        {
            try
            {
                _callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static bool IsSerialized(FieldInfo _field)
        {
            if (_field.IsStatic || _field.IsInitOnly || _field.IsLiteral || _field.IsNotSerialized)
            {
                return false;
            }
            return _field.DeclaringType.Assembly == sz_EngineAssembly || _field.IsPublic || _field.IsDefined(typeof(SerializeField), false);
        }

        /// <summary>Whether Unity's serializer keeps fields of this type.</summary>
        private static bool IsSerializableType(Type _type)
        {
            if (_type.IsPrimitive || _type.IsEnum || _type == typeof(string) || typeof(Object).IsAssignableFrom(_type))
            {
                return true;
            }
            Type element = _type.IsArray && _type.GetArrayRank() == 1 ? _type.GetElementType()
                : (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>) ? _type.GetGenericArguments()[0] : null);
            if (element != null)
            {
                return !element.IsArray && !(element.IsGenericType && element.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(element);
            }
            if (_type.IsArray || _type.IsAbstract || _type.IsInterface || _type.IsPointer || _type.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(_type))
            {
                return false;
            }
            if (_type.Assembly == sz_EngineAssembly)
            {
                return true;
            }
            return _type.IsSerializable && (_type.Namespace == null || !_type.Namespace.StartsWith("System"));
        }

        /// <summary>The copy of a serialized value, or false when the type is not serialized (the
        /// target keeps the value its constructor gave).</summary>
        private static bool TryCopy(object _value, Type _type, Dictionary<Object, Object> _map, int _depth, out object _copy)
        {
            _copy = null;
            if (!IsSerializableType(_type) || _depth >= MAX_DEPTH)
            {
                return false;
            }
            if (_type.IsPrimitive || _type.IsEnum || _type == typeof(string))
            {
                _copy = _value;
                return true;
            }
            if (typeof(Object).IsAssignableFrom(_type))
            {
                Object original = _value as Object;
                Object mapped;
                _copy = !ReferenceEquals(original, null) && _map.TryGetValue(original, out mapped) ? mapped : _value;
                return true;
            }
            // A null array, list or serializable class stays null in the copy here, whereas
            // Unity's serializer cannot hold null for these, so a Unity clone gets an empty array
            // or list or a default-constructed instance instead.
            if (_value == null)
            {
                return true;
            }
            if (_type.IsArray)
            {
                Type element = _type.GetElementType();
                Array source = (Array)_value;
                Array array = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    TryCopy(source.GetValue(i), element, _map, _depth + 1, out item);
                    array.SetValue(item, i);
                }
                _copy = array;
                return true;
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = _type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(_type);
                foreach (object entry in (IList)_value)
                {
                    object item;
                    TryCopy(entry, element, _map, _depth + 1, out item);
                    list.Add(item);
                }
                _copy = list;
                return true;
            }
            if (_type.IsValueType && _type.Assembly == sz_EngineAssembly)
            {
                _copy = _value;
                return true;
            }
            // The copy takes the value's runtime type, so a subclass instance stays a subclass and
            // keeps its extra fields; Unity's serializer (without SerializeReference) stores by
            // the field's declared type, so a Unity clone gets a base-type instance and loses
            // those fields.
            object instance = _type.IsValueType ? _value : CreateInstance(_value.GetType());
            CopySerialized(_value, instance, _map, _depth + 1);
            _copy = instance;
            return true;
        }

        private static object CreateInstance(Type _type)
        {
            try
            {
                return Activator.CreateInstance(_type, true);
            }
            catch (MissingMethodException)
            {
                return FormatterServices.GetUninitializedObject(_type);
            }
        }
    }
}
