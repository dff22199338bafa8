// Stand-in for Unity's Sprite.
namespace UnityEngine
{
    /// <summary>
    /// A region of a texture; nothing is drawn.
    /// </summary>
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        private Sprite() : this(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f))
        {
        }

        private Sprite(Texture2D _texture, Rect _rect, Vector2 _pivot)
        {
            m_Texture = _texture;
            m_Rect = _rect;
            m_Pivot = _pivot;
        }

        public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot)
        {
            return new Sprite(_texture, _rect, _pivot);
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        public Vector2 pivot
        {
            // Gives the pivot as passed to Create, as fractions of the rect; Unity gives it in
            // pixels.
            get { return m_Pivot; }
        }
    }
}
