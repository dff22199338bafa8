/*
 * Keeps a CPU-side alpha mask for a scratch-off area. The constructor gives the material its cover
 * texture, builds a mask texture of the same pixel size filled with opaque black, binds it as
 * _RenderTex and caches the brush texture's pixels. Each Scratch call maps a position in the
 * area's own units to mask pixels, subtracts the brush's alpha from the mask under it, then
 * reuploads the whole mask. The mask texture is created here, so Dispose must be called to destroy
 * it.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using UnityEngine;

    public class ScratchAreaControl
    {
        private Vector2 m_BrushVector = new Vector2();

        private Texture2D m_BaseScratchTexture;

        private Color32[] m_BaseScratchTextureColors;

        private Color32[] m_BrushTextureColors;

        private float m_ScratchAreaWidth;

        private float m_ScratchAreaHeight;

        private Vector2 m_BrushSize;

        private float m_BrushHalfWidth;

        private float m_BrushHalfHeight;

        private bool m_HasStartedScratching;

        private uint m_ScratchTimeoutID;

        private Material m_ScratchAreaMaterial;

        private Texture2D m_BrushTexture;

        private Vector2 m_BrushVectorOffset;

        private Vector2 m_ScratchTextureSize;

        public ScratchAreaControl(Material scratchAreaMaterial, Texture2D brushTexture, Texture2D scratchAreaTexture, Rect scratchArea)
        {
            m_ScratchAreaMaterial = scratchAreaMaterial;

            m_ScratchAreaMaterial.mainTexture = scratchAreaTexture;
            m_ScratchAreaMaterial.SetFloat("_Alpha", 1);

            m_BrushTexture = brushTexture;

            // The mask copies the cover texture's pixel size, so both share one pixel grid.
            m_ScratchTextureSize = new Vector2( scratchAreaTexture.width, scratchAreaTexture.height );
            m_ScratchAreaWidth = scratchArea.width;
            m_ScratchAreaHeight = scratchArea.height;

            // Scratch positions are relative to the area's centre; adding half the size makes
            // (-width/2, -height/2) map to mask pixel (0, 0).
            m_BrushVectorOffset = new Vector2( scratchArea.width / 2, scratchArea.height / 2 );

            m_BrushSize = new Vector2( brushTexture.width, brushTexture.height );
            // Half sizes are in brush texture pixels and are applied directly to mask pixels, so
            // the brush covers the same pixel count whatever the mask resolution.
            m_BrushHalfWidth = m_BrushSize.x * 0.5f;
            m_BrushHalfHeight = m_BrushSize.y * 0.5f;

            //create the base scratch texture
            var currentIndex = 0;
            var pixelCount = scratchAreaTexture.width * scratchAreaTexture.height;
            m_BaseScratchTextureColors = new Color32[pixelCount];

            for ( int j = 0; j < scratchAreaTexture.height; j++ )
            {
                for ( int i = 0; i < scratchAreaTexture.width; i++ )
                {
                    // Alpha 255 everywhere means nothing is scratched yet; only DrawBrush changes
                    // the mask afterwards, and it only lowers alpha.
                    m_BaseScratchTextureColors[currentIndex] = new Color32( 0, 0, 0, 255 );
                    currentIndex++;
                }
            }

            // The last argument turns mipmaps off, so Apply uploads a single level.
            m_BaseScratchTexture = new Texture2D( scratchAreaTexture.width, scratchAreaTexture.height, TextureFormat.ARGB32, false );
            m_BaseScratchTexture.SetPixels32( m_BaseScratchTextureColors );
            m_BaseScratchTexture.Apply();

            m_ScratchAreaMaterial.SetTexture("_RenderTex", m_BaseScratchTexture);

            //initialize the brush pixels
            m_BrushTextureColors = m_BrushTexture.GetPixels32();
        }

        /// <summary>
        /// Destroys the mask texture this control made; the textures it was given belong to their
        /// package.
        /// </summary>
        public void Dispose()
        {
            // Nulling the field makes a second Dispose do nothing.
            if ( m_BaseScratchTexture != null )
            {
                Object.Destroy( m_BaseScratchTexture );
                m_BaseScratchTexture = null;
            }
        }

        public void Scratch(Vector2 position)
        {
            // Example: for a 200x100 area and a 256x128 mask, position (0, 0) gives (100/200*256,
            // 50/100*128) = (128, 64), the mask's centre pixel.
            m_BrushVector.Set(
                ( position.x + m_BrushVectorOffset.x ) / m_ScratchAreaWidth * m_ScratchTextureSize.x,
                ( position.y + m_BrushVectorOffset.y ) / m_ScratchAreaHeight * m_ScratchTextureSize.y
            );

            DrawBrush();
        }

        private void DrawBrush()
        {
            //create a rect covering the brush position
            var minU = ( m_BrushVector.x - m_BrushHalfWidth ) / m_ScratchTextureSize.x;
            var minV = ( m_BrushVector.y - m_BrushHalfHeight ) / m_ScratchTextureSize.y;
            var maxU = ( m_BrushVector.x + m_BrushHalfWidth ) / m_ScratchTextureSize.x;
            var maxV = ( m_BrushVector.y + m_BrushHalfHeight ) / m_ScratchTextureSize.y;

            // get the cover bounds and an offset into the brush texture
            var u = 0;
            var v = 0;
            var endU = m_BrushTexture.width;
            var endV = m_BrushTexture.height;
            var w = m_BaseScratchTexture.width;
            var h = m_BaseScratchTexture.height;
            var offest = 0;

            // Converting U/V back to pixels gives the brush's pixel bounds: a 32x32 brush at (128,
            // 64) yields xmin 112, xmax 144, ymin 48 and ymax 80.
            var xmin = Mathf.FloorToInt( minU * w );
            var ymax = Mathf.FloorToInt( maxV * h );
            var xmax = Mathf.FloorToInt( maxU * w );
            var ymin = Mathf.FloorToInt( minV * h );

            // Left-edge clipping: xmin = -5 gives offest = -5, so brush column u starts at 5 and
            // xmin becomes 0, skipping the brush columns that fall off the mask.
            if ( xmin < 0 )
            {
                offest = xmin;
                u -= offest;
                xmin -= offest;
            }

            // An overshoot on the right clamps xmax to w - 1 (and ymax to h - 1 below); the loops
            // stop before xmax and ymax.
            if ( xmax >= w ) 
            { 
                offest = xmax - w + 1;
                endU -= offest;
                xmax -= offest;
            }
                
            if ( ymax >= h )
            {
                offest = ymax - h + 1;
                endV -= offest;
                ymax -= offest;
            }

            // Bottom-edge clipping works like the left edge but moves the starting brush row v.
            if ( ymin < 0 )
            {
                offest = ymin;
                v -= offest;
                ymin -= offest;
            }

            //Read in alpha values from the base scratch texture and decrement by brush values
            //  Using 32 bit colours for faster pixel iteration
            var uM = u;
            for ( int y = ymin; y < ymax; y++ )
            {
                u = uM;
                for ( int x = xmin; x < xmax; x++ )
                {
                    // Both indexes are row-major: a mask row holds w pixels, a brush row holds the
                    // brush width.
                    var baseScratchTextureColorsIndex = y * w + x;
                    var brushTextureColorsIndex = v * m_BrushTexture.width + u;
                    // The bounds check keeps both indexes inside their arrays; u advances only
                    // when a pixel is written.
                    if ( baseScratchTextureColorsIndex < m_BaseScratchTextureColors.Length && brushTextureColorsIndex < m_BrushTextureColors.Length )
                    {
                        var baseColor = m_BaseScratchTextureColors[baseScratchTextureColorsIndex];
                        var brushColor = m_BrushTextureColors[brushTextureColorsIndex];

                        // Subtraction saturates at zero: base 255 minus brush 200 leaves 55, and a
                        // second pass leaves 0 instead of wrapping in the byte.
                        var diff = baseColor.a - brushColor.a;
                        if ( diff < 0 )
                        {
                            diff = 0;
                        }

                        baseColor.a = (byte)diff;

                        m_BaseScratchTextureColors[baseScratchTextureColorsIndex] = baseColor;

                        u++;
                    }
                }

                // v advances once per mask row, keeping the brush row aligned with y.
                v++;
            }

            // The whole mask is reuploaded on every scratch, so the cost grows with mask size
            // rather than brush size.
            m_BaseScratchTexture.SetPixels32( m_BaseScratchTextureColors );
            m_BaseScratchTexture.Apply();
            m_ScratchAreaMaterial.SetTexture("_RenderTex", m_BaseScratchTexture);
        }
    }
}
