/*
 * A title-and-body cell whose Awake only runs the base setup.
 */
using UnityEngine;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
	public class NonMVPCell : Altetia.Core.KMonoBehaviour 
	{
		#region Overriden Methods

		public override void Awake()
		{
			base.Awake();
		}

		#endregion

		#region Exposed Variables

		[SerializeField] private TextMeshPro TitleLbl;
		[SerializeField] private TextMeshPro BodyLbl;

		#endregion		
	}
}
