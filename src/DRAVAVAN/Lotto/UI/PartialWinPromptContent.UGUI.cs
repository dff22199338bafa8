/*
 * Holds inspector-assigned references for the partial-win prompt and has no logic of its own. It
 * groups containers, token and firework particle systems with the cameras and raw images tied to
 * them, and the close, did-I-win and play-now buttons. It also groups the banked-token ticker with
 * its commas and lights, and three layout roots (processing, matched, today), each with its own
 * labels or elements. The embedded transition manager slides these same panels in and out.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class PartialWinPromptContent : BaseLottoUGUIContent
	{
		#region RectTransforms
		[Header("RectTransforms")]
		[SerializeField]
		public RectTransform Visuals;
		[SerializeField]
		public RectTransform BottomScreenEffects;
		[SerializeField]
		public RectTransform ParticleContainer;
		[SerializeField]
		public RectTransform ParticleBankedTokenContainer;
		[SerializeField]
		public RectTransform BottomEffectsContainer;
		#endregion

		#region Cameras
		[Header("Token Particles")]
		[SerializeField]
		public Camera TokenParticlesCamera;
		[SerializeField]
		public RawImage TokenParticlesLeftRawImage;
		[SerializeField]
		public RawImage TokenParticlesRightRawImage;
		[SerializeField]
		public ParticleSystem TokenFountainParticles;
		[SerializeField]
		public ParticleSystem TokenRainParticles;
		[Header("FireWork Particles")]
		[SerializeField]
		public Camera FireWorkParticleCamera;
		[SerializeField]
		public RawImage FireWorkParticlesRawImage;
		[SerializeField]
		public ParticleSystem FireWorkParticlesLeft_01;
		[SerializeField]
		public ParticleSystem FireWorkParticlesLeft_02;
		[SerializeField]
		public ParticleSystem FireWorkParticlesRight_01;
		[SerializeField]
		public ParticleSystem FireWorkParticlesRight_02;
		#endregion

		#region Buttons
		[Header("Buttons")]
		[SerializeField]
		public BaseLottoUGUIButton CloseBtn;
		[SerializeField]
		public BaseLottoUGUIButton DidIWinBtn;
		[SerializeField]
		public BaseLottoUGUIButton PlayNowBtn;
		#endregion

		#region TextMeshProUGUIs
		[Header("TextMeshProUGUIs")]
		[SerializeField]
		public TextMeshProUGUI PlayNowBtnLbl;
		#endregion

		#region Banked Tokens
		[Header("Banked Tokens")]
		[SerializeField]
		public GameObject BankedTokens;
		/// <summary>
		/// Colour meant for ticker digits that are currently active.
		/// </summary>
		[SerializeField]
		public Color TickerNumberActiveColor;
		/// <summary>
		/// Ticker digits and their comma labels are separate lists, so any code indexing them must
		/// keep their lengths consistent.
		/// </summary>
		[SerializeField]
		public List<PartialWinTickerElement> TickerNumbers;
		[SerializeField]
		public List<TextMeshProUGUI> TickerNumberCommas;
		[SerializeField]
		public List<PartialWinLightElement> Lights;
		#endregion

		#region Processing Layout
		[Header("Processing Layout")]
		[SerializeField]
		public GameObject ProcessingLayout;
		[SerializeField]
		public TextMeshProUGUI ProcessingWelcomeLbl;
		[SerializeField]
		public TextMeshProUGUI ProcessingDescriptionLbl;
		[SerializeField]
		public TextMeshProUGUI ProcessingDidIWinLbl;
		#endregion

		#region Matched Layout
		[Header("Matched Layout")]
		[SerializeField]
		public GameObject MatchedLayout;
		/// <summary>
		/// Three PartialWinElement slots: cash, power prize and a general element.
		/// </summary>
		[SerializeField]
		public PartialWinElement PartialWinCash;
		[SerializeField]
		public PartialWinElement PartialWinPowerPrize;
		[SerializeField]
		public PartialWinElement PartialWinElement;
		#endregion

		#region Today Layout
		[Header("Today Layout")]
		[SerializeField]
		public GameObject TodayLayout;
		[SerializeField]
		public TextMeshProUGUI TodayDescriptionLbl;
		#endregion

		/// <summary>
		/// Plain serializable object whose own RectTransform references are assigned in the
		/// inspector alongside these fields.
		/// </summary>
		[Header("Transition Manager")]
		[SerializeField]
		public PartialWinPromptTransitionManager TransitionManager;
	}
}
