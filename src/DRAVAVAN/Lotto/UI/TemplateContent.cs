/*
 * Inspector references for a basic prompt: visuals root, header, message and action labels, and
 * close and action buttons.
 */
using UnityEngine;
using TMPro;
using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class TemplateContent : BaseLottoUGUIContent
	{
		#region RectTransforms
		[SerializeField]
		[Header("RectTransforms")]
		public RectTransform Visuals;
		#endregion

		#region TextMeshProUGUIs
		[SerializeField]
		[Header("TextMeshProUGUIs")]
		public TextMeshProUGUI HeaderLabel;
		[SerializeField]
		public TextMeshProUGUI MessageLabel;
		[SerializeField]
		public TextMeshProUGUI ActionButtonLabel;
		#endregion

		#region Buttons
		[SerializeField]
		[Header("Buttons")]
		public BaseLottoUGUIButton CloseButton;
		[SerializeField]
		public BaseLottoUGUIButton ActionButton;
		#endregion
	}
}
