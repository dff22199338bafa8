/*
 * Shows the partial-win prompt for a PartialWinDataVO passed in as an object. After the prefab
 * loads, it scales visuals and particles to the aspect ratio and routes token and firework
 * particles through screen-sized RenderTextures. It then picks one of three states from the data:
 * still processing, wins already awarded, or today's wins, whose token total is doubled. The
 * matched and today states count a ticker up to that total with a fountain and fireworks. Buttons
 * are subscribed only after the close button has animated in, and closing credits the total to the
 * user's tokens only in the previous-days state.
 */
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Altetia.Util;
using DRAVAVAN.Lotto.Data;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using Altetia.UGUI.Controls;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Util;

namespace DRAVAVAN.Lotto.UI
{
	public class PartialWinPromptController : AbstractPromptController
	{
		public enum WIN_STATES
		{
			SERVER_PROCESSING,
			PREVIOUS_DAYS_WINS,
			TODAYS_WINS
		}
		
		PartialWinPromptContent 					m_Content = null;
		PartialWinDataVO							m_DataVO = null;
		/// <summary>
		/// Target of the ticker; it stays 0 in the processing state and is added to UserData.Tokens
		/// on close only in PREVIOUS_DAYS_WINS.
		/// </summary>
		int											m_DepositTotal = 0;

		/// <summary>
		/// Keeps the state passed to SwitchState even when ShowMatchedLayout falls back to the
		/// processing layout, so ClosePrompt still credits m_DepositTotal then.
		/// </summary>
		WIN_STATES 									m_State = WIN_STATES.SERVER_PROCESSING;

		RenderTexture 								m_TokenParticleRenderTexture = null;
		RenderTexture 								m_FireWorkParticleRenderTexture = null;

		public PartialWinPromptController(object _data) : base ("UGUI PROMPT", "PartialWinPrompt_KProc.prefab", "LibraryL22PartialWinAssets")
		{
			// The cast throws if _data is another type; a null passes here but is dereferenced in
			// InitAfterPrefabLoadComplete.
			m_DataVO = (PartialWinDataVO)_data;
		}

		/// <summary>
		/// Only ShowTodayLayout sets this true; the matched and processing layouts set it false.
		/// </summary>
		public bool GoIntoLottoPathGame { get; private set; }

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<PartialWinPromptContent>();

			SetupAspectRatioScale();
			
			// SetParent keeps world transform by default, so the effects keep the aspect scale
			// just set rather than inheriting the container's.
			m_Content.BottomScreenEffects.transform.SetParent(m_Content.BottomEffectsContainer.transform);
			
			// Must run before SwitchState, because the layouts play particle systems and reparent
			// the RawImages that show these textures.
			SetupParticles();

			// Processing is checked first, so it wins when both flags are set.
			if(m_DataVO.ArePartialWinsStillBeingProcessed)
			{
				SwitchState(WIN_STATES.SERVER_PROCESSING);
			}
			else if(m_DataVO.ArePartialWinsAwarded)
			{
				m_DepositTotal = m_DataVO.PartialWinTokens + m_DataVO.PowerPrizeTokens;
				SwitchState(WIN_STATES.PREVIOUS_DAYS_WINS);
			}
			else
			{
				// E.g. 300 partial-win tokens plus 200 power-prize tokens give a deposit of 1000.
				m_DepositTotal = (m_DataVO.PartialWinTokens + m_DataVO.PowerPrizeTokens) * 2; //The tokens are doubled.
				SwitchState(WIN_STATES.TODAYS_WINS);
			}

			m_Content.TransitionManager.Init();
		}

		protected override void PlayIn()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

			AppContent.Instance.GenericLoader.HideLoader(null, true);

			// Runs on the content MonoBehaviour, so Unity stops it when that object is destroyed
			// or deactivated.
			m_Content.StartCoroutine(AnimateLights());

