// Stand-in for Unity's device and application statics: Application, Screen, SystemInfo, PlayerPrefs, Random, LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only four of Unity's platforms are defined in this stub, each with the same number Unity
    /// gives it.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum Space
    {
        World,
        Self
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    /// <summary>The running program; settings come from the environment (LOTTO_PLATFORM, LOTTO_DATA,
    /// LOTTO_BUNDLE_ID, LOTTO_VERSION).</summary>
    public class Application
    {
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform value;
                string setting = Environment.GetEnvironmentVariable("LOTTO_PLATFORM");
                // This stub reports the platform named by LOTTO_PLATFORM (case ignored), else
                // Android, while Unity reports the platform it actually runs on.
                return !string.IsNullOrEmpty(setting) && Enum.TryParse(setting, true, out value) ? value : RuntimePlatform.Android;
            }
        }

        public static bool isEditor
        {
            // Fixed to false in this stub, even when run from an editor, while Unity reports true
            // inside the Editor.
            get { return false; }
        }

        public static bool isPlaying
        {
            // Fixed to true in this stub, while Unity reports false in the Editor outside Play
            // mode.
            get { return true; }
        }

        /// <summary>The folder named by LOTTO_DATA (default ./PersistentData), created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("LOTTO_DATA") ?? "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string bundleIdentifier
        {
            get { return Environment.GetEnvironmentVariable("LOTTO_BUNDLE_ID") ?? "com.dravavan.lotto"; }
        }

        public static string version
        {
            get { return Environment.GetEnvironmentVariable("LOTTO_VERSION") ?? "1.0"; }
        }

        public static NetworkReachability internetReachability
        {
            // Fixed to a local-network connection in this stub, whatever the real network state,
            // while Unity reports the device's actual reachability.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>There is no browser: the address is logged.</summary>
        public static void OpenURL(string _url)
        {
            Debug.Log("Application.OpenURL: " + _url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            StandInPlayer.QuitRequested = true;
        }
    }

    /// <summary>The screen, sized by LOTTO_SCREEN ("WxH", default 1080x1920) and LOTTO_DPI (default 320).</summary>
    public class Screen
    {
        public static int width
        {
            get { return Size()[0]; }
        }

        public static int height
        {
            get { return Size()[1]; }
        }

        public static float dpi
        {
            get
            {
                float value;
                string setting = Environment.GetEnvironmentVariable("LOTTO_DPI");
                return float.TryParse(setting, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 320f;
            }
        }

        private static int[] Size()
        {
            string setting = Environment.GetEnvironmentVariable("LOTTO_SCREEN") ?? string.Empty;
            string[] parts = setting.ToLowerInvariant().Split('x');
            int w;
            int h;
            if (parts.Length == 2 && int.TryParse(parts[0], out w) && int.TryParse(parts[1], out h) && w > 0 && h > 0)
            {
                return new[] { w, h };
            }
            return new[] { 1080, 1920 };
        }
    }

    /// <summary>The device; LOTTO_DEVICE_ID and LOTTO_DEVICE_MODEL may set its identity.</summary>
    public class SystemInfo
    {
        public static string deviceModel
        {
            get { return Environment.GetEnvironmentVariable("LOTTO_DEVICE_MODEL") ?? "StandIn Device"; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        /// <summary>LOTTO_DEVICE_ID, else a hash of the machine and user names (stable per machine).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("LOTTO_DEVICE_ID");
                if (!string.IsNullOrEmpty(setting))
                {
                    return setting;
                }
                using (MD5 md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
                }
            }
        }
    }

    /// <summary>Key-value settings kept in PlayerPrefs.txt in persistentDataPath, written on each change.</summary>
    public class PlayerPrefs
    {
        private const string FILE_NAME = "PlayerPrefs.txt";
        private static readonly object sz_Lock = new object();
        private static Dictionary<string, object> sz_Values;
        private static string sz_LoadedFrom;

        public static void SetInt(string _key, int _value) { Set(_key, _value); }
        public static void SetFloat(string _key, float _value) { Set(_key, _value); }
        public static void SetString(string _key, string _value) { Set(_key, _value ?? string.Empty); }

        public static int GetInt(string _key) { return GetInt(_key, 0); }
        public static int GetInt(string _key, int _defaultValue) { return Get(_key, _defaultValue); }
        public static float GetFloat(string _key) { return GetFloat(_key, 0f); }
        public static float GetFloat(string _key, float _defaultValue) { return Get(_key, _defaultValue); }
        public static string GetString(string _key) { return GetString(_key, string.Empty); }
        public static string GetString(string _key, string _defaultValue) { return Get(_key, _defaultValue); }

        public static bool HasKey(string _key)
        {
            lock (sz_Lock)
            {
                return Values().ContainsKey(_key);
            }
        }

        public static void DeleteKey(string _key)
        {
            lock (sz_Lock)
            {
                if (Values().Remove(_key))
                {
                    Save();
                }
            }
        }

        public static void DeleteAll()
        {
            lock (sz_Lock)
            {
                Values().Clear();
                Save();
            }
        }

        public static void Save()
        {
            lock (sz_Lock)
            {
                StringBuilder text = new StringBuilder();
                foreach (KeyValuePair<string, object> pair in Values())
                {
                    string kind = pair.Value is int ? "i" : (pair.Value is float ? "f" : "s");
                    string value = pair.Value is string ? Encode((string)pair.Value) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                    text.Append(kind).Append(' ').Append(Encode(pair.Key)).Append(' ').Append(value).Append('\n');
                }
                File.WriteAllText(sz_LoadedFrom, text.ToString());
            }
        }

        private static T Get<T>(string _key, T _defaultValue)
        {
            lock (sz_Lock)
            {
                object value;
                return Values().TryGetValue(_key, out value) && value is T ? (T)value : _defaultValue;
            }
        }

        private static void Set(string _key, object _value)
        {
            lock (sz_Lock)
            {
                Values()[_key] = _value;
                // This stub rewrites the whole file on every set, while Unity keeps changes in
                // memory and writes them on Save or when the application quits.
                Save();
            }
        }

        private static Dictionary<string, object> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, FILE_NAME);
            if (sz_Values != null && file == sz_LoadedFrom)
            {
                return sz_Values;
            }
            sz_Values = new Dictionary<string, object>();
            sz_LoadedFrom = file;
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split(' ');
                    if (parts.Length != 3)
                    {
                        continue;
                    }
                    string key = Decode(parts[1]);
                    switch (parts[0])
                    {
                        case "i":
                            sz_Values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                            break;
                        case "f":
                            sz_Values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                            break;
                        default:
                            sz_Values[key] = Decode(parts[2]);
                            break;
                    }
                }
            }
            return sz_Values;
        }

        private static string Encode(string _text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(_text));
        }

        private static string Decode(string _text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(_text));
        }
    }

    /// <summary>Unity's global random numbers.</summary>
    public class Random
    {
        private static System.Random sz_Random = new System.Random();

        public static void InitState(int _seed)
        {
            sz_Random = new System.Random(_seed);
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value
        {
            get { return (float)sz_Random.NextDouble(); }
        }

        /// <summary>A float between _min and _max, both included.</summary>
        public static float Range(float _min, float _max)
        {
            return _min + (float)sz_Random.NextDouble() * (_max - _min);
        }

        /// <summary>An int from _min included to _max excluded (_min when the range is empty).</summary>
        public static int Range(int _min, int _max)
        {
            return _min < _max ? sz_Random.Next(_min, _max) : _min;
        }
    }

    /// <summary>A bit set of layers; layer names are those of the project's layer list.</summary>
    [Serializable]
    public struct LayerMask
    {
        /// <summary>
        /// The layer names are a fixed table in this stub, indexed by layer number with null for
        /// unnamed slots, while Unity reads them from the project's Tags and Layers settings.
        /// </summary>
        private static readonly string[] sz_LayerNames =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "TK2DDisplay", "TK2DInput", "LottoTicketNumbers", "LottoBalls", "3DDisplay", "ParticleCollider",
            "ScratchCollider", "UGUIDisplay", "ProgressBarParticles", "UGUICollider", "BallParticles",
            "MainMenuParticles", "CardParticles", "MainMenuSparkles", "TokenParticles", "FireWorkParticles"
        };

        [SerializeField]
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask _mask)
        {
            return _mask.m_Mask;
        }

        public static implicit operator LayerMask(int _intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = _intVal;
            return mask;
        }

        /// <summary>The layer index of the name, or -1.</summary>
        public static int NameToLayer(string _layerName)
        {
            return Array.IndexOf(sz_LayerNames, _layerName);
        }

        public static string LayerToName(int _layer)
        {
            return _layer >= 0 && _layer < sz_LayerNames.Length ? sz_LayerNames[_layer] ?? string.Empty : string.Empty;
        }

        public static int GetMask(params string[] _layerNames)
        {
            int mask = 0;
            foreach (string layerName in _layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
