namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using DRAVAVAN.Lotto.Controls;
    using DRAVAVAN.Lotto.UI;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Inspector references shared by every scratch card: the themed background, the scratch area
    /// with its brush, the buttons and the label materials the theme colours.
    /// </summary>
    public class ViewScratchCardContent : BaseLottoUGUIContent
    {
        [Header("Theme Images")]
        [SerializeField] public Image Background;

        [SerializeField] public Image BackgroundLogo;

        /// <summary>
        /// Shows the foreground texture through a material whose _Alpha fades it out on reveal.
        /// </summary>
        [Header("Scratch Area")]
        [SerializeField] public RawImage ScratchArea;

        [SerializeField] public RawImage ScratchBackground;

        [SerializeField] public Image ScratchAreaFill;

        [SerializeField] public Image ScratchAreaStroke;

        [SerializeField] public ScratchSurface ScratchSurface;

        [SerializeField] public Texture2D BrushTexture;

        [Header("Buttons")]
        [SerializeField] public BaseLottoUGUIButton RevealAllBtn;

        [SerializeField] public BaseLottoUGUIButton RulesBtn;

        [SerializeField] public BaseLottoUGUIButton FactsBtn;

        [SerializeField] public BaseLottoUGUIButton HelpBtn;

        [Header("Label Materials")]
        [SerializeField] public Material TitleLabelMaterial;

        [SerializeField] public Material PrizeNumberLabelMaterial;

        [SerializeField] public Material PrizeNumberMatchLabelMaterial;

        [SerializeField] public Material PrizeValueLabelMaterialCash;

        [SerializeField] public Material PrizeValueLabelMaterialTokens;

        [SerializeField] public Material PrizeTypeLabelMaterial;

        /// <summary>
        /// The theme's colour for matched numbers, set when the theme is applied.
        /// </summary>
        [HideInInspector] public Color MatchedColor;
    }
}
