// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: the device's Java side, which is absent here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A Java object. Calls are logged and answer the type's default; an answer typed as a Java
    /// object is another stand-in object named after the call.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string _className, params object[] _args)
        {
            m_ClassName = _className;
        }

        public void Call(string _methodName, params object[] _args)
        {
            LogCall(_methodName, _args);
        }

        public T Call<T>(string _methodName, params object[] _args)
        {
            LogCall(_methodName, _args);
            return Answer<T>(_methodName);
        }

        public void CallStatic(string _methodName, params object[] _args)
        {
            LogCall(_methodName, _args);
            JavaPlugins.CallStatic(m_ClassName, _methodName, _args);
        }

        public T CallStatic<T>(string _methodName, params object[] _args)
        {
            LogCall(_methodName, _args);
            return Answer<T>(_methodName);
        }

        public T Get<T>(string _fieldName)
        {
            return Answer<T>(_fieldName);
        }

        public T GetStatic<T>(string _fieldName)
        {
            return Answer<T>(_fieldName);
        }

        public void Dispose()
        {
        }

        private T Answer<T>(string _memberName)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                string name = m_ClassName + "." + _memberName;
                return (T)(object)(typeof(T) == typeof(AndroidJavaClass) ? new AndroidJavaClass(name) : new AndroidJavaObject(name));
            }
            return default(T);
        }

        private void LogCall(string _methodName, object[] _args)
        {
            Debug.Log("Java " + m_ClassName + "." + _methodName + "(" + string.Join(", ", Array.ConvertAll(_args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
        }
    }

    /// <summary>A Java class, for its static members.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string _className) : base(_className)
        {
        }
    }

    /// <summary>
    /// The Java plugins the game ships with, answering as Java plugins answer Unity: by
    /// UnitySendMessage to the object and method they were given.
    /// </summary>
    internal static class JavaPlugins
    {
        internal static void CallStatic(string _className, string _methodName, object[] _args)
        {
            // getDeviceID(activity, objectName, methodName) answers the device's ID.
            if (_className == "com.altetia.utils.DeviceIDUtil" && _methodName == "getDeviceID")
            {
                UnitySendMessage((string)_args[1], (string)_args[2], SystemInfo.deviceUniqueIdentifier);
            }
        }

        private static void UnitySendMessage(string _objectName, string _methodName, string _message)
        {
            GameObject receiver = GameObject.Find(_objectName);
            if (receiver != null)
            {
                receiver.SendMessage(_methodName, _message, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
