using Altetia.TK2D.Interaction;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Inspector references for the prize wheel of the arcade mode.
	/// </summary>
	public class PrizeWheelMinigameContent : BaseLottoTK2DContent
	{
		[Header("Transforms")]
		[SerializeField]
		public Transform ModalTransform;

		[Header("Wheel")]
		[SerializeField]
		public WheelElement Wheel;

		/// <summary>
		/// Swiping down across this area spins the wheel.
		/// </summary>
		[SerializeField]
		public InteractiveObject SwipeArea;

		[Header("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro InstructionsLbl;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton CloseBtn;

		[Header("Misc")]
		[SerializeField]
		public tk2dBaseSprite BlockerSprite;
	}
}
