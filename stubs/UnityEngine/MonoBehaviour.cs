// Stand-in for Unity's MonoBehaviour: script messages by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of script components; the frame loop calls their declared messages.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            if (_routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            return StandInPlayer.StartCoroutine(this, _routine, null);
        }

        public Coroutine StartCoroutine(string _methodName)
        {
            return StartCoroutine(_methodName, null);
        }

        public Coroutine StartCoroutine(string _methodName, object _value)
        {
            MethodInfo method = Messages.Find(GetType(), _methodName, _value != null ? 1 : 0);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + _methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 1 ? new[] { _value } : null);
            return StandInPlayer.StartCoroutine(this, routine, _methodName);
        }

        public void StopCoroutine(IEnumerator _routine)
        {
            StandInPlayer.StopCoroutines(this, c => c.m_Routine == _routine);
        }

        public void StopCoroutine(Coroutine _routine)
        {
            StandInPlayer.StopCoroutines(this, c => c == _routine);
        }

        public void StopCoroutine(string _methodName)
        {
            StandInPlayer.StopCoroutines(this, c => c.m_MethodName == _methodName);
        }

        public void StopAllCoroutines()
        {
            StandInPlayer.StopCoroutines(this, c => true);
        }

        /// <summary>Calls the named parameterless method after _time seconds of game time.</summary>
        public void Invoke(string _methodName, float _time)
        {
            StandInPlayer.ScheduleInvoke(this, _methodName, _time, -1f);
        }

        public void InvokeRepeating(string _methodName, float _time, float _repeatRate)
        {
            StandInPlayer.ScheduleInvoke(this, _methodName, _time, _repeatRate);
        }

        public void CancelInvoke()
        {
            StandInPlayer.CancelInvokes(this, null);
        }

        public void CancelInvoke(string _methodName)
        {
            StandInPlayer.CancelInvokes(this, _methodName);
        }

        public bool IsInvoking()
        {
            return StandInPlayer.IsInvoking(this, null);
        }

        public bool IsInvoking(string _methodName)
        {
            return StandInPlayer.IsInvoking(this, _methodName);
        }

        public static void print(object _message)
        {
            Debug.Log(_message);
        }
    }

    /// <summary>Finds and calls script message methods (any access level, declared on the script's own classes).</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> sz_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived method of that name taking _argCount parameters (a one-parameter
        /// search falls back to a parameterless method).</summary>
        internal static MethodInfo Find(Type _type, string _name, int _argCount)
        {
            (Type, string, int) key = (_type, _name, _argCount);
            MethodInfo found;
            lock (sz_Cache)
            {
                if (sz_Cache.TryGetValue(key, out found))
                {
                    return found;
                }
            }
            found = Search(_type, _name, _argCount);
            if (found == null && _argCount == 1)
            {
                found = Search(_type, _name, 0);
            }
            lock (sz_Cache)
            {
                sz_Cache[key] = found;
            }
            return found;
        }

        private static MethodInfo Search(Type _type, string _name, int _argCount)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = _type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(flags))
                {
                    if (method.Name == _name && !method.IsGenericMethodDefinition && method.GetParameters().Length == _argCount)
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        /// <summary>Calls a lifecycle message if the script declares it; an exception is logged and
        /// the caller goes on. A message returning IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour _target, string _name)
        {
            MethodInfo method = Find(_target.GetType(), _name, 0);
            if (method != null)
            {
                Invoke(_target, method, null);
            }
        }

        internal static bool Has(MonoBehaviour _target, string _name)
        {
            return Find(_target.GetType(), _name, 0) != null;
        }

        internal static bool Send(MonoBehaviour _target, string _name, object _value)
        {
            MethodInfo method = Find(_target.GetType(), _name, 1);
            if (method == null)
            {
                return false;
            }
            Invoke(_target, method, method.GetParameters().Length == 1 ? new[] { _value } : null);
            return true;
        }

        internal static void Invoke(MonoBehaviour _target, MethodInfo _method, object[] _args)
        {
            object result;
            try
            {
                result = _method.Invoke(_target, _args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, _target);
                return;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e, _target);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && _target.gameObject.activeInHierarchy)
            {
                StandInPlayer.StartCoroutine(_target, routine, _method.Name);
            }
        }
    }
}
