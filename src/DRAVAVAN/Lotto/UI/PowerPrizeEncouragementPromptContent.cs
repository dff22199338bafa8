/*
 * Inspector references for the power-prize encouragement prompt: the visuals root, power-number
 * logo, continue button, info, number and button labels, ball images, and the material used to
 * colour the number text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class PowerPrizeEncouragementPromptContent : BaseLottoUGUIContent
	{
		#region RectTransforms
		[Header("RectTransforms")]
		[SerializeField]
		public RectTransform Visuals;
		[SerializeField]
		public RectTransform PowerNumberLogo;
		#endregion

		#region Buttons
		[Header("Buttons")]
		[SerializeField]
		public BaseLottoUGUIButton ContinueBtn;
		#endregion

		#region TextMeshProUGUIs
		[SerializeField]
		[Header("TextMeshProUGUIs")]
		public TextMeshProUGUI InfoLbl;
		[SerializeField]
		public TextMeshProUGUI PowerNumberLbl;
		[SerializeField]
		public TextMeshProUGUI ContinueBtnLbl;
		#endregion

		#region Images
		[SerializeField]
		[Header("Images")]
		public Image PowerNumberImage;
		[SerializeField]
		public Image PowerNumberBallImage;
		#endregion

		#region Materials
		/// <summary>
		/// Assigned as the number label's fontSharedMaterial, so colour changes made to it reach
		/// every text sharing this material.
		/// </summary>
		[Header("Materials")]
		[SerializeField]
		public Material PowerBallMaterial;
		#endregion
	}
}
