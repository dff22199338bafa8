// Stand-in for Unity's Object: identity, destroyed-object null semantics, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Base of everything the engine holds; a destroyed object compares equal to null.</summary>
    public class Object
    {
        private static int sz_NextInstanceID;

        private int m_InstanceID = Interlocked.Increment(ref sz_NextInstanceID);
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        /// <summary>
        /// Unlike Unity, where reading or setting the name of a destroyed object throws, this stub
        /// goes on returning and storing the name after destruction, and ToString uses it too.
        /// </summary>
        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object _other)
        {
            Object other = _other as Object;
            if (other == null && _other != null)
            {
                return false;
            }
            return CompareBaseObjects(this, other);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsAlive(Object _o)
        {
            return !ReferenceEquals(_o, null) && !_o.m_Destroyed;
        }

        private static bool CompareBaseObjects(Object _a, Object _b)
        {
            bool aAlive = IsAlive(_a);
            bool bAlive = IsAlive(_b);
            if (!aAlive || !bAlive)
            {
                return !aAlive && !bAlive;
            }
            return ReferenceEquals(_a, _b);
        }

        public static implicit operator bool(Object _o)
        {
            return IsAlive(_o);
        }

        public static bool operator ==(Object _a, Object _b)
        {
            return CompareBaseObjects(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !CompareBaseObjects(_a, _b);
        }

        /// <summary>Copy of a plain asset object (not a GameObject or Component) under a new ID.</summary>
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = Interlocked.Increment(ref sz_NextInstanceID);
            copy.m_Destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object _original)
        {
            return Instantiate(_original, null, false);
        }

        public static Object Instantiate(Object _original, Transform _parent)
        {
            return Instantiate(_original, _parent, false);
        }

        public static Object Instantiate(Object _original, Transform _parent, bool _instantiateInWorldSpace)
        {
            CheckOriginal(_original);
            GameObject sourceGO = SourceGameObject(_original);
            if (sourceGO == null)
            {
                Object copy = _original.CloneAsset();
                copy.name = _original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = SceneCloner.Clone(sourceGO, _parent, _instantiateInWorldSpace, null);
            return map[_original];
        }

        public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
        {
            return Instantiate(_original, _position, _rotation, null);
        }

        public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation, Transform _parent)
        {
            CheckOriginal(_original);
            GameObject sourceGO = SourceGameObject(_original);
            if (sourceGO == null)
            {
                return Instantiate(_original);
            }
            Dictionary<Object, Object> map = SceneCloner.Clone(sourceGO, _parent, true, new KeyValuePair<Vector3, Quaternion>(_position, _rotation));
            return map[_original];
        }

        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Instantiate((Object)_original);
        }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            return (T)Instantiate((Object)_original, _parent, false);
        }

        public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)_original, _parent, _worldPositionStays);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            return (T)Instantiate((Object)_original, _position, _rotation, null);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object
        {
            return (T)Instantiate((Object)_original, _position, _rotation, _parent);
        }

        private static void CheckOriginal(Object _original)
        {
            if (!IsAlive(_original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
        }

        private static GameObject SourceGameObject(Object _original)
        {
            GameObject go = _original as GameObject;
            if (go != null)
            {
                return go;
            }
            Component component = _original as Component;
            return component != null ? component.gameObject : null;
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object _obj)
        {
            Destroy(_obj, 0f);
        }

        public static void Destroy(Object _obj, float _t)
        {
            if (!IsAlive(_obj))
            {
                return;
            }
            StandInPlayer.ScheduleDestroy(_obj, _t);
        }

        public static void DestroyImmediate(Object _obj)
        {
            if (IsAlive(_obj))
            {
                StandInPlayer.DestroyNow(_obj);
            }
        }

        /// <summary>
        /// _allowDestroyingAssets is ignored, so this does just what the one-argument overload
        /// does; in Unity, leaving it false for an asset makes the call fail with an error instead
        /// of destroying the asset.
        /// </summary>
        public static void DestroyImmediate(Object _obj, bool _allowDestroyingAssets)
        {
            DestroyImmediate(_obj);
        }

        /// <summary>There is a single scene that is never unloaded, so the mark changes nothing.</summary>
        public static void DontDestroyOnLoad(Object _target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type _type)
        {
            Object[] found = FindObjectsOfType(_type);
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] result = new T[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }

        /// <summary>Objects of active scene GameObjects that are (or carry a component) of the type.</summary>
        public static Object[] FindObjectsOfType(Type _type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in StandInPlayer.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (_type.IsInstanceOfType(go))
                {
                    result.Add(go);
                }
                foreach (Component component in go.m_Components)
                {
                    if (_type.IsInstanceOfType(component))
                    {
                        result.Add(component);
                    }
                }
            }
            return result.ToArray();
        }
    }
}
