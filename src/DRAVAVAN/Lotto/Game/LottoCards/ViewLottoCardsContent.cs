/*
 * Holds the Inspector-assigned references for the lotto card screen. These cover buttons, labels,
 * images, ball materials, header-labelled swappable images, grid layouts, a transition manager,
 * and the tutorial's blocker, message labels and containers. It has no methods of its own.
 * Controllers read its public fields directly, as ViewLottoCardsTutorialController does after
 * fetching it through GetContent. Each reference stays null until wired in the scene or prefab, so
 * a missing assignment shows up only when that field is first used.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVAVAN.Lotto.Controls;
using TMPro;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Game.LottoCards
{
    /// <summary>
    /// Extends BaseLottoUGUIContent so that a controller's
    /// GetContent&lt;ViewLottoCardsContent&gt;() can return it; every field is public, so callers
    /// read them without properties.
    /// </summary>
    public class ViewLottoCardsContent : BaseLottoUGUIContent
    {
        #region Public Widgets

        // GameObjects

        [Header("GameObjects")]
        [SerializeField]
        public GameObject ContestBlocker;


        // RectTransfroms

        [Header("RectTransfroms")]
        [SerializeField]
        public RectTransform ContestBannerImageRect;
        /// <summary>
        /// Each field carries both public and SerializeField; being public is already enough for
        /// Unity to serialize it and show it in the Inspector.
        /// </summary>
        [SerializeField]
        public RectTransform BottomBar;

        // TextMeshProUGUIs

        [Header("TextMeshProUGUIs")]
        [SerializeField]
        public TextMeshProUGUI ClearBtnLbl;
        [SerializeField]
        public TextMeshProUGUI QuickPickBtnLbl;
        [SerializeField]
        public TextMeshProUGUI SubmitBtnLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeJackpotLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeJackpotAmountLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeMessageLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeBannerHeaderLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeBannerMessageLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeBannerJackpotLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeBannerJackpotAmountLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeBallLbl;
        [SerializeField]
        public TextMeshProUGUI StepLbl;
        [SerializeField]
        public TextMeshProUGUI PowerPrizeBonusNumberLbl;

        // Images

        [Header("Images")]
        [SerializeField]
        public Image SubmitBtnEnabled;
        [SerializeField]
        public Image SubmitBtnDisabled;

        // RawImages

        [Header("RawImages")]
        [SerializeField]
        public RawImage ContestBannerImage;

        // Buttons

        [Header("Buttons")]
        [SerializeField]
        public InvisibleButton SkipIntroButton;
        [SerializeField]
        public BaseLottoUGUIButton CloseBtn;
        [SerializeField]
        public BaseLottoUGUIButton ClearBtn;
        [SerializeField]
        public BaseLottoUGUIButton QuickPlayBtn;
        [SerializeField]
        public BaseLottoUGUIButton SubmitBtn;
        [SerializeField]
        public BaseLottoUGUIButton RulesBtn;
        [SerializeField]
        public BaseLottoUGUIButton FactsBtn;

        // Game Objects

        [SerializeField]
        public LottoNumberButton LottoNumberButtonTemplate;
        /// <summary>
        /// The power prize grid has its own button template next to LottoNumberButtonTemplate; this
        /// class only holds the templates and instantiates nothing.
        /// </summary>
        [SerializeField]
        public LottoNumberButton LottoNumberButtonPowerPrizeTemplate;
        /// <summary>
        /// A plain GameObject rather than a LottoNumberButton, so it carries no button behaviour of
        /// that type.
        /// </summary>
        [SerializeField]
        public GameObject LottoNumberSpacerTemplate;
        [SerializeField]
        public BaseLottoUGUIButton ContestBannerCloseBtn;
        #endregion Public Widgets

        #region Public Properties

        /// <summary>
        /// Header and SerializeField may appear in either order; the header labels this group in
        /// the Inspector from BallNormal onward.
        /// </summary>
        [SerializeField]
        [Header("Materials")]
        public Material BallNormal;
        [SerializeField]
        public Material BallManualSelected;
        [SerializeField]
        public Material BallQuickSelected;
        [SerializeField]
        public Material PowerPrizeJackpotText;
        [SerializeField]
        public Material PowerPrizeBallInstructionsText;
        [SerializeField]
        public Material PowerPrizeBallNormal;
        [SerializeField]
        public Material PowerPrizeBallSelected;

        /// <summary>
        /// The header calls these swappable sprites, yet each field holds an Image component, and
        /// the sprite shown belongs to that Image.
        /// </summary>
        [SerializeField]
        [Header("Swappable Sprites")]
        public Image Background;
        [SerializeField]
        public Image BackgroundPowerPrize;
        [SerializeField]
        public Image PowerPrizeBallBG;
        [SerializeField]
        public Image BannerLeft;
        [SerializeField]
        public Image BannerRight;
        [SerializeField]
        public Image BannerPop;
        [SerializeField]
        public Image AnimCenter;
        [SerializeField]
        public Image AnimLeft;
        [SerializeField]
        public Image AnimRight;
        [SerializeField]
        public Image AnimPop;
        [SerializeField]
        public Image AnimPowerPrize;
        [SerializeField]
        public Image BannerLeftPowerPrize;

        [Header("Power Prize Image")]
        [SerializeField]
        public Image PowerPrizeImageBall;
        /// <summary>
        /// Unlike its Image neighbours this is a RectTransform, so it exposes position and size but
        /// not a sprite.
        /// </summary>
        [SerializeField]
        public RectTransform PowerPrizeNumberBall;
        [SerializeField]
        public Image PowerPrizeBonusImageBall;

        // Layouts
        [Header("Layouts")]
        [SerializeField]
        public GridLayoutGroup LottoNumberContainer;
        /// <summary>
        /// A second GridLayoutGroup, kept apart from LottoNumberContainer, for the power prize
        /// numbers.
        /// </summary>
        [SerializeField]
        public GridLayoutGroup PowerPrizeNumberContainer;

        /// <summary>
        /// Stored here as a scene reference; this class never calls it.
        /// </summary>
        [SerializeField]
        public ViewLottoCardsTransitionManager TransitionManager;
        [SerializeField]
        public RectTransform PowerPrizeLblHolder;

        /// <summary>
        /// A repeat of the earlier GameObjects header; Header only labels the Inspector, so the
        /// repeat splits the group visually without affecting code.
        /// </summary>
        [Header("GameObjects")]
        [SerializeField]
        public GameObject LottoCardBackgroundGO;
        [SerializeField]
        public GameObject PowerPrizeAnimCenterLblsGO;
        [SerializeField]
        public GameObject PowerPrizeBannerMessageLblsGO;
        [SerializeField]
        public GameObject PowerPrizeBannerJackpotLblsGO;
        [SerializeField]
        public GameObject PowerPrizeStepLblGO;

        /// <summary>
        /// ViewLottoCardsTutorialController toggles this blocker through SetActive on its
        /// GameObject and turns it off when that controller is constructed.
        /// </summary>
        [Header("Tutorial")]
        [SerializeField]
        public InvisibleButton TutorialBlocker;

        /// <summary>
        /// Each tutorial message label pairs by name with a RectTransform container further down,
        /// for example WelcomeMessageLbl with WelcomeContainer.
        /// </summary>
        [SerializeField]
        public TextMeshProUGUI WelcomeMessageLbl;
        [SerializeField]
        public TextMeshProUGUI JackpotMessageLbl;
        [SerializeField]
        public TextMeshProUGUI QuickPickMessageLbl;
        [SerializeField]
        public TextMeshProUGUI ContinueMessageLbl;
        [SerializeField]
        public TextMeshProUGUI PowerNumberMessageLbl;
        [SerializeField]
        public TextMeshProUGUI SubmitMessageLbl;
        [SerializeField]
        public TextMeshProUGUI PlayAllMessageLbl;

        /// <summary>
        /// The welcome step's button and its label are held separately, so the label text can be
        /// set without going through the button.
        /// </summary>
        [SerializeField]
        public BaseLottoUGUIButton WelcomeBeginBtn;
        [SerializeField]
        public TextMeshProUGUI WelcomeBeginBtnLbl;

        [SerializeField]
        public RectTransform WelcomeContainer;
        [SerializeField]
        public RectTransform JackpotContainer;
        [SerializeField]
        public RectTransform QuickPickContainer;
        [SerializeField]
        public RectTransform ContinueContainer;
        [SerializeField]
        public RectTransform PowerNumberContainer;
        [SerializeField]
        public RectTransform SubmitContainer;
        [SerializeField]
        public RectTransform PlayAllContainer;

        #endregion Public Properties
    }
}
