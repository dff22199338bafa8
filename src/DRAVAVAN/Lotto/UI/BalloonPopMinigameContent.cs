using Altetia.TK2D.Interaction;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Inspector references for the balloon bonus round.
	/// </summary>
	public class BalloonPopMinigameContent : BaseLottoTK2DContent
	{
		[Header("Transforms")]
		[SerializeField]
		public Transform ModalTransform;

		[Header("Balloons")]
		[SerializeField]
		public BalloonElement[] Balloons;

		[Header("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro HeaderLbl;

		[SerializeField]
		public TMPro.TextMeshPro PicksLbl;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton ContinueBtn;

		[Header("Misc")]
		[SerializeField]
		public tk2dBaseSprite BlockerSprite;

		/// <summary>
		/// Font material for the prizes of the balloons that were not popped.
		/// </summary>
		[SerializeField]
		public Material GrayFontMaterial;
	}
}
