// Stand-in for Unity's Resources: assets read from the Resources folder copied beside the built assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Load("Views/Login") reads &lt;base&gt;/Resources/Views/Login.&lt;ext&gt;, where base is the
    /// folder of the engine assembly or the application's base folder; folder and file names match
    /// case-insensitively. See AssetFiles for what each file becomes. The same path gives the same
    /// asset until UnloadUnusedAssets; a missing file gives null.
    /// </summary>
    public static class Resources
    {
        private const string FOLDER = "Resources";

        private static readonly Dictionary<string, Object> sz_Loaded = new Dictionary<string, Object>();

        public static T Load<T>(string _path) where T : Object
        {
            return Load(_path, typeof(T)) as T;
        }

        public static Object Load(string _path, Type _systemTypeInstance)
        {
            string file = AssetFiles.Pick(FindFiles(_path), _systemTypeInstance);
            return file == null ? null : AssetFiles.Load(sz_Loaded, file, () => File.ReadAllBytes(file), _systemTypeInstance);
        }

        public static ResourceRequest LoadAsync<T>(string _path) where T : Object
        {
            return new ResourceRequest(Load<T>(_path));
        }

        /// <summary>
        /// Forgets the loaded assets, so the next Load reads its file again.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            sz_Loaded.Clear();
            return new AsyncOperation { m_IsDone = true };
        }

        private static IEnumerable<string> FindFiles(string _path)
        {
            string[] parts = _path.Replace('\\', '/').Trim('/').Split('/');
            var bases = new[] { Path.GetDirectoryName(typeof(Resources).Assembly.Location), AppDomain.CurrentDomain.BaseDirectory };
            foreach (string baseFolder in bases.Where(_b => !string.IsNullOrEmpty(_b)).Distinct())
            {
                string folder = Path.Combine(baseFolder, FOLDER);
                for (int i = 0; i < parts.Length - 1 && folder != null; i++)
                {
                    folder = Directory.Exists(folder)
                        ? Directory.GetDirectories(folder).FirstOrDefault(_d => string.Equals(Path.GetFileName(_d), parts[i], StringComparison.OrdinalIgnoreCase))
                        : null;
                }
                if (folder == null || !Directory.Exists(folder))
                {
                    continue;
                }
                string name = parts[parts.Length - 1];
                List<string> files = Directory.GetFiles(folder).Where(_f => AssetFiles.Matches(Path.GetFileName(_f), name)).OrderBy(_f => _f, StringComparer.Ordinal).ToList();
                if (files.Count > 0)
                {
                    return files;
                }
            }
            return Enumerable.Empty<string>();
        }
    }
}
