/*
 * Shows the daily-streak chips prompt. At load, each day ball gets its label, whether it is lit
 * and a start delay, and only today's ball keeps the chip amount. After the modal drops in, every
 * ball plays Show and Collect is wired. Collect credits TotalChipsAwarded locally, tracks the
 * event, tells the server and closes the prompt. A failed server claim ends in a fatal error.
 */
using System;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Net;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Welcomes a returning player to the arcade mode with the chips of their daily streak. The
	/// balls up to today light up one after the other; Collect credits the chips once and claims
	/// the bonus with the server.
	/// </summary>
	public class DailyRewardsPromptController : BaseLottoTK2DController
	{
		/// <summary>
		/// Seconds between the start of one ball and the next; the ball at index 4 starts 1.2 s
		/// after the first.
		/// </summary>
		private const float BALL_DELAY_STEP = 0.3f;

		private DailyRewardsPromptDataVO m_DataVO;
		private DailyRewardsPromptContent m_Content;
		/// <summary>
		/// Guards RewardUser so the chips are credited once.
		/// </summary>
		private bool m_HasRewarded;

		public DailyRewardsPromptController(DailyRewardsPromptDataVO _data)
			: base("TK2D PROMPT", "DailyRewardsPrompt_KProc.prefab", "LibraryCommonAssets", "LibraryDailyRewardsPromptAssets")
		{
			m_DataVO = _data;
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		/// <summary>
		/// A streak longer than the balls keeps the last ball as today.
		/// </summary>
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<DailyRewardsPromptContent>();

			// Zero-based index of today. With 7 balls, DaysReturned 3 gives 2 (balls 0 to 2 lit),
			// 10 gives 6 and 0 gives 0.
			int today = Mathf.Clamp(m_DataVO.DaysReturned, 1, m_Content.DayBalls.Length) - 1;
			for (int i = 0; i < m_Content.DayBalls.Length; i++)
			{
				DailyRewardBallElement ball = m_Content.DayBalls[i];
				ball.DayLbl.text = "DAY " + (i + 1);
				ball.ActiveDayLbl.text = ball.DayLbl.text;
				// Balls up to and including today are lit; each ball receives the full total.
				ball.SetData(m_DataVO.TotalChipsAwarded, i <= today, i * BALL_DELAY_STEP);
				if (i != today)
				{
					// Blanking every other ball leaves the amount on today's ball alone.
					ball.ChipsLbl.text = string.Empty;
				}
			}

			// Exactly 1 reads as a welcome; any other value, 0 included, reads as a streak count.
			m_Content.TitleLbl.text = m_DataVO.DaysReturned == 1 ? "Welcome back!" : m_DataVO.DaysReturned + " days in a row!";
			m_Content.TotalChipsLbl.text = m_DataVO.TotalChipsAwarded.ToString("N0");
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
			m_Content.ModalTransform.DOMove(modalPos, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);

			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);
		}

		protected override void InitAfterPlayInComplete()
		{
			for (int i = 0; i < m_Content.DayBalls.Length; i++)
			{
				m_Content.DayBalls[i].Show();
			}

			// Collect is wired after the balls start, not at load, so it cannot be pressed during
			// the entrance.
			m_Content.CollectBtn.OnPressed += HandleCollectBtnOnPressed;
		}

		private void HandleCollectBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			// Unsubscribing first keeps a double press from running twice.
			m_Content.CollectBtn.OnPressed -= HandleCollectBtnOnPressed;
			AppContent.Instance.AudioManager.Play("LBCHIP2.wav");

			RewardUser();
			ClearSelf();
		}

		private void RewardUser()
		{
			if (m_HasRewarded)
			{
				return;
			}

			m_HasRewarded = true;
			// Chips are added before the server answers. The success callback is null, so nothing
			// waits on the reply.
			AppContent.Instance.UserData.ChangeChips(m_DataVO.TotalChipsAwarded);
			AppContent.Instance.TrackingManager.TrackEvent("BlastMode_DailyBonusCollect", null, TrackingConstants.SDK_LOTTO_SET);

			ClaimDailyBonusService service = new ClaimDailyBonusService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress);
			service.Call(null, HandleClaimDailyBonusFailure);
		}

		private void HandleClaimDailyBonusFailure(object _sender, RESTServiceEventArgs _e)
		{
			// Uses only AppContent and the event args, so it still works after the prompt has been
			// cleared.
			AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR").AddMessage("Unable to sync with server."), _e.Service.DebugLog, _e.Service.CalledURL, "HandleClaimDailyBonusFailure");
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
				m_Content.CollectBtn.OnPressed -= HandleCollectBtnOnPressed;
				m_Content.ModalTransform.DOKill();
				m_Content.BlockerSprite.DOKill();
				m_Content = null;
			}

			m_DataVO = null;
			base.DisposeSelf();
		}
	}
}
