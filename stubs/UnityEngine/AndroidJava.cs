// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: the device's Java side, which is absent here.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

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
            object answer = JavaPlugins.Answer(m_ClassName, _methodName, _args);
            return answer != null ? (T)answer : Answer<T>(_methodName);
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

        /// <summary>
        /// The launch URL the app was opened with (the setting LOTTO_LAUNCH_URL), and the payloads
        /// of the push messages waiting on the device for a key (LOTTO_PUSH_&lt;KEY&gt;, e.g.
        /// LOTTO_PUSH_PROMO, separated by ";"), each handed out once. Null: the type's default.
        /// </summary>
        internal static object Answer(string _className, string _methodName, object[] _args)
        {
            if (_className == "com.altetia.utils.LaunchURLActivity" && _methodName == "getLaunchURL")
            {
                return Environment.GetEnvironmentVariable("LOTTO_LAUNCH_URL");
            }
            if (_className == "com.dravavan.common.DRAVAVANPushUtils" && _methodName == "GetLeanplumPushPayload")
            {
                string setting = Environment.GetEnvironmentVariable("LOTTO_PUSH_" + ((string)_args[0]).ToUpperInvariant()) ?? string.Empty;
                string key = _args[0] + "=" + setting;
                if (!sz_PushPayloads.ContainsKey(key))
                {
                    sz_PushPayloads[key] = new Queue<string>(setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                }
                return sz_PushPayloads[key].Count > 0 ? sz_PushPayloads[key].Dequeue() : string.Empty;
            }
            if (_className == LEANPLUM_MESSAGING)
            {
                return LeanplumMessaging(_methodName, _args);
            }
            return null;
        }

        private const string LEANPLUM_MESSAGING = "com.dravavan.leanplumcustommessaging.UnityLeanplumCustomMessaging";
        private static readonly string[] LEANPLUM_DEFAULTS = { "DFloat", "DInt", "DString", "DBool", "DFile", "DColor", "DAction" };
        private static readonly Dictionary<string, JObject> sz_LeanplumActions = new Dictionary<string, JObject>();

        /// <summary>
        /// The Leanplum custom messaging plugin: it keeps the actions the game defines, and answers
        /// a text or file argument of the message that is open from the setting
        /// LOTTO_LEANPLUM_MESSAGE ("ACTION NAME?Arg Name=value&amp;..."), else with the default of
        /// the argument's type.
        /// </summary>
        private static object LeanplumMessaging(string _methodName, object[] _args)
        {
            if (_methodName == "DefineLeanplumAction")
            {
                JObject action = JObject.Parse((string)_args[1]);
                sz_LeanplumActions[(string)action["Name"]] = action;
                return true;
            }
            if (_methodName != "GetContextString" && _methodName != "GetContextFile")
            {
                return null;
            }
            string message = Environment.GetEnvironmentVariable("LOTTO_LEANPLUM_MESSAGE") ?? string.Empty;
            int query = message.IndexOf('?');
            if (query >= 0 && message.Substring(0, query) == (string)_args[0])
            {
                foreach (string pair in message.Substring(query + 1).Split('&'))
                {
                    int equals = pair.IndexOf('=');
                    if (equals > 0 && Uri.UnescapeDataString(pair.Substring(0, equals)) == (string)_args[1])
                    {
                        return Uri.UnescapeDataString(pair.Substring(equals + 1));
                    }
                }
            }
            JObject defined;
            if (sz_LeanplumActions.TryGetValue((string)_args[0], out defined))
            {
                foreach (JToken arg in defined["Args"])
                {
                    if ((string)arg["Name"] == (string)_args[1])
                    {
                        return (string)arg[LEANPLUM_DEFAULTS[(int)arg["Type"]]];
                    }
                }
            }
            return null;
        }

        private static readonly Dictionary<string, Queue<string>> sz_PushPayloads = new Dictionary<string, Queue<string>>();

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
