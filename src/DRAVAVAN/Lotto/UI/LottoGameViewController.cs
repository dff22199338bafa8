/*
 * Runs a themed blast room. Load sets up the bet button, panels and tickets, restored from local
 * user data or freshly numbered through the server, and play-in wires the buttons. Blast checks
 * tickets and chips, charges chips or a free spin, starts the ball simulation and calls the
 * server. The reply feeds the results panel, whose completion pays out and branches to follow-up
 * games, level-up prompts and new-room offers. Where ShowTutorial takes over, the chain waits in
 * m_PendingResults, which the public Actual* methods read. Ticket changes are written one save at
 * a time.
 */
using System;
using System.Collections.Generic;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Net;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using DRAVAVAN.Lotto.AssetManagement;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// The themed blast room: the player plays up to all tickets of the room at the chosen jackpot's
	/// bet, draws the balls with Blast and is paid for what the tickets match. Collecting enough
	/// BLAST letters opens the balloon bonus round (free draws), matching five numbers opens the
	/// curtain game for the jackpot. The tutorials step in at fixed points and continue the game
	/// through the Actual* methods.
	/// </summary>
	public class LottoGameViewController : BaseLottoTK2DController
	{
		/// <summary>
		/// Numbers per ticket, drawn distinct from 1..BallTotal.
		/// </summary>
		private const int TICKET_NUMBER_COUNT = 5;

		#region Events
		/// <summary>
		/// Raised after each add or remove, carrying the number of played tickets.
		/// </summary>
		public event EventHandler<ActiveTicketEventArgs> OnActiveTicketsChanged;
		#endregion

		#region Members
		private LottoGameViewDataVO m_DataVO;
		private LottoGameViewContent m_Content;
		private ThemeInstanceVO m_ThemeInstance;
		private JackpotVO m_ActiveJackpot;
		/// <summary>
		/// Index into Theme.Jackpots; it must be in range at construction, and bet presses wrap it
		/// to stay in range.
		/// </summary>
		private int m_JackpotIndex;

		/// <summary>
		/// True from StartBlast to EndBlast. It blocks bet changes, leaving the room and the
		/// double-up, and turns Blast presses into Slam.
		/// </summary>
		private bool m_IsBlasting;
		/// <summary>
		/// Set per blast before charging, so RefundBlast knows whether to return a spin or chips.
		/// </summary>
		private bool m_IsFreeSpin;
		/// <summary>
		/// Chips taken for the current blast; 0 on a free spin.
		/// </summary>
		private int m_ChargedBet;
		private int m_FreeSpins;
		/// <summary>
		/// Chips won across the current run of free spins, shown by the free spins panel.
		/// </summary>
		private int m_FreeSpinsChipsWon;
		/// <summary>
		/// Kept after payout, because the curtain game and balloon round read it later.
		/// </summary>
		private LottoResultEventArgs m_PendingResults;
		/// <summary>
		/// The last draw's payout offered to the double-up; cleared when staked or when the next
		/// blast starts.
		/// </summary>
		private int m_DoubleUpWin;
		/// <summary>
		/// Rooms unlocked by level-ups that wait to be offered, front first.
		/// </summary>
		private List<ThemeInstanceVO> m_NewRooms = new List<ThemeInstanceVO>();
		private ServerMessageVO m_PendingMessages;
		/// <summary>
		/// The save in progress; non-null means another save must wait.
		/// </summary>
		private SaveLocalUserDataCommand m_SaveCommand;
		/// <summary>
		/// Set when tickets change during a save, so one more save follows it.
		/// </summary>
		private bool m_IsSaveQueued;
		#endregion

		public LottoGameViewController(LottoGameViewDataVO _data)
			: base("TK2D VIEW", "LottoGameView_KProc.prefab", "LibraryCommonAssets", "LibraryLottoGameViewAssets", "LibraryAudioExternalCommon", _data.ThemeInstanceData.Theme.BundleID,
				_data.ThemeInstanceData.Theme.BundleID + "Game", _data.ThemeInstanceData.Theme.BundleID + "Collections")
		{
			m_DataVO = _data;
			m_ThemeInstance = _data.ThemeInstanceData;
			m_JackpotIndex = _data.JackpotIndex;
			// A saved jackpot index beyond the theme's jackpots throws here.
			m_ActiveJackpot = m_ThemeInstance.Theme.Jackpots[m_JackpotIndex];
		}

		#region Tutorial Hooks
		/// <summary>
		/// The jackpot being played for, read by the tutorial messages.
		/// </summary>
		public JackpotVO TutorialActiveJackpotVO
		{
			get { return m_ActiveJackpot; }
		}

		/// <summary>
		/// The chips paid by the last draw.
		/// </summary>
		public int TutorialLastPayout { get; private set; }
		#endregion

		#region Controller Hooks
		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<LottoGameViewContent>();

			m_Content.BetBtn.Init(m_ThemeInstance.Theme.Jackpots);
			m_Content.BetBtn.UpdateState(m_JackpotIndex, false);
			m_Content.ResultsPanel.Initialize();
			m_Content.FreeSpinsPanel.Initialize();
			m_Content.MinigameBtn.Hide();
			// A room without a collection set leaves the collections button unset.
			if (m_ThemeInstance.Theme.CollectionSet != null)
			{
				m_Content.CollectionsBtn.SetCollectionSetID(m_ThemeInstance.Theme.CollectionSet.ID);
			}

			InitTickets();
			UpdateBetDisplay();

			m_Content.Ticker.AddMessage(new TickerEventArgs("WELCOME TO " + m_ThemeInstance.Theme.Name.ToUpper() + "!", true));
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");
			AppContent.Instance.MusicPlayer.PlayTrack(m_ThemeInstance.Theme.AudioMusicID);
			AppContent.Instance.ShowDisclaimerBarTK2D();

			// There is no entrance animation, so the view completes as soon as it is shown.
			PlayInComplete();
		}

		protected override void InitAfterPlayInComplete()
		{
			// Buttons are wired only now, after play-in.
			AddListeners();

			AppContent.Instance.TrackingManager.TrackEvent("GameView_Open", null, TrackingConstants.SDK_LOTTO_SET);
			AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial03", "MMTutorial02", this);
		}

		protected override void PlayOut()
		{
			// Listeners go first so that no press acts while the view leaves.
			RemoveListeners();
			AppContent.Instance.HideDisclaimerBarTK2D();
			base.PlayOut();
		}
		#endregion

		#region Tickets
		/// <summary>
		/// The room keeps the tickets and which of them are played from the last visit; a room
		/// without them starts with one played ticket of fresh numbers.
		/// </summary>
		private void InitTickets()
		{
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			LottoTicketElement[] tickets = m_Content.LottoTickets;
			// Saved state is used only when both lists match the number of tickets. For example, 4
			// tickets with 3 saved entries start over with just the first ticket played.
			bool hasSavedTickets = local.RoomLottoTicketNumbers != null && local.RoomLottoTicketNumbers.Count == tickets.Length &&
				local.RoomActiveLottoTickets != null && local.RoomActiveLottoTickets.Count == tickets.Length;

			for (int i = 0; i < tickets.Length; i++)
			{
				LottoTicketElement ticket = tickets[i];
				ticket.Initialize();
				// Without saved state only ticket 0 is played, so at least one ticket is active.
				ticket.IsEnabled = hasSavedTickets ? local.RoomActiveLottoTickets[i] : i == 0;
				ticket.OnAddTicket += HandleTicketOnAdd;
				ticket.OnRemoveTicket += HandleTicketOnRemove;
				ticket.OnRefreshTicket += HandleTicketOnRefresh;

				// A saved null entry, for a ticket that never got numbers, is renumbered like a
				// fresh ticket; disabled tickets are numbered too.
				if (hasSavedTickets && local.RoomLottoTicketNumbers[i] != null)
				{
					ticket.SetTicketVO(local.RoomLottoTicketNumbers[i]);
				}
				else
				{
					RequestTicketNumbers(ticket, null);
				}
			}

			UpdateTicketRemoval();
		}

		/// <summary>
		/// Registers a new ticket of random numbers (distinct, from the room's ball range) in place
		/// of the old one.
		/// </summary>
		private void RequestTicketNumbers(LottoTicketElement _ticket, string _oldTicketID)
		{
			_ticket.ShowLoadingElement();

			List<int> pool = new List<int>();
			// Pool of every ball from 1 to BallTotal; BallTotal must be at least
			// TICKET_NUMBER_COUNT for the draw below.
			for (int n = 1; n <= AppContent.Instance.AppData.GamePlayBlastMode.BallTotal; n++)
			{
				pool.Add(n);
			}

			int[] numbers = new int[TICKET_NUMBER_COUNT];
			for (int i = 0; i < numbers.Length; i++)
			{
				// Unity's integer Range excludes its maximum, so any index in the shrinking pool
				// can be picked, and removing it keeps the numbers distinct. With BallTotal 40,
				// the pool shrinks from 40 to 35 entries.
				int index = UnityEngine.Random.Range(0, pool.Count);
				numbers[i] = pool[index];
				pool.RemoveAt(index);
			}

			// The ticket element travels in the service and comes back in the callback; the old ID
			// is null for a ticket that had no numbers.
			CustomNumberService service = new CustomNumberService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, numbers, _oldTicketID, _ticket);
			service.Call(HandleTicketNumbersSuccess, HandleTicketNumbersFailure);
		}

		private void HandleTicketNumbersSuccess(object _sender, RESTServiceEventArgs _e)
		{
			CustomNumberService service = _e.CastService<CustomNumberService>();
			// The view may be gone, or the element missing, when the reply lands.
			if (IsDisposed || service.TicketElemet == null)
			{
				return;
			}

			// A ticket without data gets its first numbers; a ticket with data has them swapped.
			if (service.TicketElemet.DataVO == null)
			{
				service.TicketElemet.SetTicketVO(service.Ticket);
			}
			else
			{
				service.TicketElemet.RefreshTicketNumbers(service.Ticket);
			}
			// Each successful change is written to local user data.
			SaveRoomTickets();
		}

		private void HandleTicketNumbersFailure(object _sender, RESTServiceEventArgs _e)
		{
			CustomNumberService service = _e.CastService<CustomNumberService>();
			// Only a ticket that already had numbers gets its refresh button back; a ticket
			// without numbers is left as it is.
			if (!IsDisposed && service.TicketElemet != null && service.TicketElemet.DataVO != null)
			{
				service.TicketElemet.EnableRefreshButton();
			}
		}

		private void HandleTicketOnAdd(object _sender, LottoTicketEventArgs _e)
		{
			// Adding needs no count check; removal is limited in HandleTicketOnRemove.
			_e.Element.IsEnabled = true;
			TicketsChanged();
		}

		private void HandleTicketOnRemove(object _sender, LottoTicketEventArgs _e)
		{
			// Refuses to disable the last played ticket.
			if (GetActiveTicketCount() > 1)
			{
				_e.Element.IsEnabled = false;
				TicketsChanged();
			}
		}

		/// <summary>
		/// A ticket's numbers are picked in the custom number modal; a ticket that has none yet
		/// gets random ones.
		/// </summary>
		private void HandleTicketOnRefresh(object _sender, LottoTicketEventArgs _e)
		{
			if (_e.Element.DataVO == null)
			{
				RequestTicketNumbers(_e.Element, null);
				return;
			}

			CustomNumberDataVO data = new CustomNumberDataVO();
			// A copy of the current numbers seeds the modal, which keeps the element so the reply
			// can find the ticket.
			data.customNumbers = _e.Element.DataVO.Numbers.ToArray();
			data.lottoTicketElement = _e.Element;
			CustomNumberModalController modal = AppContent.Instance.ContentManager.Show(new CustomNumberModalController(data), false);
			modal.OnPlayOutComplete += HandleCustomNumberModalOnPlayOutComplete;
		}

		private void HandleCustomNumberModalOnPlayOutComplete(object _sender, EventArgs _e)
		{
			CustomNumberModalController modal = (CustomNumberModalController)_sender;
			// The handler is unsubscribed before the disposed check, so the modal is released
			// either way.
			modal.OnPlayOutComplete -= HandleCustomNumberModalOnPlayOutComplete;
			if (IsDisposed)
			{
				return;
			}

			// A saved ticket replaces the numbers and is stored; cancelling re-enables refresh on
			// the ticket.
			if (modal.SavedLottoTicket != null)
			{
				modal.Data.lottoTicketElement.RefreshTicketNumbers(modal.SavedLottoTicket);
				SaveRoomTickets();
			}
			else
			{
				modal.Data.lottoTicketElement.EnableRefreshButton();
			}
		}

		private void TicketsChanged()
		{
			// Removal flags come first, then the shown bet, the save and the event with the new
			// count.
			UpdateTicketRemoval();
			UpdateBetDisplay();
			SaveRoomTickets();
			OnActiveTicketsChanged.Dispatch(this, new ActiveTicketEventArgs(GetActiveTicketCount()));
		}

		/// <summary>
		/// The last played ticket cannot be removed.
		/// </summary>
		private void UpdateTicketRemoval()
		{
			// With one played ticket no remove button is allowed; going from 2 played tickets to 1
			// turns removal off on all of them.
			bool allowRemoval = GetActiveTicketCount() > 1;
			for (int i = 0; i < m_Content.LottoTickets.Length; i++)
			{
				m_Content.LottoTickets[i].AllowRemoval = allowRemoval;
			}
		}

		private int GetActiveTicketCount()
		{
			int count = 0;
			for (int i = 0; i < m_Content.LottoTickets.Length; i++)
			{
				if (m_Content.LottoTickets[i].IsEnabled)
				{
					count++;
				}
			}
			return count;
		}

		private void SaveRoomTickets()
		{
			LocalUserVO local = AppContent.Instance.PendingLocalLoadUserData;
			// The lists are rebuilt each time and include a null DataVO for unnumbered tickets,
			// which InitTickets renumbers on the next visit. The room and bet level are recorded
			// with them.
			local.RoomLottoTicketNumbers = new List<LottoTicketVO>();
			local.RoomActiveLottoTickets = new List<bool>();
			for (int i = 0; i < m_Content.LottoTickets.Length; i++)
			{
				local.RoomLottoTicketNumbers.Add(m_Content.LottoTickets[i].DataVO);
				local.RoomActiveLottoTickets.Add(m_Content.LottoTickets[i].IsEnabled);
			}
			local.LastThemeIDPlayed = m_ThemeInstance.ThemeID;
			local.LastPlayingBetLevel = m_JackpotIndex;

			// One save at a time writes the file; changes made meanwhile are saved right after it.
			if (m_SaveCommand != null)
			{
				// Three changes during one save set the flag three times but cause a single
				// follow-up save, which writes the latest lists.
				m_IsSaveQueued = true;
				return;
			}

			m_SaveCommand = new SaveLocalUserDataCommand();
			m_SaveCommand.OnComplete += HandleSaveLocalUserDataComplete;
			m_SaveCommand.Execute();
		}

		private void HandleSaveLocalUserDataComplete(object _sender, EventArgs _e)
		{
			// The finished command is disposed and cleared before any follow-up, so the next save
			// can start.
			m_SaveCommand.Dispose();
			m_SaveCommand = null;

			// A disposed view does not start the queued save.
			if (m_IsSaveQueued && !IsDisposed)
			{
				m_IsSaveQueued = false;
				SaveRoomTickets();
			}
		}
		#endregion

		#region Bet
		private int GetTotalBet()
		{
			// The per-ticket bet times the played tickets: a bet of 500 on 3 tickets costs 1,500.
			return m_ActiveJackpot.Bet * GetActiveTicketCount();
		}

		private void UpdateBetDisplay()
		{
			// During free spins the button shows FREE instead of a cost.
			m_Content.BlastBtn.AmountLbl.text = m_FreeSpins > 0 ? "FREE" : GetTotalBet().ToString("N0");
		}

		/// <summary>
		/// Each press moves to the next jackpot of the theme, back to the first after the last.
		/// </summary>
		private void HandleBetBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			// The bet cannot change while a draw is in flight.
			if (m_IsBlasting)
			{
				return;
			}

			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			// With 3 jackpots, index 2 wraps to 0.
			m_JackpotIndex = (m_JackpotIndex + 1) % m_ThemeInstance.Theme.Jackpots.Count;
			m_ActiveJackpot = m_ThemeInstance.Theme.Jackpots[m_JackpotIndex];
			m_Content.BetBtn.UpdateState(m_JackpotIndex, true);
			UpdateBetDisplay();
		}
		#endregion

		#region Blast
		private void HandleBlastBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			// Blast and Slam share this handler; during a draw, either press slams the results
			// panel.
			if (m_IsBlasting)
			{
				m_Content.ResultsPanel.Slam();
				return;
			}

			// Any played ticket still waiting for numbers blocks the draw.
			if (!AllTicketsReady())
			{
				return;
			}

			// A free spin skips the chip check below.
			m_IsFreeSpin = m_FreeSpins > 0;
			int bet = GetTotalBet();
			if (!m_IsFreeSpin && AppContent.Instance.UserData.Chips < bet)
			{
				AppContent.Instance.LastOutOfChipsTime = Time.realtimeSinceStartup;
				// The first time the player runs out, the out-of-chips tutorial shows instead of
				// the prompt.
				if (!AppContent.Instance.TutorialManager.IsFlagPassed("OOCTutorial01"))
				{
					AppContent.Instance.TutorialManager.ShowTutorial("OOCTutorial01", null, null);
					return;
				}
				AppContent.Instance.ContentManager.Show(new OutOfChipsPromptController(), false);
				return;
			}

			StartBlast(bet);
		}

		private bool AllTicketsReady()
		{
			for (int i = 0; i < m_Content.LottoTickets.Length; i++)
			{
				if (m_Content.LottoTickets[i].IsEnabled && m_Content.LottoTickets[i].DataVO == null)
				{
					return false;
				}
			}
			return true;
		}

		private void StartBlast(int _bet)
		{
			m_IsBlasting = true;
			SetTicketsBlasting(true);
			// A pending double-up is forfeited once a new draw starts.
			if (m_DoubleUpWin > 0)
			{
				m_DoubleUpWin = 0;
				m_Content.MinigameBtn.Hide();
			}
			m_Content.ResultsPanel.ResetResults();

			if (m_IsFreeSpin)
			{
				// A free spin costs nothing and m_ChargedBet records 0, so a refund returns the
				// spin, not chips.
				m_FreeSpins--;
				m_ChargedBet = 0;
				m_Content.FreeSpinsPanel.FreeSpinsLbl.text = m_FreeSpins.ToString("N0");
			}
			else
			{
				m_ChargedBet = _bet;
				// Chips are taken before the server replies; a failure returns m_ChargedBet.
				AppContent.Instance.UserData.ChangeChips(-_bet);
			}

			AppContent.Instance.AudioManager.Play("LBBLSTTRGR.wav");
			m_Content.BallPhysicsSim.StartBlast();

			// Every ticket element is sent with the per-ticket bet (not the total) and the free
			// flag.
			PlayLottoGameService service = new PlayLottoGameService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress,
				m_Content.LottoTickets, m_ThemeInstance, m_ActiveJackpot.ID, m_IsFreeSpin, m_ActiveJackpot.Bet);
			service.Call(HandlePlayLottoGameSuccess, HandlePlayLottoGameFailure);
		}

		private void HandlePlayLottoGameSuccess(object _sender, RESTServiceEventArgs _e)
		{
			if (IsDisposed)
			{
				return;
			}

			PlayLottoGameService service = _e.CastService<PlayLottoGameService>();
			// Messages are held until the results finish, then applied in ApplyServerMessages.
			m_PendingMessages = service.Messages;

			m_Content.BallPhysicsSim.StopBlast();
			// Subscribed for each draw and removed in the handler, so each draw reports once.
			m_Content.ResultsPanel.OnResultsComplete += HandleResultsPanelOnResultsComplete;
			m_Content.ResultsPanel.ShowResults(service, m_Content.LottoTickets);
		}

		/// <summary>
		/// A failed draw gives the bet back. Tickets the server no longer knows get new numbers.
		/// </summary>
		private void HandlePlayLottoGameFailure(object _sender, RESTServiceEventArgs _e)
		{
			if (IsDisposed)
			{
				return;
			}

			PlayLottoGameService service = _e.CastService<PlayLottoGameService>();
			m_Content.BallPhysicsSim.StopBlast();
			// The refund also ends the blast, so the buttons work again before any renumbering.
			RefundBlast();

			if (service.TicketErrorRetry)
			{
				for (int i = 0; i < m_Content.LottoTickets.Length; i++)
				{
					LottoTicketElement ticket = m_Content.LottoTickets[i];
					// Every ticket is renumbered and passes its old ID, or null if it had none.
					RequestTicketNumbers(ticket, ticket.DataVO != null ? ticket.DataVO.ID : null);
				}
			}
			else
			{
				AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
					.AddHeader("ERROR")
					.AddMessage("Unable to reach the server. Your chips have been returned.")
					.AddButton("OK"), null);
			}
		}

		private void RefundBlast()
		{
			if (m_IsFreeSpin)
			{
				// A refunded free spin goes back on the counter.
				m_FreeSpins++;
				m_Content.FreeSpinsPanel.FreeSpinsLbl.text = m_FreeSpins.ToString("N0");
			}
			else
			{
				AppContent.Instance.UserData.ChangeChips(m_ChargedBet, true);
			}

			EndBlast();
		}

		private void EndBlast()
		{
			m_IsBlasting = false;
			SetTicketsBlasting(false);
			UpdateBetDisplay();
		}

		private void SetTicketsBlasting(bool _isBlasting)
		{
			for (int i = 0; i < m_Content.LottoTickets.Length; i++)
			{
				m_Content.LottoTickets[i].IsGameBlasting = _isBlasting;
			}
		}
		#endregion

		#region Results
		/// <summary>
		/// A draw that won a token ball shows the token ball tutorial first, which hands back to
		/// ActualHandleOnResultsComplete.
		/// </summary>
		private void HandleResultsPanelOnResultsComplete(object _sender, LottoResultEventArgs _e)
		{
			// The results are stored so that a tutorial shown next can resume them later.
			m_Content.ResultsPanel.OnResultsComplete -= HandleResultsPanelOnResultsComplete;
			m_PendingResults = _e;
			TutorialLastPayout = _e.FinalPayout;

			if (_e.FinalTokenPayout > 0 && !AppContent.Instance.TutorialManager.IsFlagPassed("TBTutorial01"))
			{
				AppContent.Instance.TutorialManager.ShowTutorial("TBTutorial01", null, this);
			}
			else
			{
				ActualHandleOnResultsComplete();
			}
		}

		/// <summary>
		/// Pays the draw out and moves on to what it earned: level ups, the curtain game, the
		/// bonus round or the double-up of a win, a treasure item.
		/// </summary>
		public void ActualHandleOnResultsComplete()
		{
			LottoResultEventArgs results = m_PendingResults;
			// There is nothing to pay before any results have arrived.
			if (results == null)
			{
				return;
			}

			UserDataVO user = AppContent.Instance.UserData;
			user.ChangeChips(results.FinalPayout);
			user.Tokens += results.FinalTokenPayout;
			user.XP += results.XPGained;
			// Free-spin winnings add to the run total shown on the panel.
			if (m_IsFreeSpin)
			{
				m_FreeSpinsChipsWon += results.FinalPayout;
				m_Content.FreeSpinsPanel.SetRunningTotal(m_FreeSpinsChipsWon);
			}

			if (results.FinalPayout > 0)
			{
				m_Content.Ticker.AddMessage(new TickerEventArgs("YOU WON " + results.FinalPayout.ToString("N0") + " CHIPS!", true));
			}

			if (results.FinalTokenPayout > 0)
			{
				m_Content.Ticker.AddMessage(new TickerEventArgs("YOU WON " + results.FinalTokenPayout.ToString("N0") + " DRAVAVAN TOKENS!", false));
			}

			// Level-up prompts open before the blast ends and before the follow-up games.
			ApplyServerMessages();
			EndBlast();

			AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial04", "MMTutorial03", this);
			AppContent.Instance.TutorialManager.ShowTutorial("MMTutorial07", "MMTutorial06", this);

			// Only one follow-up runs: the curtain prize first, then the BLAST letters, then the
			// double-up. A draw with a curtain prize and chips won gets no double-up offer.
			if (results.CurtainPrize != null)
			{
				if (!AppContent.Instance.TutorialManager.IsFlagPassed("M5Tutorial01"))
				{
					AppContent.Instance.TutorialManager.ShowTutorial("M5Tutorial01", null, this);
				}
				else
				{
					ActualShowCurtainGame();
				}
			}
			else if (results.ShouldTriggerMinigame)
			{
				// The letters earned and the bonus ball count go to the modal, and its close opens
				// the balloon round.
				FreeBlastsAchievedModalController modal = AppContent.Instance.ContentManager.Show(new FreeBlastsAchievedModalController(
					new FreeBlastsAchievedModalDataVO(results.FreeSpinLettersEarned, results.BonusBallCount)), false);
				modal.OnPlayOutComplete += HandleFreeBlastsModalOnPlayOutComplete;
			}
			else if (results.FinalPayout > 0)
			{
				m_DoubleUpWin = results.FinalPayout;
				m_Content.MinigameBtn.Show();
			}

			// The treasure item is independent of the branch above and can show alongside any of
			// them.
			if (results.ShouldTriggerCollectionWin)
			{
				ShowCollectionItemAchieved(results);
			}
		}

		/// <summary>
		/// The free blasts modal hands on to the balloon round, through its tutorial the first time.
		/// </summary>
		private void HandleFreeBlastsModalOnPlayOutComplete(object _sender, EventArgs _e)
		{
			((FreeBlastsAchievedModalController)_sender).OnPlayOutComplete -= HandleFreeBlastsModalOnPlayOutComplete;
			if (IsDisposed)
			{
				return;
			}

			if (!AppContent.Instance.TutorialManager.IsFlagPassed("BMTutorial01"))
			{
				AppContent.Instance.TutorialManager.ShowTutorial("BMTutorial01", null, this);
			}
			else
			{
				ActualShowMinigame();
			}
		}

		/// <summary>
		/// The treasure ball unlocks the room's next treasure item.
		/// </summary>
		private void ShowCollectionItemAchieved(LottoResultEventArgs _results)
		{
			CollectionSetInstanceVO set;
			if (m_ThemeInstance.Theme.CollectionSet == null ||
				!AppContent.Instance.UserData.CollectionSetInstanceLookupBySetID.TryGetValue(m_ThemeInstance.Theme.CollectionSet.ID, out set))
			{
				return;
			}

			// The first unowned item in set order is unlocked; a set whose items are all owned
			// unlocks nothing.
			CollectionItemInstanceVO item = set.Items.Find(_item => !_item.IsOwned);
			if (item == null)
			{
				return;
			}

			// Ownership is set locally before the modal appears.
			item.IsOwned = true;
			m_Content.CollectionsBtn.Refresh();

			CollectionItemAchievedModalDataVO data = new CollectionItemAchievedModalDataVO();
			data.TitleMessage = "TREASURE UNLOCKED!";
			data.SubTitleMessage = "You matched the Treasure Ball!";
			data.CollectionItemDisplayName = item.CollectionItem.DisplayName;
			data.CollectionItemSpriteName = item.CollectionItem.Name;
			data.ThemeInstanceData = m_ThemeInstance;
			data.ChestSpawnPoint = m_Content.CollectionsBtn.transform.position;
			// Without a spawn transform, the tile starts at the world origin.
			data.TileSpawnPoint = _results.CollectionSpawnTransform != null ? _results.CollectionSpawnTransform.position : Vector3.zero;
			data.CollectionNumber = _results.CollectionNumber;
			AppContent.Instance.ContentManager.Show(new CollectionItemAchievedModalController(data), false);
		}

		/// <summary>
		/// Levels reached by the draw raise the user's level and pay the level's chips.
		/// </summary>
		private void ApplyServerMessages()
		{
			ServerMessageVO messages = m_PendingMessages;
			// Cleared on read, so one reply's levels are applied once.
			m_PendingMessages = null;
			// Unlocked themes sit behind this guard too, so they are read only when UnlockedLevels
			// is present.
			if (messages == null || messages.UnlockedLevels == null)
			{
				return;
			}

			for (int i = 0; i < messages.UnlockedLevels.Count; i++)
			{
				// Rewards pair with levels by index, and levels beyond the rewards list pay 0.
				// Levels {5, 6} with rewards {1000} give prompts of 1,000 and 0 chips, and the
				// user ends at level 6.
				int reward = messages.UnlockedLevelChipRewards != null && i < messages.UnlockedLevelChipRewards.Count ? messages.UnlockedLevelChipRewards[i] : 0;
				AppContent.Instance.UserData.Level = messages.UnlockedLevels[i];
				AppContent.Instance.UserData.Bindings.Dispatch("Level");

				LevelUpPromptDataVO levelUp = new LevelUpPromptDataVO();
				levelUp.ChipsToAward = reward;
				LevelUpPromptController prompt = AppContent.Instance.ContentManager.Show(new LevelUpPromptController(levelUp), false);
				prompt.OnPlayOutComplete += HandleLevelUpPromptOnPlayOutComplete;
			}

			for (int i = 0; messages.UnlockedThemes != null && i < messages.UnlockedThemes.Count; i++)
			{
				// Theme IDs are strings, so each unlocked value is compared through its ToString.
				ThemeInstanceVO theme = AppContent.Instance.UserData.ThemeInstances.Find(_t => _t.ThemeID == messages.UnlockedThemes[i].ToString());
				if (theme != null)
				{
					theme.IsUnlocked = true;
					// Queued rooms wait until a level-up prompt closes.
					m_NewRooms.Add(theme);
				}
			}
		}

		/// <summary>
		/// The rooms the level unlocked are offered once its prompt has closed.
		/// </summary>
		private void HandleLevelUpPromptOnPlayOutComplete(object _sender, EventArgs _e)
		{
			((LevelUpPromptController)_sender).OnPlayOutComplete -= HandleLevelUpPromptOnPlayOutComplete;
			// Each closed level-up prompt offers the room at the head of the queue.
			ShowNextNewRoom();
		}

		private void ShowNextNewRoom()
		{
			if (IsDisposed || m_NewRooms.Count == 0)
			{
				return;
			}

			// The head stays in the list until its prompt closes.
			NewRoomPromptController prompt = AppContent.Instance.ContentManager.Show(new NewRoomPromptController(m_NewRooms[0].Theme), true);
			prompt.OnPlayOutComplete += HandleNewRoomPromptOnPlayOutComplete;
		}

		/// <summary>
		/// Play Now goes to the new room at its first jackpot.
		/// </summary>
		private void HandleNewRoomPromptOnPlayOutComplete(object _sender, EventArgs _e)
		{
			NewRoomPromptController prompt = (NewRoomPromptController)_sender;
			prompt.OnPlayOutComplete -= HandleNewRoomPromptOnPlayOutComplete;
			// The offered room leaves the queue whether it is taken or not.
			ThemeInstanceVO theme = m_NewRooms[0];
			m_NewRooms.RemoveAt(0);

			if (prompt.SwitchToNewRoom && !IsDisposed)
			{
				// Switching drops the rest of the queue and this view's listeners, then opens the
				// new room at jackpot 0.
				m_NewRooms.Clear();
				RemoveListeners();
				LottoGameViewDataVO room = new LottoGameViewDataVO();
				room.ThemeInstanceData = theme;
				room.JackpotIndex = 0;
				// The swapper's static theme IDs are set before the new view is created.
				ThemedAssetPlatformSwapper.SCD_THEME_BACKGROUND = theme.Theme.SCDBackgroundID;
				ThemedAssetPlatformSwapper.SCD_THEME_UI = theme.Theme.SCDUIID;
				AppContent.Instance.ContentManager.Show(new LottoGameViewController(room), true);
				return;
			}

			// A declined room leads on to the next queued one.
			ShowNextNewRoom();
		}

		/// <summary>
		/// Matching five numbers gives a shot at the jackpot behind the curtain.
		/// </summary>
		public void ActualShowCurtainGame()
		{
			// Does nothing without pending results that carry a curtain prize.
			if (m_PendingResults == null || m_PendingResults.CurtainPrize == null)
			{
				return;
			}

			CurtainMinigameDataVO data = new CurtainMinigameDataVO();
			data.CurtainPrize = m_PendingResults.CurtainPrize;
			data.ThemeInstanceData = m_ThemeInstance;
			AppContent.Instance.ContentManager.Show(new CurtainMinigameController(data), false);
		}

		/// <summary>
		/// The BLAST letters of the draw open the balloon round, whose pops are free draws here.
		/// </summary>
		public void ActualShowMinigame()
		{
			if (m_PendingResults == null)
			{
				return;
			}

			List<BalloonGameRulesVO> rules = AppContent.Instance.AppData.GamePlayBlastMode.BalloonGameRules;
			// BonusBallCount picks the rules entry, capped at the last one: with 5 rules, 7
			// letters use index 4. The rules list must not be empty.
			int letters = Mathf.Min(m_PendingResults.BonusBallCount, rules.Count - 1);
			BalloonPopMinigameController minigame = AppContent.Instance.ContentManager.Show(new BalloonPopMinigameController(new BalloonMinigameDataVO(rules[letters], m_ThemeInstance)), false);
			// Winnings come back through OnFreeBlastsWon when the round's Continue is pressed.
			minigame.OnFreeBlastsWon += HandleMinigameOnFreeBlastsWon;
		}

		private void HandleMinigameOnFreeBlastsWon(object _sender, EventArgs _e)
		{
			BalloonPopMinigameController minigame = (BalloonPopMinigameController)_sender;
			minigame.OnFreeBlastsWon -= HandleMinigameOnFreeBlastsWon;

			// The run total resets only when no free spins are left, so new draws extend a running
			// streak: 2 left plus 5 won makes 7, and the total carries on.
			if (m_FreeSpins == 0)
			{
				m_FreeSpinsChipsWon = 0;
			}
			m_FreeSpins += minigame.FreeBlastsWon;
			// Winning 0 draws with none left leaves the panel as it is.
			if (m_FreeSpins > 0)
			{
				m_Content.FreeSpinsPanel.Show();
				m_Content.FreeSpinsPanel.FreeSpinsLbl.text = m_FreeSpins.ToString("N0");
				m_Content.FreeSpinsPanel.SetRunningTotal(m_FreeSpinsChipsWon);
			}
			UpdateBetDisplay();
		}
		#endregion

		#region Buttons
		private void HandleBackBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			// Leaving is blocked in the middle of a draw.
			if (m_IsBlasting)
			{
				return;
			}

			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			RemoveListeners();

			LottoCarouselViewDataVO carousel = new LottoCarouselViewDataVO();
			// A room missing from the list (index -1) falls back to the first card.
			carousel.StartIndex = Mathf.Max(0, AppContent.Instance.UserData.ThemeInstances.IndexOf(m_ThemeInstance));
			AppContent.Instance.ContentManager.Show(new ViewLottoCarouselController(carousel), false);
		}

		private void HandleHelpBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			AppContent.Instance.ContentManager.Show(new HelpModalController(m_ThemeInstance.Theme), false);
		}

		private void HandleFriendsBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			AppContent.Instance.ContentManager.Show(new FriendsModalController(), false);
		}

		private void HandleCollectionsBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			CollectionsPromptDataVO data = new CollectionsPromptDataVO();
			data.ThemeInstance = m_ThemeInstance;
			AppContent.Instance.ContentManager.Show(new CollectionsPromptController(data), false);
		}

		/// <summary>
		/// The last draw's win may be staked on the double-up.
		/// </summary>
		private void HandleMinigameBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			// Needs an idle table and a win to stake.
			if (m_IsBlasting || m_DoubleUpWin <= 0)
			{
				return;
			}

			AppContent.Instance.AudioManager.Play("LBBTN2.wav");
			m_Content.MinigameBtn.Hide();
			HighLowMinigameModalDataVO data = new HighLowMinigameModalDataVO();
			data.WinAmount = m_DoubleUpWin;
			data.ThemeInstanceData = m_ThemeInstance;
			// Cleared before opening, so the same win cannot be staked twice.
			m_DoubleUpWin = 0;
			AppContent.Instance.ContentManager.Show(new HighLowMinigameController(data), false);
		}

		private void AddListeners()
		{
			m_Content.BlastBtn.OnPressed += HandleBlastBtnOnPressed;
			// Slam shares the Blast handler.
			m_Content.SlamBtn.OnPressed += HandleBlastBtnOnPressed;
			m_Content.BetBtn.OnPressed += HandleBetBtnOnPressed;
			m_Content.BackBtn.OnPressed += HandleBackBtnOnPressed;
			m_Content.HelpBtn.OnPressed += HandleHelpBtnOnPressed;
			m_Content.FriendsBtn.OnPressed += HandleFriendsBtnOnPressed;
			m_Content.CollectionsBtn.OnPressed += HandleCollectionsBtnOnPressed;
			m_Content.MinigameBtn.OnPressed += HandleMinigameBtnOnPressed;
		}

		private void RemoveListeners()
		{
			m_Content.BlastBtn.OnPressed -= HandleBlastBtnOnPressed;
			m_Content.SlamBtn.OnPressed -= HandleBlastBtnOnPressed;
			m_Content.BetBtn.OnPressed -= HandleBetBtnOnPressed;
			m_Content.BackBtn.OnPressed -= HandleBackBtnOnPressed;
			m_Content.HelpBtn.OnPressed -= HandleHelpBtnOnPressed;
			m_Content.FriendsBtn.OnPressed -= HandleFriendsBtnOnPressed;
			m_Content.CollectionsBtn.OnPressed -= HandleCollectionsBtnOnPressed;
			m_Content.MinigameBtn.OnPressed -= HandleMinigameBtnOnPressed;
		}
		#endregion

		protected override void DisposeSelf()
		{
			// The tickets and the results panel are unsubscribed here as well as the buttons;
			// removing a handler that is absent does nothing.
			if (m_Content != null)
			{
				RemoveListeners();
				m_Content.ResultsPanel.OnResultsComplete -= HandleResultsPanelOnResultsComplete;
				for (int i = 0; i < m_Content.LottoTickets.Length; i++)
				{
					m_Content.LottoTickets[i].OnAddTicket -= HandleTicketOnAdd;
					m_Content.LottoTickets[i].OnRemoveTicket -= HandleTicketOnRemove;
					m_Content.LottoTickets[i].OnRefreshTicket -= HandleTicketOnRefresh;
				}
			}

			// Drops the subscribers and the pending results.
			OnActiveTicketsChanged = null;
			m_PendingResults = null;
			m_Content = null;

			base.DisposeSelf();
		}
	}
}
