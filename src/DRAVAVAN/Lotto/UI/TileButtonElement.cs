/*
 * Sizes a two-state tile button to fit a texture. Awake caches the renderers, transforms and mesh
 * filters of the inherited UpState and DownState objects and the BoxCollider2D. It also colours
 * the down mesh's vertices light grey as a pressed tint. SetTexture scales both states and the
 * collider to 0.005 units per pixel, lifts them so the tile grows upward from its pivot, and gives
 * both renderers one material that carries the texture.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// This is a tile button with two states whose face and hit area are sized from a texture.
    /// </summary>
    public class TileButtonElement : BaseLottoBlastButton
    {
        // <header name="Static Attributes"/>
        private static Color DOWN_COLOR = new Color( .86f, .86f, .86f, 1f );


        // <header name="Private Attributes"/>
        private Texture2D     m_DisplayTexture;
        private Renderer      m_UpRenderer;
        private Renderer      m_DownRenderer;
        private BoxCollider2D m_Collider;
        private Transform     m_UpTransform;
        private Transform     m_DownTransform;
        private MeshFilter    m_UpMeshFilter;
        private MeshFilter    m_DownMeshFilter;
        private Material      m_Material;

        public override void Awake()
        {
            base.Awake();

            m_UpRenderer   = UpState.GetComponent<Renderer>();
            m_DownRenderer = DownState.GetComponent<Renderer>();
            m_Collider     = GetComponent<BoxCollider2D>();
            m_UpTransform   = UpState.transform;
            m_DownTransform = DownState.transform;
            m_UpMeshFilter = UpState.GetComponent<MeshFilter>();
            m_DownMeshFilter = DownState.GetComponent<MeshFilter>();
            // Mesh.colors needs one entry per vertex, so this assumes the down state is a
            // four-vertex quad. MeshFilter.mesh gives this object its own mesh instance, so the
            // tint does not change the shared asset.
            m_DownMeshFilter.mesh.colors = new Color[]{ DOWN_COLOR, DOWN_COLOR, DOWN_COLOR, DOWN_COLOR };
        }

        public virtual void SetTexture( Texture2D _displayTexture )
        {
            // A null texture is ignored and the current look is kept.
            if( _displayTexture == null )
            {
                return;
            }

            m_DisplayTexture = _displayTexture;

            // Example: a 400×200 texture gives a tile that is 2 by 1 units.
            float width = m_DisplayTexture.width * 0.005f;
            float height = m_DisplayTexture.height * 0.005f;

            m_UpTransform.localScale = m_DownTransform.localScale = new Vector3( width, height, 1 );
            // Each state is raised by half its height, which matches the collider offset below, so
            // the bottom edge sits at the pivot. Example: a height of 1 puts y at 0.5.
            m_UpTransform.localPosition = new Vector3( m_UpTransform.localPosition.x,     m_UpTransform.localScale.y     * 0.5f, 0 );
            m_DownTransform.localPosition = new Vector3( m_DownTransform.localPosition.x, m_DownTransform.localScale.y * 0.5f, 0 );

            m_Collider.size = new Vector2( width, height );
            m_Collider.offset = new Vector2( 0, height * 0.5f );

            // Renderer.material gives the up renderer its own material instance, which then
            // becomes the shared material of both renderers.
            m_Material = m_UpRenderer.material;
            m_Material.mainTexture = m_DisplayTexture;

            m_UpRenderer.sharedMaterial = m_Material;
            m_DownRenderer.sharedMaterial = m_Material;
        }
    }
}
