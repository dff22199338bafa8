/*
 * Holds a login view's serialized references: its visual roots, three login buttons with their
 * labels, a description label, and the transition manager that slides the screen's elements in and
 * out.
 */
using DRAVAVAN.Lotto.Controls;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class ViewLoginContent : BaseLottoUGUIContent
	{
		[Header("RectTransforms")]
#pragma warning disable 0649
		[SerializeField]
		public RectTransform Visuals;

		[SerializeField]
		public RectTransform BottomEffectsContainer;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoUGUIButton FacebookLoginBtn;

		[SerializeField]
		public BaseLottoUGUIButton DRAVAVANLoginBtn;

		[SerializeField]
		public BaseLottoUGUIButton GuestLoginBtn;

		[Header("TextMeshProUGUIs")]
		[SerializeField]
		public TMPro.TextMeshProUGUI FacebookLoginLbl;

		[SerializeField]
		public TMPro.TextMeshProUGUI DRAVAVANLoginLbl;

		[SerializeField]
		public TMPro.TextMeshProUGUI GuestLoginLbl;

		[SerializeField]
		public TMPro.TextMeshProUGUI DescriptionLbl;

		[Header("Transition Manager")]
		[SerializeField]
		public ViewLoginTransitionManager TransitionManager;
#pragma warning restore 0649
	}
}
