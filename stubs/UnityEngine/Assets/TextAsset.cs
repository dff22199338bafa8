// Stand-in for Unity's TextAsset.
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The contents of a text or binary file loaded through Resources or an asset bundle.
    /// </summary>
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(string _name, byte[] _bytes)
        {
            name = _name;
            m_Bytes = _bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
    }
}
