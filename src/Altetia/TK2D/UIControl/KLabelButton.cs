/*
 * A KSimpleButton that also holds a tk2dTextMesh label reference.
 */
using UnityEngine;
using Altetia.TK2D.Interaction;

namespace Altetia.TK2D.UIControl
{
	public class KLabelButton : KSimpleButton
	{
		[SerializeField]
		public tk2dTextMesh TextLbl;
	}
}
