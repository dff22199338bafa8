/*
 * Holds the scene references the win modal controller fills in. The chip, token and cash icons are
 * toggled by reward type, the three labels take the title, subtitle and amount, and ClaimBtn is
 * shown only for a cash prize that was not auto-claimed.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Inspector references for the prize modal of the prize wheel and of completed collections.
	/// </summary>
	public class PrizeWheelWinModalContent : BaseLottoTK2DContent
	{
		[Header("Transforms")]
		[SerializeField]
		public Transform ModalTransform;

		[SerializeField]
		public Transform StarBurst;

		[Header("GameObjects")]
		[SerializeField]
		public GameObject ChipIcon;

		[SerializeField]
		public GameObject TokenIcon;

		/// <summary>
		/// Shown for cash prizes only, and always with the chip and token icons hidden.
		/// </summary>
		[SerializeField]
		public GameObject CashIcon;

		[Header("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro TitleLbl;

		[SerializeField]
		public TMPro.TextMeshPro SubTitleLbl;

		[SerializeField]
		public TMPro.TextMeshPro AmountLbl;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton CollectBtn;

		[SerializeField]
		public BaseLottoBlastButton ClaimBtn;

		[Header("Misc")]
		[SerializeField]
		public tk2dBaseSprite BlockerSprite;
	}
}
