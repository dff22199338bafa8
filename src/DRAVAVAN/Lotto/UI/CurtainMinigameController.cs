/*
 * Runs the curtain jackpot reveal. At load, both curtains sit at the start point, the amount is
 * scaled to zero and the buttons are hidden. After the modal lands, the swipe area, Rules and
 * Facts go live and the tutorial is offered. The first touch on the swipe area fills in and
 * credits the prize. A DOTween sequence then parts the curtains and scales the amount in. When the
 * sequence ends, Continue appears, with Claim beside it for unclaimed cash. Continue removes every
 * listener and closes the modal.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// The jackpot shot after five matched numbers: a swipe pulls the curtains back and reveals the
	/// prize the server drew, cash (claimed through its claim page unless already claimed) or chips.
	/// </summary>
	public class CurtainMinigameController : BaseLottoTK2DController
	{
		private CurtainMinigameDataVO m_DataVO;
		private CurtainMinigameContent m_Content;
		/// <summary>
		/// Guards RevealPrize so the prize is credited once.
		/// </summary>
		private bool m_IsRevealed;

		public CurtainMinigameController(CurtainMinigameDataVO _data)
			: base("TK2D MINIGAME", "CurtainMinigame_KProc.prefab", "LibraryCommonAssets", "LibraryCurtainMinigameAssets")
		{
			m_DataVO = _data;
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<CurtainMinigameContent>();

			// Both curtains start at the same point and part to their own end points in
			// RevealPrize.
			m_Content.CurtainLeft.position = m_Content.CurtainStartTransform.position;
			m_Content.CurtainRight.position = m_Content.CurtainStartTransform.position;
			m_Content.HeaderLbl.text = "JACKPOT CHANCE!";
			m_Content.SubHeaderLbl.text = "You matched 5 numbers!";
			m_Content.PullBackLbl.text = "Swipe to pull back the curtain!";
			m_Content.ClaimLbl.text = "CLAIM";
			m_Content.ContinueLbl.text = "CONTINUE";
			m_Content.RulesLbl.text = "Rules";
			m_Content.FactsLbl.text = "Facts";
			m_Content.DisclaimerLbl.text = string.Empty;
			// Scale zero keeps the amount hidden until the reveal scales it to 1.
			m_Content.AmountAnim.localScale = Vector3.zero;
			m_Content.ClaimBtn.gameObject.SetActive(false);
			m_Content.ContinueBtn.gameObject.SetActive(false);
			m_Content.IWEIcon.SetActive(false);
			m_Content.AmountChipIcon.gameObject.SetActive(false);
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

			Vector3 modalPos = m_Content.ModalTransform.position;
			Vector3 startPos = modalPos;
			startPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.position = startPos;
			m_Content.ModalTransform.DOKill();
			// Same entrance as the other modals: it starts one screen height above, drops in 0.5 s
			// with OutBack, and the blocker fades to 85%.
			m_Content.ModalTransform.DOMove(modalPos, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);

			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);
		}

		protected override void InitAfterPlayInComplete()
		{
			// Listeners are attached only after the modal has landed, so a touch during the slide
			// does nothing.
			m_Content.SwipeInteractionArea.OnDown += HandleSwipeAreaOnDown;
			m_Content.rulesBtn.OnPressed += HandleRulesBtnOnPressed;
			m_Content.factsBtn.OnPressed += HandleFactsBtnOnPressed;
			AppContent.Instance.TutorialManager.ShowTutorial("M5Tutorial02", "M5Tutorial01", this);
		}

		private void HandleSwipeAreaOnDown(object _sender, InteractionEventArgs _e)
		{
			// OnDown fires on touch, so any press on the area reveals the prize; unsubscribing
			// keeps later touches from repeating it.
			m_Content.SwipeInteractionArea.OnDown -= HandleSwipeAreaOnDown;
			RevealPrize();
		}

		private void RevealPrize()
		{
			if (m_IsRevealed)
			{
				return;
			}

			m_IsRevealed = true;
			AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
			m_Content.PullBackLbl.gameObject.SetActive(false);

			CurtainPrizeVO prize = m_DataVO.CurtainPrize;
			// Cash needs IsWinner and the full Winner.Prize chain. Anything else counts as a chip
			// prize, so a winner without prize data shows ChipAmount.
			bool isCash = prize.IsWinner && prize.Winner != null && prize.Winner.Prize != null;
			if (isCash)
			{
				// N0 prints a whole number with group separators; 25000 shows as $25,000 in an
				// English culture.
				m_Content.AmountLbl.text = "$" + prize.Winner.Prize.DollarValue.ToString("N0");
				m_Content.IWEIcon.SetActive(true);
			}
			else
			{
				m_Content.AmountLbl.text = prize.ChipAmount.ToString("N0");
				m_Content.AmountChipIcon.gameObject.SetActive(true);
				// Chips are credited when the curtain opens, before the animation; cash is not
				// added to the user here.
				AppContent.Instance.UserData.ChangeChips(prize.ChipAmount);
			}

			Sequence reveal = DOTween.Sequence();
			reveal.Insert(0f, m_Content.CurtainLeft.DOMove(m_Content.CurtainEndLeftTransform.position, m_Content.CURTAIN_MOVE_TIME).SetEase(Ease.OutQuad));
			reveal.Insert(0f, m_Content.CurtainRight.DOMove(m_Content.CurtainEndRightTransform.position, m_Content.CURTAIN_MOVE_TIME).SetEase(Ease.OutQuad));
			// The curtains move together from time 0, and the amount starts scaling when they
			// stop. With CURTAIN_MOVE_TIME 1, the sequence takes 1.5 s.
			reveal.Insert(m_Content.CURTAIN_MOVE_TIME, m_Content.AmountAnim.DOScale(1f, 0.5f).SetEase(Ease.OutBack));
			// isCash and prize are captured by the lambda; auto-claimed cash gets Continue alone,
			// like chips.
			reveal.OnComplete(() => ShowPrizeButtons(isCash && !prize.WasAutoClaimed));
			m_Content.StarParticles.Play();
		}

		/// <summary>
		/// A cash prize that still has to be claimed offers the claim page before continuing.
		/// </summary>
		private void ShowPrizeButtons(bool _mustClaim)
		{
			AppContent.Instance.AudioManager.Play("LBWINMU1.wav");
			m_Content.ClaimBtn.gameObject.SetActive(_mustClaim);
			m_Content.ContinueBtn.gameObject.SetActive(true);
			// Both handlers are attached even when Claim is hidden.
			m_Content.ClaimBtn.OnPressed += HandleClaimBtnOnPressed;
			m_Content.ContinueBtn.OnPressed += HandleContinueBtnOnPressed;
		}

		private void HandleClaimBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			ClaimInfoVO claim = m_DataVO.CurtainPrize.Winner.Prize.ClaimInformation;
			if (claim != null)
			{
				// Claim leaves the modal open, so the player can claim first and then continue.
				AppContent.Instance.ShowPrime31Webview(claim.ClaimURL, true);
			}
		}

		private void HandleContinueBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			// Removing every listener first stops Rules, Facts and Claim from acting during the
			// slide out.
			RemoveListeners();
			ClearSelf();
		}

		private void HandleRulesBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.ShowPrime31Webview(AppContent.Instance.AppData.Config.RulesBaseURL, true);
		}

		private void HandleFactsBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.ShowPrime31Webview(AppContent.Instance.AppData.Config.FactsBaseURL, true);
		}

		private void RemoveListeners()
		{
			m_Content.SwipeInteractionArea.OnDown -= HandleSwipeAreaOnDown;
			m_Content.rulesBtn.OnPressed -= HandleRulesBtnOnPressed;
			m_Content.factsBtn.OnPressed -= HandleFactsBtnOnPressed;
			m_Content.ClaimBtn.OnPressed -= HandleClaimBtnOnPressed;
			m_Content.ContinueBtn.OnPressed -= HandleContinueBtnOnPressed;
		}

		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

			Vector3 endPos = m_Content.ModalTransform.position;
			endPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(endPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void DisposeSelf()
		{
			if (m_Content != null)
			{
				// Removing handlers that are not attached does nothing, so a second removal after
				// Continue changes nothing.
				RemoveListeners();
				m_Content.ModalTransform.DOKill();
				m_Content.BlockerSprite.DOKill();
				m_Content = null;
			}

			m_DataVO = null;
			base.DisposeSelf();
		}
	}
}
