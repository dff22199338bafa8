/*
 * Serialized references for the registration prompt, set in the prefab and read by its controller.
 * Visuals is the panel that is scaled and slid up and down, the position markers give the heights
 * for that slide, and the buttons, labels and four input fields make up the form.
 */
using DRAVAVAN.Lotto.Controls;
using UnityEngine;
using TMPro;
using Altetia.UGUI.Controls;

namespace DRAVAVAN.Lotto.UI
{
    public class MiniRegEntryPromptContent : BaseLottoUGUIContent
    {
		[Header("RectTransforms")]
		[SerializeField] public RectTransform Visuals = null;
		/// <summary>
		/// InputSelectedPosition is the target height. Each of the four field markers is subtracted
		/// from it to work out how far Visuals is shifted.
		/// </summary>
		[SerializeField] public RectTransform InputSelectedPosition = null;
		[SerializeField] public RectTransform EmailPosition = null;
		[SerializeField] public RectTransform ConfirmEmailPosition = null;
		[SerializeField] public RectTransform PasswordPosition = null;
		[SerializeField] public RectTransform ConfirmPasswordPosition = null;

		[Header("Buttons")]
		[SerializeField] public BaseLottoUGUIButton RegisterBtn = null;
		[SerializeField] public BaseLottoUGUIButton CloseBtn = null;
		[SerializeField] public BaseLottoUGUIButton PrivacyPolicyBtn = null;

		[Header("TextMeshProUGUIs")]
		[SerializeField] public TextMeshProUGUI InfoLbl = null;
		[SerializeField] public TextMeshProUGUI ErrorLbl = null;
		[SerializeField] public TextMeshProUGUI RegisterLbl = null;

		[Header("Input Fields")]
		[SerializeField] public UGUIInputField EmailInput = null;
		[SerializeField] public UGUIInputField ConfirmEmailInput = null;
		[SerializeField] public UGUIInputField PasswordInput = null;
		[SerializeField] public UGUIInputField ConfirmPasswordInput = null;
    }
}
