// Stand-in for Unity's Material and Shader: properties kept by name, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sz_Shaders = new Dictionary<string, Shader>();

        private Shader()
        {
            name = "Standard";
        }

        /// <summary>
        /// Every shader name is known here; the same name gives the same shader.
        /// </summary>
        public static Shader Find(string _name)
        {
            Shader shader;
            // Unlike Unity, which gives null for a shader it cannot find, this stub makes a shader
            // for any name.
            if (!sz_Shaders.TryGetValue(_name, out shader) || shader == null)
            {
                shader = new Shader { name = _name };
                sz_Shaders[_name] = shader;
            }
            return shader;
        }
    }

    /// <summary>
    /// Holds a shader and the float, color and texture properties set on it; color is "_Color"
    /// and mainTexture "_MainTex", as in Unity. The shader has one pass.
    /// </summary>
    public class Material : Object
    {
        private const string COLOR = "_Color";
        private const string MAIN_TEXTURE = "_MainTex";

        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        private Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader _shader)
        {
            shader = _shader;
            name = _shader != null ? _shader.name : string.Empty;
        }

        public Material(Material _source)
        {
            shader = _source.shader;
            name = _source.name;
            CopyPropertiesFrom(_source);
        }

        public Shader shader { get; set; }

        public int passCount
        {
            get { return 1; }
        }

        public Color color
        {
            get { return GetColor(COLOR); }
            set { SetColor(COLOR, value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture(MAIN_TEXTURE); }
            set { SetTexture(MAIN_TEXTURE, value); }
        }

        public void SetFloat(string _name, float _value)
        {
            m_Floats[_name] = _value;
        }

        public float GetFloat(string _name)
        {
            float value;
            return m_Floats.TryGetValue(_name, out value) ? value : 0f;
        }

        public void SetColor(string _name, Color _value)
        {
            m_Colors[_name] = _value;
        }

        private Color GetColor(string _name)
        {
            Color value;
            return m_Colors.TryGetValue(_name, out value) ? value : Color.white;
        }

        public void SetTexture(string _name, Texture _value)
        {
            m_Textures[_name] = _value;
        }

        private Texture GetTexture(string _name)
        {
            Texture value;
            return m_Textures.TryGetValue(_name, out value) ? value : null;
        }

        /// <summary>
        /// Only checks the pass index; Unity's SetPass also activates the pass for the GL drawing
        /// that follows, while nothing is bound here.
        /// </summary>
        public bool SetPass(int _pass)
        {
            return _pass >= 0 && _pass < passCount;
        }

        private void CopyPropertiesFrom(Material _source)
        {
            m_Floats = new Dictionary<string, float>(_source.m_Floats);
            m_Colors = new Dictionary<string, Color>(_source.m_Colors);
            m_Textures = new Dictionary<string, Texture>(_source.m_Textures);
        }

        internal override Object CloneAsset()
        {
            return new Material(this);
        }
    }
}
