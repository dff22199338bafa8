using DRAVAVAN.Lotto.Controls;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Merge account error content.
  /// </summary>
  public class MergeAccountErrorContent : BaseLottoUGUIContent
  {
    /// <summary>
    /// The controller for this content is not among these files, so which of these fields it fills
    /// or wires is not shown here.
    /// </summary>
    [HeaderAttribute("RectTransforms")]
    [SerializeField]
    public RectTransform Visuals;			  // Visuals RectTransform

    [HeaderAttribute("Buttons")]
    [SerializeField]
    public BaseLottoUGUIButton ContinueBtn;	// Continue BaseLottoUGUIButton

    [SerializeField]
    public BaseLottoUGUIButton CloseBtn;	// Close BaseLottoUGUIButton		

    [HeaderAttribute("TextMeshProUGUIs")]
    [SerializeField]
    public TextMeshProUGUI MessageLbl;			  // Message TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI ContinueBtnLbl;		// Continue Btn TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI DeleteAccountEmailLbl;		// Delete Account Email TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI DeleteAccountTokensLbl;		// Delete Account Tokens TextMeshProUGUI	

    [SerializeField]
    public TextMeshProUGUI FinalAccountEmailLbl;		// Final Account Email TextMeshProUGUI

    /// <summary>
    /// Pairs with FinalAccountEmailLbl as the account that remains, next to the DeleteAccount
    /// labels for the account being removed.
    /// </summary>
    [SerializeField]
    public TextMeshProUGUI FinalAccountTokensLbl;
  }
}
