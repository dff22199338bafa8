using DRAVAVAN.Lotto.Controls;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Holds the serialized references for the lotto path registration modal. It shares the
	/// authentication transitions of the login view.
	/// </summary>
	public class LottoPathRegistrationModalContent : BaseLottoUGUIContent
	{
#pragma warning disable 0649
		[Header("RectTransforms")]
		[SerializeField]
		public RectTransform Visuals;

		[SerializeField]
		public RectTransform BottomVisuals;

		[SerializeField]
		public RectTransform CloseBtnContainer;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoUGUIButton ContinueBtn;

		[SerializeField]
		public BaseLottoUGUIButton CloseBtn;

		[Header("TextMeshProUGUIs")]
		[SerializeField]
		public TextMeshProUGUI ContinueBtnLbl;

		[SerializeField]
		public TextMeshProUGUI MessageLbl;

		[SerializeField]
		public TextMeshProUGUI FooterMessageLbl;

		[Header("Transition Manager")]
		[SerializeField]
		public ViewLoginTransitionManager TransitionManager;
#pragma warning restore 0649
	}
}
