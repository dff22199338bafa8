// Stand-in for Unity's prefab deserialisation: builds a template GameObject from a prefab file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// A prefab file is {"components": ["Full.Type.Name", ...], "lists": {"Field": 4},
    /// "values": {"Field.member": "text"}, "children": {"ChildName": {same form}}}. The template
    /// gets the components, then the children, then every null serialised field (public or
    /// [SerializeField], not static or [NonSerialized]) of its components is filled as Unity's
    /// deserialiser would: a GameObject or Component field with a child GameObject named after the
    /// field carrying that component (an existing child of that name is reused), filled the same
    /// way down to MAX_DEPTH levels; an array or List with as many children (Field_0, Field_1...) as
    /// "lists" gives for its field path (default 0); an art field (Sprite, Texture2D, Material...)
    /// with a blank placeholder; a string with ""; a [Serializable] class with a new, filled
    /// instance. Last, each "values" path is set: the first part names a member of one of the
    /// components (or a child), each next part a field or property, and the text is converted
    /// to the member type (string, number, bool, enum, Color "#RRGGBB[AA]", or a JSON object for
    /// other structs). A path given the value null keeps that field null; a GameObject or Component
    /// field given a text refers to the object at that path below the object the spec describes
    /// (e.g. "Visuals/LoadingLabel", laid out by "children"), as a reference within a prefab does.
    /// </summary>
    internal static class PrefabBuilder
    {
        /// <summary>
        /// Nested [Serializable] instances are made and filled only down to four levels here, and
        /// such a field met at that depth stays null, whereas Unity's serialiser goes on to a depth
        /// of ten.
        /// </summary>
        private const int MAX_DEPTH = 4;
        private const BindingFlags FIELD_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const BindingFlags MEMBER_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;

        private static readonly Dictionary<string, Type> sz_Types = new Dictionary<string, Type>();

        internal static GameObject Build(string _name, string _json)
        {
            GameObject root = GameObject.CreateTemplate(_name);
            Apply(root, JObject.Parse(_json), 0);
            return root;
        }

        private static void Apply(GameObject _gameObject, JObject _spec, int _depth)
        {
            foreach (JToken typeName in (_spec["components"] as JArray) ?? new JArray())
            {
                Type type = FindType((string)typeName);
                if (type == null)
                {
                    Debug.LogWarning("Prefab " + _gameObject.name + ": no component type named " + typeName);
                }
                else if (_gameObject.GetComponent(type) == null)
                {
                    _gameObject.AddComponent(type);
                }
            }

            var children = _spec["children"] as JObject;
            if (children != null)
            {
                foreach (JProperty child in children.Properties())
                {
                    Apply(GetOrCreateChild(_gameObject, child.Name, _gameObject.transform is RectTransform), (JObject)child.Value, _depth + 1);
                }
            }

            var filler = new Filler(_spec["lists"] as JObject, _spec["values"] as JObject);
            foreach (Component component in _gameObject.GetComponents<Component>())
            {
                filler.FillFields(component, _gameObject, string.Empty, _depth);
            }

            var values = _spec["values"] as JObject;
            if (values != null)
            {
                foreach (JProperty value in values.Properties().Where(_v => _v.Value.Type != JTokenType.Null))
                {
                    Assign(_gameObject, value.Name.Split('.'), 0, value.Value, value.Name, _gameObject);
                }
            }
        }

        private class Filler
        {
            private readonly JObject m_Lists;
            private readonly HashSet<string> m_KeptNull;
            private readonly HashSet<string> m_Given;

            public Filler(JObject _lists, JObject _values)
            {
                m_Lists = _lists;
                m_KeptNull = new HashSet<string>(_values == null
                    ? Enumerable.Empty<string>()
                    : _values.Properties().Where(_v => _v.Value.Type == JTokenType.Null).Select(_v => _v.Name));
                m_Given = new HashSet<string>(_values == null ? Enumerable.Empty<string>() : _values.Properties().Select(_v => _v.Name));
            }

            public void FillFields(object _target, GameObject _owner, string _path, int _depth)
            {
                foreach (FieldInfo field in SerialisedFields(_target.GetType()))
                {
                    string path = _path.Length == 0 ? field.Name : _path + "." + field.Name;
                    if (m_KeptNull.Contains(path) || (IsSceneObjectType(field.FieldType) && m_Given.Contains(path)))
                    {
                        continue;
                    }
                    object value = field.GetValue(_target);
                    Type type = field.FieldType;
                    Type elementType = ElementType(type);
                    if (elementType != null)
                    {
                        int count = m_Lists != null && m_Lists[path] != null ? (int)m_Lists[path] : 0;
                        if (value == null || (count > 0 && ((ICollection)value).Count == 0))
                        {
                            field.SetValue(_target, MakeCollection(type, elementType, count, _owner, field.Name, path, _depth));
                        }
                    }
                    else if (IsNull(value))
                    {
                        object made = MakeValue(type, _owner, field.Name, path, _depth);
                        if (made != null)
                        {
                            field.SetValue(_target, made);
                        }
                    }
                    else if (IsSerialisableClass(type) && _depth < MAX_DEPTH)
                    {
                        FillFields(value, _owner, path, _depth + 1);
                    }
                }
            }

            private object MakeValue(Type _type, GameObject _owner, string _name, string _path, int _depth)
            {
                if (IsSceneObjectType(_type))
                {
                    // A null GameObject or Component field is given a child object named after the
                    // field (an existing child of that name, or a new one) carrying that
                    // component, whereas Unity leaves a reference field that was never assigned
                    // null.
                    return _depth < MAX_DEPTH ? MakeSceneObject(_type, _owner, _name, _path, _depth) : null;
                }
                if (IsArtType(_type))
                {
                    // A null Sprite, Texture2D, Material or other asset field gets a blank
                    // placeholder named after the field, or stays null when its type has no
                    // parameterless constructor, whereas in Unity an unassigned asset reference
                    // stays null.
                    return AssetFiles.CreatePlaceholder(_type, _name);
                }
                if (_type == typeof(string))
                {
                    return string.Empty;
                }
                if (IsSerialisableClass(_type) && _depth < MAX_DEPTH)
                {
                    object instance = Activator.CreateInstance(_type, true);
                    FillFields(instance, _owner, _path, _depth + 1);
                    return instance;
                }
                return null;
            }

            private object MakeSceneObject(Type _type, GameObject _owner, string _name, string _path, int _depth)
            {
                GameObject child = GetOrCreateChild(_owner, _name, NeedsRectTransform(_owner, _type));
                if (_type == typeof(GameObject))
                {
                    return child;
                }
                Component component = child.GetComponent(_type);
                if (component == null)
                {
                    component = child.AddComponent(_type);
                    FillFields(component, child, _path, _depth + 1);
                }
                return component;
            }

            private object MakeCollection(Type _type, Type _elementType, int _count, GameObject _owner, string _name, string _path, int _depth)
            {
                Array elements = Array.CreateInstance(_elementType, _count);
                for (int i = 0; i < _count; i++)
                {
                    object element = MakeValue(_elementType, _owner, _name + "_" + i, _path + "_" + i, _depth);
                    if (element != null)
                    {
                        elements.SetValue(element, i);
                    }
                }
                if (_type.IsArray)
                {
                    return elements;
                }
                var list = (IList)Activator.CreateInstance(_type);
                foreach (object element in elements)
                {
                    list.Add(element);
                }
                return list;
            }
        }

        private static IEnumerable<FieldInfo> SerialisedFields(Type _type)
        {
            for (Type type = _type; type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(FIELD_FLAGS))
                {
                    if (!field.IsInitOnly && !field.IsLiteral && !field.IsNotSerialized
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static GameObject GetOrCreateChild(GameObject _owner, string _name, bool _withRectTransform)
        {
            Transform existing = _owner.transform.Find(_name);
            if (existing != null)
            {
                return existing.gameObject;
            }
            GameObject child = GameObject.CreateTemplate(_name);
            if (_withRectTransform && !(child.transform is RectTransform))
            {
                child.AddComponent<RectTransform>();
            }
            child.transform.SetParent(_owner.transform, false);
            return child;
        }

        private static bool NeedsRectTransform(GameObject _owner, Type _type)
        {
            return _owner.transform is RectTransform || _type == typeof(RectTransform) || typeof(UIBehaviour).IsAssignableFrom(_type);
        }

        private static bool IsNull(object _value)
        {
            var unityObject = _value as Object;
            return _value == null || (unityObject != null && unityObject == null);
        }

        private static Type ElementType(Type _type)
        {
            if (_type.IsArray && _type.GetArrayRank() == 1)
            {
                return _type.GetElementType();
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return _type.GetGenericArguments()[0];
            }
            return null;
        }

        private static bool IsSceneObjectType(Type _type)
        {
            return _type == typeof(GameObject)
                || (typeof(Component).IsAssignableFrom(_type) && !_type.IsAbstract
                    && _type != typeof(Component) && _type != typeof(Behaviour) && _type != typeof(MonoBehaviour));
        }

        private static bool IsArtType(Type _type)
        {
            return typeof(Object).IsAssignableFrom(_type) && _type != typeof(Object) && _type != typeof(GameObject)
                && !typeof(Component).IsAssignableFrom(_type);
        }

        private static bool IsSerialisableClass(Type _type)
        {
            return _type.IsClass && !_type.IsAbstract && _type.IsDefined(typeof(SerializableAttribute), false)
                && _type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(_type)
                && !typeof(Delegate).IsAssignableFrom(_type)
                && _type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        private static Type FindType(string _fullName)
        {
            Type type;
            if (!sz_Types.TryGetValue(_fullName, out type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(_assembly => _assembly.GetType(_fullName, false))
                    .FirstOrDefault(_t => _t != null);
                if (type != null)
                {
                    sz_Types[_fullName] = type;
                }
            }
            return type;
        }

        /// <summary>
        /// Sets the member at _parts[_index..] below _target and hands the target back, so a struct
        /// read on the way down (e.g. anchoredPosition in "Panel.anchoredPosition.x") is written back.
        /// </summary>
        private static object Assign(object _target, string[] _parts, int _index, JToken _value, string _path, GameObject _root)
        {
            var gameObject = _target as GameObject;
            if (gameObject != null)
            {
                object owner = gameObject.GetComponents<Component>().FirstOrDefault(_c => FindMember(_c.GetType(), _parts[_index]) != null);
                if (owner == null && FindMember(typeof(GameObject), _parts[_index]) != null)
                {
                    owner = gameObject;
                }
                if (owner == null)
                {
                    Transform child = gameObject.transform.Find(_parts[_index]);
                    if (child == null || _index == _parts.Length - 1)
                    {
                        throw new InvalidOperationException("Prefab value '" + _path + "': " + gameObject.name + " has no member or child " + _parts[_index]);
                    }
                    Assign(child.gameObject, _parts, _index + 1, _value, _path, _root);
                    return _target;
                }
                if (owner != _target)
                {
                    Assign(owner, _parts, _index, _value, _path, _root);
                    return _target;
                }
            }

            MemberInfo member = FindMember(_target.GetType(), _parts[_index]);
            if (member == null)
            {
                if (_target is Component)
                {
                    Assign(((Component)_target).gameObject, _parts, _index, _value, _path, _root);
                    return _target;
                }
                throw new InvalidOperationException("Prefab value '" + _path + "': " + _target.GetType().Name + " has no member " + _parts[_index]);
            }
            var field = member as FieldInfo;
            var property = member as PropertyInfo;
            Type memberType = field != null ? field.FieldType : property.PropertyType;
            object memberValue;
            if (_index == _parts.Length - 1)
            {
                memberValue = Convert(_value, memberType, _path, _root);
            }
            else
            {
                object inner = field != null ? field.GetValue(_target) : property.GetValue(_target, null);
                if (IsNull(inner))
                {
                    throw new InvalidOperationException("Prefab value '" + _path + "': " + _parts[_index] + " is null");
                }
                memberValue = Assign(inner, _parts, _index + 1, _value, _path, _root);
                if (!memberType.IsValueType)
                {
                    return _target;
                }
            }
            if (field != null)
            {
                field.SetValue(_target, memberValue);
            }
            else
            {
                property.SetValue(_target, memberValue, null);
            }
            return _target;
        }

        private static MemberInfo FindMember(Type _type, string _name)
        {
            PropertyInfo property = _type.GetProperties(MEMBER_FLAGS).FirstOrDefault(_p => _p.Name.Equals(_name, StringComparison.OrdinalIgnoreCase) && _p.CanRead && _p.CanWrite && _p.GetIndexParameters().Length == 0);
            if (property != null)
            {
                return property;
            }
            for (Type type = _type; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(_name, MEMBER_FLAGS | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        private static object Convert(JToken _value, Type _type, string _path, GameObject _root)
        {
            if (IsSceneObjectType(_type) || (typeof(Component).IsAssignableFrom(_type) && _value.Type == JTokenType.String))
            {
                Transform found = _root.transform.Find((string)_value);
                object referenced = found == null ? null : _type == typeof(GameObject) ? (object)found.gameObject : found.GetComponent(_type);
                if (referenced == null)
                {
                    throw new InvalidOperationException("Prefab value '" + _path + "': no " + _type.Name + " at " + _value + " below " + _root.name);
                }
                return referenced;
            }
            if (_type == typeof(string))
            {
                return (string)_value;
            }
            if (_type.IsEnum)
            {
                return Enum.Parse(_type, _value.ToString(), true);
            }
            if (_type == typeof(Color))
            {
                return ParseColor(_value.ToString(), _path);
            }
            if (_type.IsPrimitive || _type == typeof(decimal))
            {
                return System.Convert.ChangeType(((JValue)_value).Value, _type, CultureInfo.InvariantCulture);
            }
            return _value.ToObject(_type);
        }

        private static Color ParseColor(string _text, string _path)
        {
            string hex = _text.TrimStart('#');
            uint rgba;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
            {
                throw new FormatException("Prefab value '" + _path + "': '" + _text + "' is not a #RRGGBB or #RRGGBBAA color");
            }
            if (hex.Length == 6)
            {
                rgba = (rgba << 8) | 0xFF;
            }
            return new Color(((rgba >> 24) & 0xFF) / 255f, ((rgba >> 16) & 0xFF) / 255f, ((rgba >> 8) & 0xFF) / 255f, (rgba & 0xFF) / 255f);
        }
    }
}
