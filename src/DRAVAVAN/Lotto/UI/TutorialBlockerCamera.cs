/*
 * Paints brush shapes into what this camera renders, placed in the space of a blocker rectangle.
 * Initialize reads the blocker's world corner and size, Draw queues a brush renderer, and Clear
 * asks for a wipe. Before each render, OnPreRender clears the colour buffer on the first frame or
 * after Clear, and draws every queued brush as a quad in 0 to 1 coordinates relative to the
 * blocker. It then empties the queue, so each Draw call paints once.
 */
using System.Collections.Generic;
using Altetia.Core;
using Altetia.TK2D.UIControl;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.AssetManagement;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class TutorialBlockerCamera : KMonoBehaviour
	{
		#region Inspector
		[SerializeField]
		public Renderer BlockerAreaRenderer;
		#endregion

		#region Private Variables
		private Vector2 m_BlockerAreaPos;
		private Material m_BrushMaterial;
		private float m_BlockerAreaWidth;
		private float m_BlockerAreaHeight;
		private float m_BrushHalfWidth;
		private float m_BrushHalfHeight;
		private bool m_HasCleared;
		private bool m_ShouldClear;
		private Vector2 m_BrushScale;
		private Vector3 m_BrushLocation;
		private List<Renderer> m_BrushStrokes;
		#endregion

		#region MonoBehaviour
		public override void Awake()
		{
			base.Awake();

			m_BrushStrokes = new List<Renderer>();
		}
		#endregion

		#region Public Methods
		public void Initialize()
		{
			//get some vars from the blocker rectangle
			m_BlockerAreaPos = BlockerAreaRenderer.transform.position;
			// Width and height divide every vertex coordinate, so Initialize must run before any
			// strokes are rendered.
			m_BlockerAreaWidth = BlockerAreaRenderer.bounds.size.x;
			m_BlockerAreaHeight = BlockerAreaRenderer.bounds.size.y;

			//we need these vals to be on the edge of the blocker region, adjust for that offset here, assuming a unit quad of 1x1
			m_BlockerAreaPos.x -= m_BlockerAreaWidth * 0.5f;
			m_BlockerAreaPos.y -= m_BlockerAreaHeight * 0.5f;
		}

		public void Draw(Renderer _brushRenderer)
		{
			m_BrushStrokes.Add( _brushRenderer );
		}

		public void Clear()
		{
			m_ShouldClear = true;
		}
		#endregion

		#region Handlers
		public void OnPreRender()
		{
			// Clears on the first render and after each Clear call, not on every frame.
			if ( !m_HasCleared || m_ShouldClear )
			{
				// Clears colour only, not depth, to red 1 with zero alpha.
				GL.Clear( false, true, new Color( 1.0f, 0, 0, 0 ) );
				m_HasCleared = true;
				m_ShouldClear = false;
			}

			for (int i = 0, length = m_BrushStrokes.Count; i < length; i++)
			{
				Renderer brushRenderer = m_BrushStrokes[i];

				m_BrushHalfWidth = brushRenderer.bounds.size.x * 0.5f;
				m_BrushHalfHeight = brushRenderer.bounds.size.y * 0.5f;
				// Scale is fixed at one, so brush size comes only from the renderer bounds.
				m_BrushScale = Vector3.one;
				m_BrushLocation = brushRenderer.transform.position;
				m_BrushMaterial = brushRenderer.material;

				GL.PushMatrix();
				// LoadOrtho maps 0..1 on x and y to the whole viewport, which matches the
				// normalized coordinates below.
				GL.LoadOrtho();

				// Every shader pass of the brush material draws the same two triangles.
				for (int j = 0; j < m_BrushMaterial.passCount; j++)
				{
					m_BrushMaterial.SetPass(j);

					GL.Begin( GL.TRIANGLES );
					GL.TexCoord2( 0f, 0f );
					// Each corner is (world position − blocker corner) / blocker size. With the
					// blocker above, a 2x2 brush at (0,0) spans x 0.4 to 0.6 and y 0.25 to 0.75.
					GL.Vertex3( ( m_BrushLocation.x - m_BrushHalfWidth * m_BrushScale.x - m_BlockerAreaPos.x ) / m_BlockerAreaWidth, ( m_BrushLocation.y - m_BrushHalfHeight * m_BrushScale.y - m_BlockerAreaPos.y ) / m_BlockerAreaHeight, 0 );//bottom left
					GL.TexCoord2( 1f, 1f );
					GL.Vertex3( ( m_BrushLocation.x + m_BrushHalfWidth * m_BrushScale.x - m_BlockerAreaPos.x ) / m_BlockerAreaWidth, ( m_BrushLocation.y + m_BrushHalfHeight * m_BrushScale.y - m_BlockerAreaPos.y ) / m_BlockerAreaHeight, 0 );//top right
					GL.TexCoord2( 0f, 1f );
					GL.Vertex3( ( m_BrushLocation.x - m_BrushHalfWidth * m_BrushScale.x - m_BlockerAreaPos.x ) / m_BlockerAreaWidth, ( m_BrushLocation.y + m_BrushHalfHeight * m_BrushScale.y - m_BlockerAreaPos.y ) / m_BlockerAreaHeight, 0 );//top left
					GL.TexCoord2( 0f, 0f );
					GL.Vertex3( ( m_BrushLocation.x - m_BrushHalfWidth * m_BrushScale.x - m_BlockerAreaPos.x ) / m_BlockerAreaWidth, ( m_BrushLocation.y - m_BrushHalfHeight * m_BrushScale.y - m_BlockerAreaPos.y ) / m_BlockerAreaHeight, 0 );//bottom left
					GL.TexCoord2( 1f, 0f );
					GL.Vertex3( ( m_BrushLocation.x + m_BrushHalfWidth * m_BrushScale.x - m_BlockerAreaPos.x ) / m_BlockerAreaWidth, ( m_BrushLocation.y - m_BrushHalfHeight * m_BrushScale.y - m_BlockerAreaPos.y ) / m_BlockerAreaHeight, 0 );//bottom right
					GL.TexCoord2( 1f, 1f );
					GL.Vertex3( ( m_BrushLocation.x + m_BrushHalfWidth * m_BrushScale.x - m_BlockerAreaPos.x ) / m_BlockerAreaWidth, ( m_BrushLocation.y + m_BrushHalfHeight * m_BrushScale.y - m_BlockerAreaPos.y ) / m_BlockerAreaHeight, 0 );//top right
					GL.End();
				}

				GL.PopMatrix();
			}

			// Emptying the queue here means a brush is drawn again only if Draw is called again.
			m_BrushStrokes.Clear();
		}
		#endregion
	}
}
