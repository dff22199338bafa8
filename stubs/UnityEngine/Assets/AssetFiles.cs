// Stand-in for Unity's asset import: makes the assets that Resources and asset bundles hand out from plain files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// "Name.prefab.json" is a prefab (a template GameObject, see PrefabBuilder), a .png/.jpg file
    /// a Texture2D or Sprite, any other file a TextAsset, or a blank asset of the type asked for.
    /// An asset's name is its file name without folders and extensions; a request matches a file
    /// case-insensitively, with or without folders and extensions.
    /// </summary>
    internal static class AssetFiles
    {
        internal const string PREFAB_EXTENSION = ".prefab.json";

        internal static bool IsPrefab(string _path)
        {
            return _path.EndsWith(PREFAB_EXTENSION, StringComparison.OrdinalIgnoreCase);
        }

        internal static string AssetName(string _path)
        {
            string fileName = Normalize(_path, false);
            fileName = fileName.Substring(fileName.LastIndexOf('/') + 1);
            int dot = fileName.IndexOf('.');
            return dot < 0 ? fileName : fileName.Substring(0, dot);
        }

        internal static bool Matches(string _path, string _request)
        {
            string path = Normalize(_path, true);
            string request = Normalize(_request, true);
            if (path == request || path.EndsWith("/" + request, StringComparison.Ordinal))
            {
                return true;
            }
            path = WithoutExtensions(path);
            request = WithoutExtensions(request);
            return request.Length > 0 && (path == request || path.EndsWith("/" + request, StringComparison.Ordinal));
        }

        /// <summary>
        /// The candidate file that can give an asset of the type: a prefab for GameObject or
        /// Component types, otherwise a plain file (an image first for texture types).
        /// </summary>
        internal static string Pick(IEnumerable<string> _paths, Type _type)
        {
            List<string> paths = _paths.ToList();
            string prefab = paths.FirstOrDefault(IsPrefab);
            if (IsPrefabType(_type))
            {
                return prefab;
            }
            List<string> plain = paths.Where(_p => !IsPrefab(_p)).ToList();
            if (_type == typeof(Object))
            {
                return prefab ?? plain.FirstOrDefault();
            }
            if (typeof(Texture).IsAssignableFrom(_type) || _type == typeof(Sprite))
            {
                return plain.FirstOrDefault(IsImage) ?? plain.FirstOrDefault();
            }
            return plain.FirstOrDefault();
        }

        /// <summary>
        /// Loads an asset through a cache owned by the caller (Resources or one bundle): a prefab
        /// template is built once per file and shared by every type asked of it.
        /// </summary>
        internal static Object Load(Dictionary<string, Object> _cache, string _path, Func<byte[]> _read, Type _type)
        {
            bool isPrefab = IsPrefab(_path);
            string key = isPrefab ? _path : _path + "|" + _type.FullName;
            Object asset;
            if (!_cache.TryGetValue(key, out asset) || asset == null)
            {
                asset = isPrefab ? PrefabBuilder.Build(AssetName(_path), Encoding.UTF8.GetString(_read())) : Create(_path, _read(), _type);
                _cache[key] = asset;
            }
            if (isPrefab && asset != null && typeof(Component).IsAssignableFrom(_type))
            {
                return ((GameObject)asset).GetComponent(_type);
            }
            return asset;
        }

        /// <summary>
        /// A blank asset of an art type (Sprite, Texture2D, Material, AudioClip, fonts...), or null
        /// when the type cannot be made without arguments.
        /// </summary>
        internal static Object CreatePlaceholder(Type _type, string _name)
        {
            if (_type.IsAbstract || _type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            var placeholder = (Object)Activator.CreateInstance(_type, true);
            placeholder.name = _name;
            return placeholder;
        }

        private static Object Create(string _path, byte[] _bytes, Type _type)
        {
            string name = AssetName(_path);
            if (_type == typeof(TextAsset) || (_type == typeof(Object) && !IsImage(_path)))
            {
                return new TextAsset(name, _bytes);
            }
            if (_type.IsAssignableFrom(typeof(Texture2D)) || _type == typeof(Sprite))
            {
                var texture = new Texture2D(2, 2) { name = name };
                texture.LoadImage(_bytes);
                if (_type != typeof(Sprite))
                {
                    return texture;
                }
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (IsPrefabType(_type))
            {
                return null;
            }
            return CreatePlaceholder(_type, name);
        }

        private static bool IsPrefabType(Type _type)
        {
            return _type == typeof(GameObject) || typeof(Component).IsAssignableFrom(_type);
        }

        private static bool IsImage(string _path)
        {
            string path = _path.ToLowerInvariant();
            return path.EndsWith(".png") || path.EndsWith(".jpg") || path.EndsWith(".jpeg");
        }

        private static string Normalize(string _path, bool _lowerCase)
        {
            string path = _path.Replace('\\', '/').Trim('/');
            return _lowerCase ? path.ToLowerInvariant() : path;
        }

        private static string WithoutExtensions(string _path)
        {
            int dot = _path.IndexOf('.', _path.LastIndexOf('/') + 1);
            return dot < 0 ? _path : _path.Substring(0, dot);
        }
    }
}
