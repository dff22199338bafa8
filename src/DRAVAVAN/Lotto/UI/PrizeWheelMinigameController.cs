/*
 * Runs one prize wheel session. After the prefab loads, the configured rewards are placed on the
 * wedges. Input handlers are attached only once the panel has slid in. A downward swipe removes
 * the handlers and calls the play service; on success the wheel turns so the winning wedge the
 * server chose stops under the pointer. When the tween completes, chip or token rewards are
 * credited and the win modal opens. When that modal plays out, a granted bonus spin brings input
 * back; otherwise the controller clears itself. m_IsSpinning and m_IsBonusSpin carry state from
 * the swipe to the service reply and on to the modal.
 */
using System;
using System.Collections.Generic;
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
	/// The free prize wheel of the arcade mode, playable once every PrizeWheelResetTime seconds (or
	/// again when the server allows a bonus spin). Swiping down spins it; the server picks the
	/// winning wedge, whose chips are paid (or whose cash prize is shown) in the win modal.
	/// </summary>
	public class PrizeWheelMinigameController : BaseLottoTK2DController
	{
		/// <summary>
		/// The press y minus the release y must reach this many pixels to count as a downward
		/// swipe.
		/// </summary>
		private const float SWIPE_MIN_PIXELS = 20f;
		/// <summary>
		/// Length of the spin tween, which eases out with OutQuad.
		/// </summary>
		private const float SPIN_SECONDS = 4f;
		/// <summary>
		/// Full turns added before the final offset, so every spin rotates at least 5 × 360 = 1800
		/// degrees.
		/// </summary>
		private const int SPIN_TURNS = 5;

		/// <summary>
		/// Raised after a valid swipe, before the service is called.
		/// </summary>
		public event EventHandler OnWheelStartSpinning;

		private PrizeWheelMinigameContent m_Content;
		/// <summary>
		/// The list comes straight from the config, and index i belongs to wedge i. It is used to
		/// label the wedges and to pick the reward that is paid.
		/// </summary>
		private List<RewardVO> m_Rewards;
		private Vector2 m_SwipeStart;
		private bool m_IsSpinning;
		/// <summary>
		/// Starts false and is sent with the next spin request. At the end of each spin it takes
		/// the server's BonusSpinAllowed value.
		/// </summary>
		private bool m_IsBonusSpin;
		/// <summary>
		/// Set only while the win modal is showing, so its play-out handler can be detached later.
		/// </summary>
		private PrizeWheelWinModalController m_WinModal;

		public PrizeWheelMinigameController()
			: base("TK2D MINIGAME", "PrizeWheelMinigame_KProc.prefab", "LibraryCommonAssets", "LibraryPrizeWheel")
		{
		}

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Inserted at index 0 so the loader appears before any other preload command runs.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		/// <summary>
		/// The wedges take the wheel's rewards from the config in order.
		/// </summary>
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<PrizeWheelMinigameContent>();
			m_Rewards = AppContent.Instance.AppData.GamePlayBlastMode.PrizeWheelRewards;

			WheelSegmentElement[] segments = m_Content.Wheel.Segments;
			// Bounded by both lengths: wedges beyond the reward count get no reward data, and
			// rewards beyond the wedge count are ignored.
			for (int i = 0; i < segments.Length && i < m_Rewards.Count; i++)
			{
				segments[i].SetRewardData(m_Rewards[i], 1);
			}

			m_Content.InstructionsLbl.text = "Swipe down to spin!";
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

			Vector3 modalPos = m_Content.ModalTransform.position;
			Vector3 startPos = modalPos;
			// The panel starts one screen height above its laid-out position and eases back down
			// to it.
			startPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.position = startPos;
			// Stops any running tween on the panel so two moves never fight.
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(modalPos, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);

			// The blocker starts fully transparent and fades to 85% black alongside the panel.
			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);
		}

		protected override void InitAfterPlayInComplete()
		{
			// Handlers are attached only after play-in, so touches during the slide do nothing.
			AddListeners();
			AppContent.Instance.TutorialManager.ShowTutorial("PWTutorial01", null, this);
		}

		#region Spin
		private void HandleSwipeAreaOnDown(object _sender, InteractionEventArgs _e)
		{
			// Saved here so the release can measure the swipe distance.
			m_SwipeStart = m_Content.SwipeArea.MouseScreenPosition;
		}

		/// <summary>
		/// Only a downward swipe spins the wheel; a tap does nothing.
		/// </summary>
		private void HandleSwipeAreaOnUp(object _sender, InteractionEventArgs _e)
		{
			// Example: press at y 300 and release at y 250 gives 50, which spins; release at 290
			// gives 10 and an upward swipe gives a negative value, so both are ignored. While a
			// spin runs, no further spin starts.
			if (m_IsSpinning || m_SwipeStart.y - m_Content.SwipeArea.MouseScreenPosition.y < SWIPE_MIN_PIXELS)
			{
				return;
			}

			m_IsSpinning = true;
			// Detaching close as well keeps the panel open until the spin and the modal have
			// finished.
			RemoveListeners();
			AppContent.Instance.AudioManager.Play("LBWHEEL.wav");
			AppContent.Instance.TrackingManager.TrackEvent("PrizeWheel_Spin", null, TrackingConstants.SDK_LOTTO_SET);
			OnWheelStartSpinning.Dispatch(this);

			PlayPrizeWheelMinigameService service = new PlayPrizeWheelMinigameService(AppContent.Instance.UserData.UUID,
				AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_IsBonusSpin);
			service.Call(HandlePlayPrizeWheelSuccess, HandlePlayPrizeWheelFailure);
		}

		private void HandlePlayPrizeWheelSuccess(object _sender, RESTServiceEventArgs _e)
		{
			// The reply can arrive after the controller has closed, when m_Content is already
			// null.
			if (IsDisposed)
			{
				return;
			}

			PlayPrizeWheelMinigameService service = _e.CastService<PlayPrizeWheelMinigameService>();
			int segmentCount = m_Content.Wheel.Segments.Length;
			// Keeps the server index inside the wedge range. With 8 wedges, index 9 becomes 7 and
			// -1 becomes 0.
			int winningIndex = Mathf.Clamp(service.WinningIndex, 0, segmentCount - 1);
			PrizeWheelPrizeVO prize = service.PrizeWheelPrize;
			// Copied to locals so the completion closure does not depend on the service object
			// later.
			bool isBonusSpinAllowed = service.BonusSpinAllowed;

			// Wedge i sits i wedges clockwise from the pointer, so the wheel turns it back under
			// the pointer after the extra full turns.
			Transform wheel = m_Content.Wheel.transform;
			float segmentAngle = 360f / segmentCount;
			float current = Mathf.Repeat(wheel.localEulerAngles.z, 360f);
			float target = winningIndex * segmentAngle;
			// Example with 8 wedges (45 degrees each), the wheel at 30 degrees and winning index
			// 3: target is 135, Repeat(105, 360) is 105, so delta is 1800 + 105 = 1905. With a
			// target of 0 instead, Repeat(-30, 360) is 330, giving 2130. The offset is always 0 to
			// 360 degrees in the same direction.
			float delta = SPIN_TURNS * 360f + Mathf.Repeat(target - current, 360f);

			wheel.DOKill();
			// LocalAxisAdd adds delta to the current angle instead of rotating to an absolute
			// angle, so the extra turns are kept rather than collapsed to the shortest path.
			wheel.DOLocalRotate(new Vector3(0f, 0f, delta), SPIN_SECONDS, RotateMode.LocalAxisAdd)
				.SetEase(Ease.OutQuad)
				.OnComplete(() => HandleSpinComplete(winningIndex, prize, isBonusSpinAllowed));
		}

		private void HandlePlayPrizeWheelFailure(object _sender, RESTServiceEventArgs _e)
		{
			if (IsDisposed)
			{
				return;
			}

			// A failed call re-enables swipe and close. m_IsBonusSpin is left as it was, so a
			// retry sends the same flag. Nothing is paid or timestamped.
			m_IsSpinning = false;
			AddListeners();
			AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
				.AddHeader("ERROR")
				.AddMessage("Unable to sync with server.")
				.AddButton("OK"), null);
		}

		/// <summary>
		/// Pays the wedge and starts the wait for the next free spin, unless the server granted a
		/// bonus spin, which can be spun right away.
		/// </summary>
		private void HandleSpinComplete(int _winningIndex, PrizeWheelPrizeVO _prize, bool _isBonusSpinAllowed)
		{
			m_IsSpinning = false;
			// Kept for two uses: the next spin request, and the branch taken when the modal plays
			// out.
			m_IsBonusSpin = _isBonusSpinAllowed;
			if (!_isBonusSpinAllowed)
			{
				// Stored as UTC ticks, and only when no bonus spin follows.
				AppContent.Instance.UserData.LastPlayedPrizeWheelAt = DateTime.UtcNow.Ticks;
			}

			// An index past the end of the rewards list falls back to a new RewardVO with its
			// default values.
			RewardVO reward = _winningIndex < m_Rewards.Count ? m_Rewards[_winningIndex] : new RewardVO();
			PrizeWheelWinModalDataVO modalData = new PrizeWheelWinModalDataVO();
			modalData.TitleMessage = "Congratulations!";
			modalData.SubTitleMessage = "You won:";
			modalData.Reward = reward;

			// A cash winner credits nothing here; the modal shows the dollar prize and its claim
			// state.
			if (_prize != null && _prize.IsWinner && _prize.Winner != null)
			{
				modalData.Winner = _prize.Winner;
				modalData.WasAutoClaimed = _prize.WasAutoClaimed;
			}
			else if (reward.Type == RewardTypeConstants.REWARD_TYPE_TOKENS)
			{
				// Multiplied by Mod, the same factor the modal uses for the amount it shows, so
				// the credited and displayed amounts match.
				AppContent.Instance.UserData.Tokens += reward.Quantity * modalData.Mod;
			}
			else
			{
				// Every other reward type, chips included, goes through ChangeChips.
				AppContent.Instance.UserData.ChangeChips(reward.Quantity * modalData.Mod);
			}

			m_WinModal = AppContent.Instance.ContentManager.Show(new PrizeWheelWinModalController(modalData), false);
			// Closing the session waits for this handler, which runs after the modal's play-out.
			m_WinModal.OnPlayOutComplete += HandleWinModalPlayOutComplete;
		}

		private void HandleWinModalPlayOutComplete(object _sender, EventArgs _e)
		{
			// Detached before the reference is dropped, so DisposeSelf finds nothing left to
			// remove.
			m_WinModal.OnPlayOutComplete -= HandleWinModalPlayOutComplete;
			m_WinModal = null;

			if (m_IsBonusSpin)
			{
				AddListeners();
			}
			else
			{
				ClearSelf();
			}
		}
		#endregion

		private void HandleCloseBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			// Detached first, so a second press during play-out cannot call ClearSelf again.
			RemoveListeners();
			ClearSelf();
		}

		private void AddListeners()
		{
			m_Content.SwipeArea.OnDown += HandleSwipeAreaOnDown;
			m_Content.SwipeArea.OnUp += HandleSwipeAreaOnUp;
			m_Content.CloseBtn.OnPressed += HandleCloseBtnOnPressed;
		}

		private void RemoveListeners()
		{
			m_Content.SwipeArea.OnDown -= HandleSwipeAreaOnDown;
			m_Content.SwipeArea.OnUp -= HandleSwipeAreaOnUp;
			m_Content.CloseBtn.OnPressed -= HandleCloseBtnOnPressed;
		}

		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

			Vector3 endPos = m_Content.ModalTransform.position;
			// Slides one screen height down; PlayOutComplete runs when the move finishes.
			endPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(endPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void DisposeSelf()
		{
			// m_Content is null if disposal happens before the prefab loaded, or if it already
			// ran.
			if (m_Content != null)
			{
				RemoveListeners();
				m_Content.ModalTransform.DOKill();
				m_Content.BlockerSprite.DOKill();
				// Killing the wheel tween stops its completion from calling HandleSpinComplete
				// after disposal.
				m_Content.Wheel.transform.DOKill();
				m_Content = null;
			}

			if (m_WinModal != null)
			{
				// Only needed if the controller is disposed while the win modal is still up.
				m_WinModal.OnPlayOutComplete -= HandleWinModalPlayOutComplete;
				m_WinModal = null;
			}

			// Drops outside subscribers so they are not kept alive by this controller.
			OnWheelStartSpinning = null;
			base.DisposeSelf();
		}
	}
}