			// The intro's completion calls InitAfterPlayInComplete directly.
			m_Content.TransitionManager.StartIntro().OnComplete(InitAfterPlayInComplete);
		}

		protected override void InitAfterPlayInComplete()
		{
			// Buttons stay unresponsive until the close-button animation finishes.
			m_Content.TransitionManager.ShowCloseButton().OnComplete(AddListeners);
		}
		
		void SwitchState(WIN_STATES state)
		{
			// All four containers are hidden first so only the chosen layout's pieces end up
			// active.
			HideAllElements();

			switch(state)
			{
				case WIN_STATES.SERVER_PROCESSING:
				{
					ShowProcessingLayout();

					break;
				}
				case WIN_STATES.PREVIOUS_DAYS_WINS:
				{
					ShowMatchedLayout();

					break;
				}
				case WIN_STATES.TODAYS_WINS:
				{
					ShowTodayLayout();

					break;
				}
			}
			
			m_State = state;
		}

		void SetupAspectRatioScale()
		{
			Vector3 tAspectScale = AspectRatioUtil.GetFullScale();

			m_Content.Visuals.transform.localScale = tAspectScale;
			m_Content.BottomScreenEffects.localScale = tAspectScale;
			m_Content.ParticleContainer.localScale = tAspectScale;

			m_Content.TokenFountainParticles.transform.localScale = tAspectScale;
			m_Content.TokenRainParticles.transform.localScale = tAspectScale;
			m_Content.FireWorkParticlesLeft_01.transform.localScale = tAspectScale;
			m_Content.FireWorkParticlesLeft_02.transform.localScale = tAspectScale;
			m_Content.FireWorkParticlesRight_01.transform.localScale = tAspectScale;
			m_Content.FireWorkParticlesRight_02.transform.localScale = tAspectScale;
		}

		void SetupParticles()
		{
			// Sized to the current screen with a 24-bit depth buffer; the one token texture feeds
			// both the left and right RawImages.
			m_TokenParticleRenderTexture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);

			m_Content.TokenParticlesCamera.targetTexture = m_TokenParticleRenderTexture;
			m_Content.TokenParticlesLeftRawImage.texture = m_TokenParticleRenderTexture;
			m_Content.TokenParticlesRightRawImage.texture = m_TokenParticleRenderTexture;

			// Draws the camera into its new target at once instead of waiting for its next regular
			// render.
			m_Content.TokenParticlesCamera.Render();

			m_FireWorkParticleRenderTexture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);

			m_Content.FireWorkParticleCamera.targetTexture = m_FireWorkParticleRenderTexture;
			m_Content.FireWorkParticlesRawImage.texture = m_FireWorkParticleRenderTexture;

			m_Content.FireWorkParticleCamera.Render();
		}

		void ParentParticleToBankedTokens()
		{
			m_Content.TokenParticlesLeftRawImage.transform.SetParent(m_Content.ParticleBankedTokenContainer);
			m_Content.TokenParticlesRightRawImage.transform.SetParent(m_Content.ParticleBankedTokenContainer);
		}

		void HideAllElements()
		{
			m_Content.MatchedLayout.SetActive(false);
			m_Content.TodayLayout.SetActive(false);
			m_Content.ProcessingLayout.SetActive(false);
			m_Content.BankedTokens.SetActive(false);
		}

		IEnumerator AnimateLights()
		{
			bool isOn = false;
			// isOn flips after every light, not per tick: with an even light count each light gets
			// the same value every tick, while with an odd count the whole pattern inverts every
			// pass.
			while(true)
			{
				if(m_Content != null)
				{
					foreach(var light in m_Content.Lights)
					{
						light.TurnLightsOn(isOn);
						isOn = !isOn;
					}

					// After the 0.2 s wait a further frame passes; once DisposeSelf nulls
					// m_Content the loop just yields each frame.
					yield return new WaitForSeconds(0.2f);
				}
				yield return null;
			}
		}

		void ShowMatchedLayout()
		{
			GoIntoLottoPathGame = false;

			m_Content.MatchedLayout.SetActive(true);
			m_Content.BankedTokens.SetActive(true);

			// All three prize elements start hidden; each is shown below only when its amount is
			// positive.
			m_Content.PartialWinElement.gameObject.SetActive(false);
			m_Content.PartialWinPowerPrize.gameObject.SetActive(false);
			m_Content.PartialWinCash.gameObject.SetActive(false);
			
			ParentParticleToBankedTokens();

			if(m_DataVO.PartialWinCards <= 0 && m_DataVO.PowerPrizeCards <= 0 && m_DataVO.PowerPrizeCash <= 0 && m_DataVO.PartialWinCash <= 0)
			{
				// No cards and no cash fall back to the processing layout, which hides
				// BankedTokens again and skips the ticker.
				ShowProcessingLayout();
			}
			else
			{
				// Each shown element adds 0.5 s. With cash, power prize and cards, the power prize
				// gets 1.75, the cards get 2.25 and the ticker starts at 2.75.
				float tDelay = 1.25f;
				Dictionary<string, string> replaceStrings = new Dictionary<string, string>();
				
				if(m_DataVO.PartialWinCash > 0)
				{
					PartialWinElement tNew = GameObject.Instantiate(m_Content.PartialWinElement);
					m_Content.PartialWinCash.InitCash();
					m_Content.PartialWinCash.gameObject.SetActive(true);
					tDelay += 0.50f;
				}
				if(m_DataVO.PowerPrizeCards > 0)
				{
					replaceStrings.Clear();
					// "N0" groups thousands with no decimals in the current culture, e.g. 1200
					// becomes "1,200" in en-US.
					replaceStrings.Add("cv_number", m_DataVO.PowerPrizeCards.ToString("N0"));
					string tHeaderString = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_20_PW_MATCHED_POWER_PRIZE"), replaceStrings);
					m_Content.PartialWinPowerPrize.Init(tHeaderString, m_DataVO.PowerPrizeTokens, tDelay, false);
					m_Content.PartialWinPowerPrize.gameObject.SetActive(true);
					tDelay += 0.50f;
				}

				if(m_DataVO.PartialWinCards > 0)
				{
					replaceStrings.Clear();
					replaceStrings.Add("cv_number", m_DataVO.PartialWinCards.ToString("N0"));
					string tHeaderString = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_20_PW_MATCHED_CARDS"), replaceStrings);
					// True only when this cards element is the sole prize element shown.
					bool removeExtraPadding = m_DataVO.PowerPrizeCards <= 0 && !(m_DataVO.PartialWinCash > 0);
					m_Content.PartialWinElement.Init(tHeaderString, m_DataVO.PartialWinTokens, tDelay, removeExtraPadding);
					m_Content.PartialWinElement.gameObject.SetActive(true);
					tDelay += 0.50f;
				}

				RollTokensTotal(tDelay);
			}
		}

		void ShowTodayLayout()
		{
			GoIntoLottoPathGame = true;

			m_Content.TodayLayout.SetActive(true);
			m_Content.BankedTokens.SetActive(true);

			ParentParticleToBankedTokens();

			m_Content.TodayDescriptionLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_PW_TODAY_BODY");
			m_Content.PlayNowBtnLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_PW_TODAY_BTN");

			RollTokensTotal(1.25f);
		}

		void ShowProcessingLayout()
		{
			m_Content.BankedTokens.SetActive(false);

			GoIntoLottoPathGame = false;
			m_Content.ProcessingLayout.SetActive(true);

			Dictionary<string, string> replaceStrings = new Dictionary<string, string>();
			// The first name is substituted only when the user has a full name; otherwise cv_name
			// is replaced with an empty string.
			replaceStrings.Add("cv_name", AppContent.Instance.PendingLocalLoadUserData.HasActualFullName() ? AppContent.Instance.PendingLocalLoadUserData.FirstName : string.Empty);
			m_Content.ProcessingWelcomeLbl.text = StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_20_PW_PROCESSING_HEADER"), replaceStrings);
			m_Content.ProcessingDescriptionLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_PW_PROCESSING_SUB_HEADER");
			m_Content.ProcessingDidIWinLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_PW_PROCESSING_BODY");

			// Token rain plays only in the processing layout; ClosePrompt stops it with the other
			// systems.
			m_Content.TokenRainParticles.Play();
		}

		void RollTokensTotal(float delay)
		{
			m_Content.TokenFountainParticles.Play();

			// Once started, the right-hand fireworks fire at 1.25 and 1.35 s and the left-hand
			// ones at 2.25 and 2.35 s.
			m_Content.FireWorkParticlesLeft_01.startDelay = 2.25f;
			m_Content.FireWorkParticlesLeft_02.startDelay = 2.35f;
			m_Content.FireWorkParticlesLeft_01.Play();
			m_Content.FireWorkParticlesLeft_02.Play();

			m_Content.FireWorkParticlesRight_01.startDelay = 1.25f;
			m_Content.FireWorkParticlesRight_02.startDelay = 1.35f;
			m_Content.FireWorkParticlesRight_01.Play();
			m_Content.FireWorkParticlesRight_02.Play();

			int totalAmount = 0;
			int commaCount = 0;
			// Counts the local totalAmount from 0 to m_DepositTotal over 1.5 s after the delay;
			// SetId(this) lets DisposeSelf kill it.
			DOTween.To(()=> totalAmount, x=> totalAmount = x, m_DepositTotal, 1.5f)
				.SetDelay(delay)
				.SetEase(Ease.OutQuad)
				.SetId(this)
				.OnUpdate(()=>
				{
					char[] n = totalAmount.ToString().ToCharArray();
					int index = n.Length - 1;

					// commaCount stops the first comma from being re-tinted each update; the
					// second comma check never increments it.
					if(commaCount < 1 && index > 2)
					{
						m_Content.TickerNumberCommas[0].color = m_Content.TickerNumberActiveColor;
						commaCount++;
					}

					if(commaCount < 2 && index > 5)
					{
						m_Content.TickerNumberCommas[1].color = m_Content.TickerNumberActiveColor;
					}
					
					for(int i = 0; i <	 m_Content.TickerNumbers.Count; i++)
					{
						// E.g. 1234 gives index 3, so elements 0 to 3 get '4', '3', '2', '1';
						// digits beyond TickerNumbers.Count are not shown.
						if(i <= index)
						{
							m_Content.TickerNumbers[i].SetNumber(n[index - i].ToString());
						}
					}
				});
		}

		void HandlePlayNowBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			ClosePrompt();
		}

		void HandleDidIWinBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			// Opens on top without clearing this prompt or removing its listeners.
			AppContent.Instance.ContentManager.Show<DidIWinPromptController>(new DidIWinPromptController());
		}

		void HandleCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			ClosePrompt();
		}

		void ClosePrompt()
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");

			// Tokens are added locally only in this state; the today and processing states never
			// change UserData.Tokens here.
			if(m_State == WIN_STATES.PREVIOUS_DAYS_WINS)
				AppContent.Instance.UserData.Tokens += m_DepositTotal;

			m_Content.TokenRainParticles.Stop();
			m_Content.TokenFountainParticles.Stop();
			m_Content.FireWorkParticlesLeft_01.Stop();
			m_Content.FireWorkParticlesLeft_02.Stop();
			m_Content.FireWorkParticlesRight_01.Stop();
			m_Content.FireWorkParticlesRight_02.Stop();

			// Unsubscribing before ClearSelf keeps a second click from crediting tokens twice.
			RemoveListeners();
			ClearSelf();
		}

		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

			// The outro's completion hands off to the base PlayOutComplete.
			m_Content.TransitionManager.StartOurtro().OnComplete(base.PlayOutComplete);
		}		
		
		void AddListeners()
		{
			m_Content.PlayNowBtn.OnClick += HandlePlayNowBtnOnClick;
			m_Content.DidIWinBtn.OnClick += HandleDidIWinBtnOnClick;
			m_Content.CloseBtn.OnClick += HandleCloseBtnOnClick;
		}

		void RemoveListeners()
		{
			m_Content.PlayNowBtn.OnClick -= HandlePlayNowBtnOnClick;
			m_Content.DidIWinBtn.OnClick -= HandleDidIWinBtnOnClick;
			m_Content.CloseBtn.OnClick -= HandleCloseBtnOnClick;
		}

		protected override void DisposeSelf()
		{
			RemoveListeners();
			// Kills the ticker tween by its id so its OnUpdate can no longer touch m_Content once
			// it is nulled below.
			DOTween.Kill(this);

			// With content null, AnimateLights stops touching the lights and only yields each
			// frame.
			m_Content = null;

			if(m_TokenParticleRenderTexture != null)
			{
				// Release frees the texture's GPU resources; each texture is released only once
				// because its field is nulled afterwards.
				m_TokenParticleRenderTexture.Release();
				m_TokenParticleRenderTexture = null;
			}

			if(m_FireWorkParticleRenderTexture != null)
			{
				m_FireWorkParticleRenderTexture.Release();
				m_FireWorkParticleRenderTexture = null;
			}

			base.DisposeSelf();
		}
	}
}
