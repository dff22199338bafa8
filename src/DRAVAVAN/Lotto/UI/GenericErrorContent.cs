/*
 * Holds the inspector-assigned references for the generic error panel; GenericErrorController
 * reads these fields to show or hide the sub-header, close and three action buttons, set their
 * labels, wire clicks and resize the button row.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using DRAVAVAN.Lotto.Controls;

using Altetia.UGUI.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class GenericErrorContent : BaseLottoUGUIContent
	{
		/// <summary>
		/// Visuals is the panel that slides in and out; ButtonContainer's width is set from which
		/// action buttons are shown.
		/// </summary>
		[Header("RectTransforms")]
		[SerializeField]
		public RectTransform										Visuals;
		[SerializeField]
		public RectTransform										ButtonContainer;

		[SerializeField]
		[Header("TextMeshProUGUIs")]
		public TextMeshProUGUI										HeaderLabel;
		[SerializeField]
		public TextMeshProUGUI										SubHeaderLabel;
		[SerializeField]
		public TextMeshProUGUI										MessageLabel;
		[SerializeField]
		public TextMeshProUGUI										ActionButtonOneLabel;
		[SerializeField]
		public TextMeshProUGUI										ActionButtonTwoLabel;
		[SerializeField]
		public TextMeshProUGUI										ActionButtonThreeLabel;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoUGUIButton									CloseButton;
		[SerializeField]
		public BaseLottoUGUIButton									ActionButtonOne;
		[SerializeField]
		public BaseLottoUGUIButton									ActionButtonTwo;
		[SerializeField]
		public BaseLottoUGUIButton									ActionButtonThree;

	}
}
