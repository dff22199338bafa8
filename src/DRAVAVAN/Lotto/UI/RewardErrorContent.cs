using DRAVAVAN.Lotto.Controls;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Reward error content.
  /// </summary>
  public class RewardErrorContent : BaseLottoUGUIContent
  {
    /// <summary>
    /// The controller hands this to its base as ContentVisuals.
    /// </summary>
    [HeaderAttribute("RectTransforms")]
    [SerializeField]
    public RectTransform Visuals;     // Visuals RectTransform

    [SerializeField]
    public RectTransform ParticleContainer;		// Particle container RectTransform

    /// <summary>
    /// Its width is set to 450, 700 or 890 by the highest-numbered action button shown.
    /// </summary>
    [SerializeField]
    public RectTransform ButtonContainer;		  // Button container RectTransform

    /// <summary>
    /// Cash rewards show CongratsHeader; chips and tokens show NiceJobHeader.
    /// </summary>
    [HeaderAttribute("GameObjects")]
    [SerializeField]
    public GameObject NiceJobHeader;	// Nicely done header GameObject

    [SerializeField]
    public GameObject CongratsHeader;	// Congrats header GameObject

    /// <summary>
    /// Only the container that matches the reward type is active: 0 chips, 1 tokens, 2 cash.
    /// </summary>
    [SerializeField]
    public GameObject TokenContainer;	// Token container GameObject

    [SerializeField]
    public GameObject ChipContainer;	// Chip container GameObject

    [SerializeField]
    public GameObject CashContainer;	// Cash container GameObject

    [HeaderAttribute("Tokens")]
    [SerializeField]
    public TextMeshProUGUI TokensHeaderLbl;		  // Tokens header TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI TokensMessageLbl;		// Tokens message TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI TokensAmountLbl;		  // Tokens amount TextMeshProUGUI

    [HeaderAttribute("Chips")]
    [SerializeField]
    public TextMeshProUGUI ChipsHeaderLbl;		  // Chips header TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI ChipsMessageLbl;			// Chips message TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI ChipsAmountLbl;			// Chips amount TextMeshProUGUI

    /// <summary>
    /// Filled from a runtime texture when one is set; otherwise it keeps the prefab's sprite.
    /// </summary>
    [HeaderAttribute("Cash")]
    [SerializeField]
    public Image CashImage;				        // Cash Image

    [SerializeField]
    public TextMeshProUGUI CashHeaderLbl;		  // Cash header TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI CashAmountLbl;		  // Cash amount TextMeshProUGUI

    /// <summary>
    /// Each button is shown and wired only when its ShouldShowActionBtn flag is set in the data.
    /// </summary>
    [HeaderAttribute("Buttons")]
    [SerializeField]
    public BaseLottoUGUIButton ActionButtonOne;			                  // Action button one BaseLottoUGUIButton

    [SerializeField]
    public BaseLottoUGUIButton ActionButtonTwo;			                  // Action button two BaseLottoUGUIButton

    [SerializeField]
    public BaseLottoUGUIButton ActionButtonThree;			                // Action button three BaseLottoUGUIButton

    [SerializeField]
    public TextMeshProUGUI ActionButtonOneLabel;		                  // Action button one label TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI ActionButtonTwoLabel;		                  // Action button two label TextMeshProUGUI

    [SerializeField]
    public TextMeshProUGUI ActionButtonThreeLabel;		                // Action button three label TextMeshProUGUI
  }
}
