/*
 * Holds the serialized references of the account suggestion prefab: the panel, the container for
 * cells, two buttons, two labels and a template cell that the controller hides and clones once per
 * suggestion.
 */
using UnityEngine;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class AccountSuggestionModalContent : BaseLottoUGUIContent
	{
		#region REFS
		// Transforms
		[Header("RectTransforms")]
		[SerializeField] public RectTransform Visuals;
		/// <summary>
		/// Each cloned cell receives this as its parent through Init.
		/// </summary>
		[SerializeField] public RectTransform SuggestionContent;

		// Buttons
		[Header("Buttons")]
		[SerializeField] public BaseLottoUGUIButton CreateAccountBtn;
		[SerializeField] public BaseLottoUGUIButton CloseBtn;

		// Text
		[Header("TextMeshProUGUIs")]
		[SerializeField] public TMPro.TextMeshProUGUI BodyLbl;
		[SerializeField] public TMPro.TextMeshProUGUI CreateAccountLbl;

		// Suggestion Cell Prefab
		[Header("Cells")]
		[SerializeField] public AccountSuggestionCell AccountSuggestionCell;
		#endregion
	}
}
