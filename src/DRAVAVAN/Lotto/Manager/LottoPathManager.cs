using System;
using Altetia.Content;
using Altetia.Net;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Game.LottoCards;
using DRAVAVAN.Lotto.Game.PowerBall;
using DRAVAVAN.Lotto.Game.PrizeWheel;
using DRAVAVAN.Lotto.Game.ScratchCard;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;
using DRAVAVAN.LottoBlast.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.Manager
{
	/// <summary>
	/// Keeps the state of the daily lotto path (whether cards can be played, day or night, the
	/// power prize, the progress bar) and runs its games: each step the server hands out is shown
	/// as its game screen, and once it is played the progress is reloaded and the step the reload
	/// hands out follows, or the main menu when none is left.
	/// </summary>
	public class LottoPathManager : Altetia.Core.KAbstractDisposable
	{
		/// <summary>
		/// Path step types as the server names them in the element's "type".
		/// </summary>
		public const string GAME_TYPE_LOTTO_CARD = "LottoCard";
		public const string GAME_TYPE_SCRATCH_CARD = "ScratchCard";
		public const string GAME_TYPE_PRIZE_WHEEL = "PrizeWheel";
		public const string GAME_TYPE_MESSAGE = "Message";
		public const string GAME_TYPE_POWER_BALL = "PowerBall";

		private const string TIME_OF_DAY_DAYTIME = "Daytime";
		/// <summary>
		/// Wait before checking again when the path is closed and the server gives no later play
		/// time, so the main menu countdown does not ask the server every frame.
		/// </summary>
		private const float RECHECK_SECONDS = 60f;

		#region Events
		public event EventHandler OnAvailabilityChange;
		public event EventHandler OnPathProgressUpdated;
		#endregion

		#region Members
		private long m_NextPlayTime;
		private bool m_IsChecking;
		private bool m_IsBonusPlayAllowed;
		/// <summary>
		/// The step the reload after a played game handed out, shown once that game has played out.
		/// </summary>
		private LottoPathElementDataVO m_NextElement;
		#endregion

		public LottoPathManager()
		{
		}

		#region Properties
		public bool IsPathActive { get; private set; }

		public bool IsDaytime { get; private set; }

		public double PowerPrizeAmount { get; private set; }

		/// <summary>
		/// The schedule of the step being played; positive only for a step asked for by schedule
		/// (a deeplink or promo), which has no progress bar of its own.
		/// </summary>
		public int PathGameScheduleId { get; private set; }

		public ProgressBarVO ProgressBar { get; private set; }

		/// <summary>
		/// Seconds until the next card can be played, 0 when it can be played now.
		/// </summary>
		public float SecondsUntilCanPlay
		{
			get
			{
				long ticks = m_NextPlayTime - DateTime.UtcNow.Ticks;
				return ticks > 0 ? (float)ticks / TimeSpan.TicksPerSecond : 0f;
			}
		}
		#endregion

		#region Availability
		/// <summary>
		/// Asks the server whether the path is open. OnAvailabilityChange is raised once the answer
		/// (or a failure) arrives; a check already running answers for this call too.
		/// </summary>
		public void CheckLottoPath()
		{
			if (m_IsChecking)
			{
				return;
			}

			m_IsChecking = true;
			CheckLottoPathService service = new CheckLottoPathService(AppContent.Instance.UserData.UUID);
			service.Call(HandleCheckLottoPathSuccess, HandleCheckLottoPathFailure);
		}

		private void HandleCheckLottoPathSuccess(object _sender, RESTServiceEventArgs _e)
		{
			CheckLottoPathSRVO vo = _e.CastService<CheckLottoPathService>().CheckLottoPathVO;

			IsPathActive = vo.IsLottoPathActive;
			IsDaytime = vo.TimeOfDay == TIME_OF_DAY_DAYTIME;
			PowerPrizeAmount = vo.PowerPrizeValue;
			m_NextPlayTime = vo.NextPlayTime;

			FinishCheck();
		}

		private void HandleCheckLottoPathFailure(object _sender, RESTServiceEventArgs _e)
		{
			FinishCheck();
		}

		private void FinishCheck()
		{
			m_IsChecking = false;

			if (!IsPathActive && m_NextPlayTime <= DateTime.UtcNow.Ticks)
			{
				m_NextPlayTime = DateTime.UtcNow.AddSeconds(RECHECK_SECONDS).Ticks;
			}

			OnAvailabilityChange.Dispatch(this);
		}
		#endregion

		#region Path Games
		/// <summary>
		/// Loads and shows a path step: the next one when both ids are 0, else the given set item
		/// or schedule.
		/// </summary>
		public void ShowLottoPath(int _pathGameSetItemId, int _pathGameScheduleId)
		{
			AppContent.Instance.GenericLoader.ShowLoader("LOADING", () =>
			{
				LoadLottoPathService service = new LoadLottoPathService(AppContent.Instance.UserData.UUID,
					AppContent.Instance.PendingLocalLoadUserData.EmailAddress, _pathGameSetItemId, _pathGameScheduleId);
				service.Call((_sender, _e) => HandleLoadLottoPathSuccess(_e, _pathGameScheduleId), HandleLoadLottoPathFailure);
			});
		}

		/// <summary>
		/// Plays the bonus scratch card of the main menu, which unlocks again after the configured
		/// reset time.
		/// </summary>
		public void ShowBonusScratchCard()
		{
			AppContent.Instance.GenericLoader.ShowLoader("LOADING", () =>
			{
				LoadBonusScratchGameService service = new LoadBonusScratchGameService(AppContent.Instance.UserData.UUID,
					AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_IsBonusPlayAllowed);
				service.Call(HandleLoadBonusScratchGameSuccess, HandleLoadLottoPathFailure);
			});
		}

		private void HandleLoadLottoPathSuccess(RESTServiceEventArgs _e, int _pathGameScheduleId)
		{
			LoadLottoPathSRVO data = _e.CastService<LoadLottoPathService>().LoadLottoPathData;
			PathGameScheduleId = _pathGameScheduleId;
			UpdateProgress(data);

			if (!ShowUnseenPartialWins(() => ShowLoadedPath(data)))
			{
				ShowLoadedPath(data);
			}
		}

		private void ShowLoadedPath(LoadLottoPathSRVO _data)
		{
			if (_data.HadIWEError)
			{
				ShowPathError("This game is not available right now. Please try again later.");
			}
			else if (_data.Element == null)
			{
				// Nothing left to play today: the menu shows the countdown to the next cards.
				IsPathActive = false;
				AppContent.Instance.GenericLoader.HideLoader(null, true);
				ShowMainMenu();
				CheckLottoPath();
			}
			else
			{
				ShowPathGame(_data.Element);
			}
		}

		/// <summary>
		/// Shows the partial wins the path's data holds (awarded, or still being processed) that the
		/// player has not seen on this device, and saves them as seen. The prompt's play-now button
		/// goes on into the path; its other ways out go back to the main menu.
		/// </summary>
		private bool ShowUnseenPartialWins(Action _goOn)
		{
			PartialWinDataVO partialWin = AppContent.Instance.PendingLocalLoadUserData.PartialWinData;
			PartialWinStorageVO seen = AppContent.Instance.LastPartialWinStorage;
			if (partialWin == null || seen == null || !(partialWin.ArePartialWinsAwarded || partialWin.ArePartialWinsStillBeingProcessed))
			{
				return false;
			}

			if (seen.PartialWinDay != partialWin.PartialWinDay)
			{
				seen.PartialWinDay = partialWin.PartialWinDay;
				seen.HasSeenAwarded = false;
				seen.HasSeenProcessing = false;
			}
			else if (partialWin.ArePartialWinsAwarded ? seen.HasSeenAwarded : seen.HasSeenProcessing)
			{
				return false;
			}

			seen.HasSeenAwarded |= partialWin.ArePartialWinsAwarded;
			seen.HasSeenProcessing |= partialWin.ArePartialWinsStillBeingProcessed;
			new SaveLocalPartialWinsCommand(seen).Execute();

			PartialWinPromptController prompt = AppContent.Instance.ContentManager.Show(new PartialWinPromptController(partialWin));
			prompt.OnPlayOutComplete += (_sender, _e) =>
			{
				if (prompt.GoIntoLottoPathGame)
				{
					_goOn();
				}
				else
				{
					// The menu played its outro on the tap that loaded the path, so it shows anew.
					AppContent.Instance.ContentManager.Show(new ViewMainMenuController(), true);
				}
			};
			return true;
		}

		private void HandleLoadBonusScratchGameSuccess(object _sender, RESTServiceEventArgs _e)
		{
			LoadLottoPathSRVO data = _e.CastService<LoadBonusScratchGameService>().LoadLottoPathData;
			PathGameScheduleId = 0;

			if (data.HadIWEError || data.Element == null)
			{
				ShowPathError("The bonus scratch card is not available right now. Please try again later.");
				return;
			}

			AppContent.Instance.UserData.LastPlayedScratchCardsAt = DateTime.UtcNow.Ticks;
			ShowProgressBarHUD();
			ShowScratchCard(data.Element);
		}

		private void HandleLoadLottoPathFailure(object _sender, RESTServiceEventArgs _e)
		{
			ShowPathError("Unable to load the game. Please check your connection and try again.");
		}

		private void ShowPathGame(LottoPathElementDataVO _element)
		{
			Debug.Log("[Lotto Path Manager] - Showing path step " + _element.Type + " (" + _element.Name + ")");
			ShowProgressBarHUD();

			switch (_element.Type)
			{
				case GAME_TYPE_LOTTO_CARD:
					ViewLottoCardsController cards = AppContent.Instance.ContentManager.Show(new ViewLottoCardsController(_element), false);
					cards.OnComplete += HandlePathGameComplete;
					cards.OnPlayOutComplete += HandlePathGamePlayOutComplete;
					if (AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_GUEST)
					{
						AppContent.Instance.ContentManager.Show(new LottoPathRegistrationModalController(), false);
					}
					break;

				case GAME_TYPE_SCRATCH_CARD:
					ShowScratchCard(_element);
					break;

				case GAME_TYPE_PRIZE_WHEEL:
					ViewPrizeWheelController wheel = AppContent.Instance.ContentManager.Show(new ViewPrizeWheelController(new ViewPrizeWheelInitData { LottoPathData = _element }), false);
					wheel.OnPlayOutComplete += HandlePathGamePlayOutComplete;
					break;

				case GAME_TYPE_MESSAGE:
					ShowPathMessage(_element);
					break;

				case GAME_TYPE_POWER_BALL:
					ViewPowerBallController powerBall = AppContent.Instance.ContentManager.Show(new ViewPowerBallController(new ViewPowerBallInitData { LottoPathData = _element }), false);
					powerBall.OnComplete += HandlePathGameComplete;
					powerBall.OnPlayOutComplete += HandlePathGamePlayOutComplete;
					break;

				default:
					ShowPathError("This game is not available right now. Please try again later.");
					break;
			}
		}

		private void ShowScratchCard(LottoPathElementDataVO _element)
		{
			ViewScratchCardController scratchCard = ViewScratchCardController.ShowGame(new ViewScratchCardInitData { LottoPathData = _element });
			scratchCard.OnComplete += HandlePathGameComplete;
			scratchCard.OnPlayOutComplete += HandlePathGamePlayOutComplete;
		}

		/// <summary>
		/// A message step shows its copy; its reward, if any, is claimed with the button. A tokens
		/// reward is the path's end: it is claimed at once and the great job modal credits it.
		/// </summary>
		private void ShowPathMessage(LottoPathElementDataVO _element)
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			if (_element.MessageRewardType == RewardTypeConstants.REWARD_TYPE_TOKENS)
			{
				ClaimPathMessage(_element, () =>
				{
					GreatJobModalController modal = AppContent.Instance.ContentManager.Show(
						new GreatJobModalController(new LoadLottoPathSRVO { Element = _element }, GreatJobDataVO.Create().ShowTokens()));
					modal.OnPlayOutComplete += (_sender, _e) => ShowMainMenu();
				});
				return;
			}

			AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
				.AddHeader(_element.MessageHeader)
				.AddMessage(_element.MessageBody)
				.AddButton(string.IsNullOrEmpty(_element.MessageButton) ? "OK" : _element.MessageButton, () => ClaimPathMessage(_element, ShowMainMenu)), null);
		}

		private void ClaimPathMessage(LottoPathElementDataVO _element, Action _onClaimed)
		{
			PlayLottoPathBonusGameService service = new PlayLottoPathBonusGameService(AppContent.Instance.UserData.UUID,
				AppContent.Instance.PendingLocalLoadUserData.EmailAddress, _element.SetItemID);
			service.Call((_sender, _e) =>
			{
				if (_element.MessageRewardType == RewardTypeConstants.REWARD_TYPE_CHIPS)
				{
					AppContent.Instance.UserData.ChangeChips(_element.MessageRewardQuantity);
				}
				RefreshPathProgress();
				_onClaimed();
			}, HandleLoadLottoPathFailure);
		}

		private void HandlePathGameComplete(object _sender, EventArgs _e)
		{
			RefreshPathProgress();
		}

		private void HandlePathGamePlayOutComplete(object _sender, EventArgs _e)
		{
			((AbstractContentController)_sender).OnPlayOutComplete -= HandlePathGamePlayOutComplete;
			LottoPathElementDataVO next = m_NextElement;
			m_NextElement = null;
			if (next != null)
			{
				ShowPathGame(next);
			}
			else
			{
				ShowMainMenu();
			}
		}

		/// <summary>
		/// Reloads the path after a step was played, so the progress bar and the availability
		/// follow the server; the step it hands out comes next.
		/// </summary>
		private void RefreshPathProgress()
		{
			LoadLottoPathService service = new LoadLottoPathService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress);
			service.Call((_sender, _e) =>
			{
				LoadLottoPathSRVO data = _e.CastService<LoadLottoPathService>().LoadLottoPathData;
				PathGameScheduleId = 0;
				IsPathActive = data.Element != null;
				m_NextElement = data.HadIWEError ? null : data.Element;
				UpdateProgress(data);
			}, null);
		}

		private void UpdateProgress(LoadLottoPathSRVO _data)
		{
			m_IsBonusPlayAllowed = _data.BonusPlayAllowed;
			if (_data.Progress != null)
			{
				ProgressBar = _data.Progress;
			}

			OnPathProgressUpdated.Dispatch(this);
		}

		private void ShowPathError(string _message)
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
				.AddHeader("LOTTO CARDS")
				.AddMessage(_message)
				.AddButton("OK", ShowMainMenu), null);
		}

		/// <summary>
		/// The path games show the progress bar HUD in place of the token HUD.
		/// </summary>
		private static void ShowProgressBarHUD()
		{
			if (AppContent.Instance.ProgressBarHUDController == null)
			{
				AppContent.Instance.ProgressBarHUDController = AppContent.Instance.ContentManager.Show(new ProgressBarHUDController());
			}
		}

		/// <summary>
		/// Back on the main menu the token HUD takes the progress bar HUD's place again.
		/// </summary>
		public static void ShowMainMenu()
		{
			AppContent.Instance.ContentManager.Show(new LottoHUDController());
			AppContent.Instance.ContentManager.Show(new ViewMainMenuController(), false);
		}
		#endregion

		protected override void DisposeSelf()
		{
			OnAvailabilityChange = null;
			OnPathProgressUpdated = null;

			base.DisposeSelf();
		}
	}
}
