/*
 * Holds the Inspector-assigned pieces of the partial-win prompt that PartialWinPromptController
 * drives. There are three layouts (processing, matched, today) and a banked-tokens panel that the
 * controller toggles, plus labels it fills with localized copy. There are also particle systems
 * for a token fountain, token rain and four fireworks, and the cameras and RawImages through which
 * token and firework particles are rendered into textures and shown in the UI. It also holds the
 * blinking lights, the matched-layout prize elements and the digit ticker that counts up the
 * deposit.
 */
using UnityEngine;
using Altetia.TK2D.Scrolling;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.UI
{
	public class PartialWinPromptContent : BaseAPPContent
	{
		[Header("TextMeshPro Labels")]
		[SerializeField] public TMPro.TextMeshPro ProcessingWelcomeLbl = null;
		[SerializeField] public TMPro.TextMeshPro ProcessingDescriptionLbl = null;
		[SerializeField] public TMPro.TextMeshPro ProcessingDidIWinLbl = null;
		[SerializeField] public TMPro.TextMeshPro TodayDescriptionLbl = null;
		[SerializeField] public TMPro.TextMeshPro PlayNowBtnLbl = null;

		[Header("GameObjects")]
		[SerializeField] public GameObject MatchedLayout = null;
		[SerializeField] public GameObject TodayLayout = null;
		[SerializeField] public GameObject ProcessingLayout = null;
		[SerializeField] public GameObject BankedTokens = null;

		[Header("Particles")]
		[SerializeField] public Transform ParticleContainer = null;
		[SerializeField] public ParticleSystem TokenFountainParticles = null;
		[SerializeField] public ParticleSystem TokenRainParticles = null;
		/// <summary>
		/// The controller reparents both token-particle RawImages under this transform whenever the
		/// matched or today layout is shown.
		/// </summary>
		[SerializeField] public Transform ParticleBankedTokenContainer = null;
		[SerializeField] public RawImage TokenParticlesLeftRawImage = null;
		[SerializeField] public RawImage TokenParticlesRightRawImage = null;
		[SerializeField] public RawImage FireWorkParticlesRawImage = null;
		/// <summary>
		/// The controller points each camera at a screen-sized RenderTexture and assigns the same
		/// texture to the matching RawImages.
		/// </summary>
		[SerializeField] public Camera TokenParticlesCamera = null;
		[SerializeField] public Camera FireWorkParticleCamera = null;
		[SerializeField] public ParticleSystem FireWorkParticlesLeft_01 = null;
		[SerializeField] public ParticleSystem FireWorkParticlesLeft_02 = null;
		[SerializeField] public ParticleSystem FireWorkParticlesRight_01 = null;
		[SerializeField] public ParticleSystem FireWorkParticlesRight_02 = null;

		[Header("Buttons")]
		[SerializeField] public BaseLottoBlastButton PlayNowBtn = null;
		[SerializeField] public BaseLottoBlastButton DidIWinBtn = null;
		[SerializeField] public BaseLottoBlastButton CloseBtn = null;

		[Header("Transforms")]
		[SerializeField] public Transform BottomScreenEffects = null;
		[SerializeField] public Transform BottomEffectsContainer = null;
		[SerializeField] public Transform Visuals = null;
		[SerializeField] public List<PartialWinLightElement> Lights = new List<PartialWinLightElement>();

		[Header("Matched Layout Elements")]
		[SerializeField] public PartialWinElement PartialWinElement = null;
		[SerializeField] public PartialWinPowerPrize PartialWinPowerPrize = null;
		[SerializeField] public PartialWinCash PartialWinCash = null;

		[Header("Ticker")]
		[SerializeField] public List<BaseLottoTMPNumber> TickerNumbers = new List<BaseLottoTMPNumber>();
		/// <summary>
		/// Index 0 is tinted once the count reaches 4 digits (1,000) and index 1 once it reaches 7
		/// digits (1,000,000).
		/// </summary>
		[SerializeField] public List<TMPro.TextMeshPro> TickerNumberCommas = new List<TMPro.TextMeshPro>();
		[SerializeField] public Color TickerNumberActiveColor;
	}
}
