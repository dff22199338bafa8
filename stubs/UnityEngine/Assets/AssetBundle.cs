// Stand-in for Unity's AssetBundle: a zip file of prefab files ("Name.prefab.json") and other asset files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An asset name matches an entry case-insensitively, with or without its folders and
    /// extensions; see AssetFiles for what each entry becomes. A file can be open in one bundle at a
    /// time, as in Unity. Unload(true) also destroys the assets loaded from the bundle.
    /// </summary>
    public sealed class AssetBundle : Object
    {
        private static readonly HashSet<string> sz_OpenFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<string, byte[]> m_Entries;
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
        private string m_FilePath;
        private bool m_IsUnloaded;

        private AssetBundle(string _name, Dictionary<string, byte[]> _entries)
        {
            name = _name;
            m_Entries = _entries;
        }

        public static AssetBundle LoadFromFile(string _path)
        {
            string fullPath = Path.GetFullPath(_path);
            if (sz_OpenFiles.Contains(fullPath))
            {
                Debug.LogError("The AssetBundle '" + _path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            if (!File.Exists(fullPath))
            {
                Debug.LogError("Unable to open archive file: " + _path);
                return null;
            }
            AssetBundle bundle = Open(Path.GetFileName(fullPath), File.ReadAllBytes(fullPath));
            if (bundle != null)
            {
                bundle.m_FilePath = fullPath;
                sz_OpenFiles.Add(fullPath);
            }
            return bundle;
        }

        /// <summary>
        /// Loads the whole file before returning, unlike Unity, which loads it in the background
        /// and completes the request later.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string _path)
        {
            return new AssetBundleCreateRequest(LoadFromFile(_path));
        }

        /// <summary>
        /// A bundle from memory gets no name and is not added to the open files, so the same data
        /// loads twice here, where Unity refuses the second copy.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] _binary)
        {
            return Open(string.Empty, _binary);
        }

        public bool Contains(string _name)
        {
            return !m_IsUnloaded && m_Entries.Keys.Any(_entry => AssetFiles.Matches(_entry, _name));
        }

        public Object LoadAsset(string _name, Type _type)
        {
            if (m_IsUnloaded)
            {
                Debug.LogError("AssetBundle " + name + " was unloaded; cannot load " + _name);
                return null;
            }
            string entry = AssetFiles.Pick(m_Entries.Keys.Where(_entry => AssetFiles.Matches(_entry, _name)), _type);
            return entry == null ? null : AssetFiles.Load(m_Loaded, entry, () => m_Entries[entry], _type);
        }

        public T LoadAsset<T>(string _name) where T : Object
        {
            return LoadAsset(_name, typeof(T)) as T;
        }

        /// <summary>
        /// The asset is loaded before the request is returned, where Unity loads it in the
        /// background.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync<T>(string _name) where T : Object
        {
            return new AssetBundleRequest(LoadAsset<T>(_name));
        }

        public void Unload(bool _unloadAllLoadedObjects)
        {
            if (_unloadAllLoadedObjects)
            {
                foreach (Object asset in m_Loaded.Values.Where(_asset => _asset != null))
                {
                    DestroyImmediate(asset);
                }
            }
            m_Loaded.Clear();
            m_IsUnloaded = true;
            if (m_FilePath != null)
            {
                sz_OpenFiles.Remove(m_FilePath);
            }
        }

        private static AssetBundle Open(string _name, byte[] _data)
        {
            try
            {
                var entries = new Dictionary<string, byte[]>();
                using (var archive = new ZipArchive(new MemoryStream(_data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries.Where(_e => !_e.FullName.EndsWith("/")))
                    {
                        using (Stream stream = entry.Open())
                        using (var copy = new MemoryStream())
                        {
                            stream.CopyTo(copy);
                            entries[entry.FullName] = copy.ToArray();
                        }
                    }
                }
                return new AssetBundle(_name, entries);
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + _name + "': not a bundle file.");
                return null;
            }
        }
    }
}
