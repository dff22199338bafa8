/*
 * Displays a PrizeWheelWinModalDataVO. After the prefab loads, it fills the labels, turns on at
 * most one icon and formats the amount. The panel and blocker then animate in while a star burst
 * rotates endlessly. Collect and Claim are wired only after play-in. Collect detaches both buttons
 * and clears the modal; Claim opens the prize's claim URL in a webview and leaves the modal open.
 * Disposal stops every tween this class started, the endless star burst included.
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
	/// Tells the player what they won: chips or tokens (quantity times Mod), or a cash prize of a
	/// winner, which can be claimed from here unless it was claimed already. Whoever shows it pays
	/// the reward; the modal only shows it.
	/// </summary>
	public class PrizeWheelWinModalController : BaseLottoTK2DController
	{
		private PrizeWheelWinModalDataVO m_DataVO;
		private PrizeWheelWinModalContent m_Content;

		/// <summary>
		/// The content group defaults to "TK2D PROMPT", and callers may pass another.
		/// </summary>
		public PrizeWheelWinModalController(PrizeWheelWinModalDataVO _data, string _contentGroupID = "TK2D PROMPT")
			: base(_contentGroupID, "PrizeWheelWinModal_KProc.prefab", "LibraryCommonAssets", "LibraryPrizeWheel")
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

			m_Content = GetContent<PrizeWheelWinModalContent>();
			m_Content.TitleLbl.text = m_DataVO.TitleMessage;
			m_Content.SubTitleLbl.text = m_DataVO.SubTitleMessage;

			// Cash needs both a Winner and its Prize. A Winner without a Prize falls back to the
			// reward's own type.
			bool isCash = m_DataVO.Winner != null && m_DataVO.Winner.Prize != null;
			// Substituting the cash type keeps both the chip and the token icon off for cash
			// prizes.
			int rewardType = isCash ? RewardTypeConstants.REWARD_TYPE_CASH : m_DataVO.Reward.Type;
			m_Content.ChipIcon.SetActive(rewardType == RewardTypeConstants.REWARD_TYPE_CHIPS);
			m_Content.TokenIcon.SetActive(rewardType == RewardTypeConstants.REWARD_TYPE_TOKENS);
			m_Content.CashIcon.SetActive(isCash);
			// Example: Quantity 250 with Mod 2 shows "500"; a DollarValue of 1000 shows "$1,000"
			// under an English culture. N0 follows the current culture's separators.
			m_Content.AmountLbl.text = isCash ? "$" + m_DataVO.Winner.Prize.DollarValue.ToString("N0") : (m_DataVO.Reward.Quantity * m_DataVO.Mod).ToString("N0");

			// Hidden when already auto-claimed. Its handler is still attached after play-in, but a
			// hidden button is not pressed.
			m_Content.ClaimBtn.gameObject.SetActive(isCash && !m_DataVO.WasAutoClaimed);
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWINMU1.wav");

			Vector3 modalPos = m_Content.ModalTransform.position;
			Vector3 startPos = modalPos;
			startPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.position = startPos;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(modalPos, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);

			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);

			m_Content.StarBurst.DOKill();
			// Turns -360 degrees every 8 seconds at constant speed; a loop count of -1 repeats
			// forever, so only DOKill stops it.
			m_Content.StarBurst.DOLocalRotate(new Vector3(0f, 0f, -360f), 8f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
		}

		protected override void InitAfterPlayInComplete()
		{
			m_Content.CollectBtn.OnPressed += HandleCollectBtnOnPressed;
			m_Content.ClaimBtn.OnPressed += HandleClaimBtnOnPressed;
		}

		private void HandleClaimBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			ClaimInfoVO claim = m_DataVO.Winner.Prize.ClaimInformation;
			// Without claim information, the press only plays the sound.
			if (claim != null)
			{
				AppContent.Instance.ShowPrime31Webview(claim.ClaimURL, true);
			}
		}

		private void HandleCollectBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			// Detached first, so further presses during play-out do nothing.
			RemoveListeners();
			ClearSelf();
		}

		private void RemoveListeners()
		{
			m_Content.CollectBtn.OnPressed -= HandleCollectBtnOnPressed;
			m_Content.ClaimBtn.OnPressed -= HandleClaimBtnOnPressed;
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
				RemoveListeners();
				m_Content.ModalTransform.DOKill();
				m_Content.BlockerSprite.DOKill();
				// Required because the looping star burst never completes on its own.
				m_Content.StarBurst.DOKill();
				m_Content = null;
			}

			m_DataVO = null;
			base.DisposeSelf();
		}
	}
}
