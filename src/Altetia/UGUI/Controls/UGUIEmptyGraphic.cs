/*
 * UGUI Graphic that draws nothing: it clears whatever geometry the base generates, so it can still
 * receive raycasts without rendering.
 */
using UnityEngine;
using UnityEngine.UI;

using Altetia.TK2D.UIControl;
using Altetia.TK2D;
using Altetia.TK2D.Interaction;



using Altetia.Core;

namespace Altetia.UGUI.Controls
{
	[ExecuteInEditMode]
	public class UGUIEmptyGraphic : Graphic
	{
		protected override void OnPopulateMesh (VertexHelper vh)
		{
			base.OnPopulateMesh (vh);
			vh.Clear ();
		}
	}
}
