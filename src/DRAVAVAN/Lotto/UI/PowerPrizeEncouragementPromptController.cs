/*
 * Shows a prompt reminding the player of their chosen power-prize number and waits for Continue.
 * After the prefab loads, it fills the copy from the locale manager and either shows the first
 * selected number in config colours or hides the number image and centres the logo. Listeners
 * attach only after the play-in completes. Continue tracks the event, stores the number as a user
 * attribute, plays a sound, runs the completion callback and clears the prompt.
 */
using System;
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.UGUI.Controls;
using UnityEngine.UI;
using TMPro;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Game.LottoCards;

namespace DRAVAVAN.Lotto.UI
{
	public class PowerPrizeEncouragementPromptController : AbstractPromptController
	{
		private PowerPrizeEncouragementPromptContent m_Content;
		private LottoNumberManager m_PowerPrizeNumberManager;
		private LottoCardConfigVO m_ConfigVO;
		private Action m_OnComplete;
		private int m_PowerPrizeNumber;

		/// <summary>
		/// The three library names are passed to the base constructor along with the prefab name.
		/// </summary>
		public PowerPrizeEncouragementPromptController(LottoNumberManager powerPrizeNumberManager, LottoCardConfigVO configVO, Action onComplete)
			: base("UGUI PROMPT",
				   "PowerPrizeEncouragementPrompt_KProc.prefab",
				   new string[] { "LibraryGenericErrorAssets", 
								  "LibraryViewLottoCardsDefaultAssets",
								  "LibraryRewardErrorAssets" })
		{
			m_PowerPrizeNumberManager = powerPrizeNumberManager;
			m_ConfigVO = configVO;
			m_OnComplete = onComplete;
		}

		/// <summary>
		/// Empty: this prompt preloads nothing beyond what the base loads.
		/// </summary>
		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<PowerPrizeEncouragementPromptContent>();

			ContentVisuals = m_Content.Visuals;

			// The content's own height is taken as the screen height for the base controller.
			ScreenHeight = m_Content.GetComponent<RectTransform>().sizeDelta.y;

			//populate content
			m_Content.InfoLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_MESSAGE");
			m_Content.ContinueBtnLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_LOTTO_CARDS_TUTORIAL_BUTTON_OKAY");

			//set power number
			if (m_PowerPrizeNumberManager.GetSelectedNumbers().Count > 0)
			{
				// Only the first selected number is used, even if several are selected.
				m_PowerPrizeNumber = m_PowerPrizeNumberManager.GetSelectedNumbers()[0].Number;
				m_Content.PowerNumberLbl.text = m_PowerPrizeNumber.ToString();
				m_Content.PowerNumberBallImage.color = m_ConfigVO.BallColorNormal;
				// The shared material is swapped in before its face and underlay colours are set
				// from the config.
				m_Content.PowerNumberLbl.fontSharedMaterial = m_Content.PowerBallMaterial;

				m_Content.PowerBallMaterial.SetColor("_FaceColor", m_ConfigVO.PPFontColorNormalFace);
				m_Content.PowerBallMaterial.SetColor("_UnderlayColor", m_ConfigVO.PPFontColorNormalOutline);
			}
			else
			{
				m_Content.PowerNumberImage.gameObject.SetActive(false);

				Vector2 pos = m_Content.PowerNumberLogo.anchoredPosition;
				// With the number image hidden, the logo moves to x = 0, its anchor's centre.
				pos.x = 0f;
				m_Content.PowerNumberLogo.anchoredPosition = pos;

			}
		}

		override protected void PlayIn()
		{
			base.PlayIn();
		}

		override protected void InitAfterPlayInComplete()
		{
			AddListeners();
		}

		private void HandleContinueBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			// If no number was selected, m_PowerPrizeNumber is still 0, so "0" is stored as
			// LAST_POWER_NUMBER.
			AppContent.Instance.TrackingManager.TrackEvent("POWER_NUMBER_PICKED", null, TrackingConstants.SDK_LOTTO_SET);

			AppContent.Instance.LeanplumManager.SetUserAttribute("LAST_POWER_NUMBER", m_PowerPrizeNumber.ToString());

			//play button sound
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");

			//unitialize
			RemoveListeners();

			//Run complete action
			if (m_OnComplete != null)
			{
				m_OnComplete();
			}

			//clear self
			ClearSelf();
		}

		private void AddListeners()
		{
			m_Content.ContinueBtn.OnClick += HandleContinueBtnOnClick;
		}

		private void RemoveListeners()
		{
			m_Content.ContinueBtn.OnClick -= HandleContinueBtnOnClick;
		}

		override protected void DisposeSelf()
		{
			// Safe to repeat after the click handler already removed it, because removing an
			// absent delegate does nothing in C#.
			RemoveListeners();
			m_Content = null;
			m_ConfigVO = null;
			m_PowerPrizeNumberManager = null;
			m_OnComplete = null;

			base.DisposeSelf();
		}
	}
}
