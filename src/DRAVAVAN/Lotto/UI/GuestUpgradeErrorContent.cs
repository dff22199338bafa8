/*
 * Inspector-assigned references for the guest-upgrade popup: the sliding Visuals panel, a close
 * button and two login buttons with their labels, and a message label; GuestUpgradeErrorController
 * toggles and fills them.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class GuestUpgradeErrorContent : BaseLottoUGUIContent
	{
		[Header("RectTransforms")]
		[SerializeField]
		public RectTransform										Visuals;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoUGUIButton									FacebookLoginBtn;
		[SerializeField]
		public BaseLottoUGUIButton									DRAVAVANLoginBtn;
		[SerializeField]
		public BaseLottoUGUIButton									CloseBtn;

		[Header("TextMeshProUGUIs")]
		[SerializeField]
		public TextMeshProUGUI 										MessageLbl;
		[SerializeField]
		public TextMeshProUGUI										FacebookLoginLbl;
		[SerializeField]
		public TextMeshProUGUI										DRAVAVANLoginLbl;
	}
}
