/*
 * Holds the inspector-wired references for the great-job modal. These are the visual roots that
 * get aspect-scaled, three alternative reward containers (2X, VIP, tokens) with their labels, the
 * continue button, and a particle camera whose output is shown through two raw images. The class
 * has no behaviour of its own. GreatJobModalController reads these fields after the prefab loads,
 * fills the labels and toggles the containers. It drives the animation through the nested
 * TransitionManager.
 */
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Controls;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
    public class GreatJobModalContent : BaseLottoUGUIContent
    {
        #region Inspector variables

        /// <summary>
        /// Each of these roots receives the same full-screen scale from AspectRatioUtil in the
        /// controller's SetupAspectScale.
        /// </summary>
        [Header("RectTransforms")]
        [SerializeField] public RectTransform Visuals;
        [SerializeField] public RectTransform BottomEffectsFront;
        [SerializeField] public RectTransform BottomEffectsBack;
        [SerializeField] public RectTransform DisclaimerContainer;

        /// <summary>
        /// The controller shows or hides each container from the matching flag in GreatJobDataVO.
        /// </summary>
        [Header("GameObjects")]
        [SerializeField] public GameObject Container2X;
        [SerializeField] public GameObject ContainerVIP;
        [SerializeField] public GameObject ContainerTokens;

        [Header("TextMeshProUGUI")]
        [SerializeField] public TextMeshProUGUI DisclaimerLbl;

        /// <summary>
        /// Only one label group is filled per showing; 2X wins over tokens, which wins over VIP.
        /// </summary>
        [Header("2X")]
        [SerializeField] public TextMeshProUGUI Header2XLbl;
        [SerializeField] public TextMeshProUGUI Name2XLbl;
        [SerializeField] public TextMeshProUGUI Message2XLbl;

        [Header("VIP")]
        [SerializeField] public TextMeshProUGUI HeaderVIPLbl;
        [SerializeField] public TextMeshProUGUI SubHeaderVIPLbl;
        [SerializeField] public TextMeshProUGUI TokensAmountVIPLbl;
        [SerializeField] public TextMeshProUGUI MessageVIPLbl;

        [Header("Tokens")]
        [SerializeField] public TextMeshProUGUI HeaderTokensLbl;
        [SerializeField] public TextMeshProUGUI TokensAmountLbl;
        [SerializeField] public TextMeshProUGUI MessageTokensLbl;

        [Header("Buttons")]
        [SerializeField] public BaseLottoUGUIButton ContinueBtn;
        [SerializeField] public TextMeshProUGUI ContinueBtnLbl;

        /// <summary>
        /// ParticleCamera renders into a screen-sized RenderTexture that both raw images display,
        /// one behind and one in front of the visuals.
        /// </summary>
        [Header("Particles")]
        [SerializeField] public RectTransform ParticleContainer;
        [SerializeField] public Camera ParticleCamera;
        [SerializeField] public RawImage ParticleRawImageBack;
        [SerializeField] public RawImage ParticleRawImageFront;

        /// <summary>
        /// Serializable helper configured in the inspector alongside the other fields; it owns the
        /// intro and outro tweens.
        /// </summary>
        [Header("Transition Manager")]
        [SerializeField]
        public GreatJobTransitionManager TransitionManager;

        #endregion
    }
}
