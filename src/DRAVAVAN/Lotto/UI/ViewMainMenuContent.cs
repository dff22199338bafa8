using System.Collections.Generic;
using DRAVAVAN.Lotto.Controls;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Inspector references for the main menu: the card-mode (lotto) and arcade (blast) layouts
    /// that swipe between each other, the bonus scratch cards and the particle render targets.
    /// </summary>
    public class ViewMainMenuContent : BaseLottoUGUIContent
    {
#pragma warning disable 0649
        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform Visuals;

        [SerializeField]
        public RectTransform LottoGame;

        [SerializeField]
        public RectTransform LottoGameBack;

        [SerializeField]
        public RectTransform LottoBadgeContainer;

        [SerializeField]
        public RectTransform BlastGame;

        [SerializeField]
        public RectTransform BlastGameBack;

        [SerializeField]
        public RectTransform ScratchCards;

        [SerializeField]
        public RectTransform ScratchCardsParticlePosition;

        [SerializeField]
        public RectTransform SparklesContainer;

        [SerializeField]
        public RectTransform SparklesContainerBehind;

        [Header("Buttons")]
        [SerializeField]
        public BaseLottoUGUIButton LottoGameBtn;

        [SerializeField]
        public BaseLottoUGUIButton LottoPlayBtn;

        [SerializeField]
        public BaseLottoUGUIButton BlastGameBtn;

        [SerializeField]
        public BaseLottoUGUIButton BlastPlayBtn;

        [SerializeField]
        public BaseLottoUGUIButton ScratchCardsBtn;

        /// <summary>
        /// An InvisibleButton from DRAVAVAN.Lotto.Controls, not a BaseLottoUGUIButton like the
        /// other buttons.
        /// </summary>
        [SerializeField]
        public InvisibleButton SwipeArea;

        [Header("Images")]
        [SerializeField]
        public Image LottoGameBackground;

        [SerializeField]
        public Image BlastGameBackground;

        /// <summary>
        /// A RawImage, so it displays a Texture rather than a Sprite.
        /// </summary>
        [SerializeField]
        public RawImage BadgeImg;

        /// <summary>
        /// These four RawImages can display textures such as camera render targets; this class does
        /// not link them to the cameras.
        /// </summary>
        [SerializeField]
        public RawImage BGParticlesRawImage;

        [SerializeField]
        public RawImage SparkleParticlesRawImage;

        [SerializeField]
        public RawImage SparkleBehindParticlesRawImage;

        [SerializeField]
        public RawImage CardsParticlesRawImage;

        [Header("TextMeshProUGUIs")]
        [SerializeField]
        public TextMeshProUGUI WelcomeLbl;

        [SerializeField]
        public TextMeshProUGUI LottoGamePlayLbl;

        [SerializeField]
        public TextMeshProUGUI BlastGamePlayLbl;

        [SerializeField]
        public TextMeshProUGUI PowerPrizeJackpotAmountLbl;

        [SerializeField]
        public TextMeshProUGUI NewCardsTimerLbl;

        [SerializeField]
        public TextMeshProUGUI CardsAmountLbl;

        [SerializeField]
        public TextMeshProUGUI CardsTimerLbl;

        [SerializeField]
        public TextMeshProUGUI ScratchCardUnlockLbl;

        [SerializeField]
        public TextMeshProUGUI ScratchCardUnlockedLbl;

        /// <summary>
        /// Three cameras for four particle RawImages; which camera feeds which image is set
        /// elsewhere, not in this class.
        /// </summary>
        [Header("Particles")]
        [SerializeField]
        public Camera BGParticleCamera;

        [SerializeField]
        public Camera SparkleParticleCamera;

        [SerializeField]
        public Camera CardParticleCamera;

        [SerializeField]
        public ParticleSystem CircleParticles;

        /// <summary>
        /// A list, so any number of sparkle systems can be assigned in the inspector.
        /// </summary>
        [SerializeField]
        public List<ParticleSystem> SparkleParticles;

        /// <summary>
        /// The card-mode and arcade halves share the ViewMainMenuGameTransitionManager type; the
        /// scratch cards use their own manager type.
        /// </summary>
        [Header("Transition Managers")]
        [SerializeField]
        public ViewMainMenuGameTransitionManager LottoGameTransitionManager;

        [SerializeField]
        public ViewMainMenuGameTransitionManager BlastGameTransitionManager;

        [SerializeField]
        public ViewMainMenuScratchCardTransitionManager ScratchCardTransitionManager;
#pragma warning restore 0649
    }
}
