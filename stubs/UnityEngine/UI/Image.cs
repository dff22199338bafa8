// Stand-in for Unity's UI Image and RawImage: sprite/texture and sizes kept, nothing drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                m_Sprite = value;
                SetAllDirty();
            }
        }

        public Type type { get; set; }

        /// <summary>
        /// The filled part of a Filled image, kept between 0 and 1.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set
            {
                m_FillAmount = Mathf.Clamp01(value);
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// Sizes the rect to the sprite's pixels (one pixel per canvas unit).
        /// </summary>
        public void SetNativeSize()
        {
            if (m_Sprite == null)
            {
                return;
            }
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
            SetAllDirty();
        }
    }

    public class RawImage : MaskableGraphic
    {
        private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                m_Texture = value;
                SetAllDirty();
            }
        }

        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>
        /// Sizes the rect to the part of the texture that uvRect shows.
        /// </summary>
        public void SetNativeSize()
        {
            if (m_Texture == null)
            {
                return;
            }
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(m_Texture.width * uvRect.width, m_Texture.height * uvRect.height);
            SetAllDirty();
        }
    }
}
