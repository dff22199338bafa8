/*
 * Runs the balloon bonus round. After the prefab loads, each balloon gets an index, a hidden
 * free-draw count and a colour. The modal then drops in, and once the pop tutorial is passed the
 * balloons take presses. Each press records a balloon index in m_Choices until Rules.Picks are
 * used, and then the choices go to the server in one call. Success and failure both end in
 * EndGame, which reveals the rest in grey and wires Continue. Continue raises OnFreeBlastsWon and
 * closes the controller.
 */
using System;
using System.Collections.Generic;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Net;
using Altetia.TK2D.Interaction;
using Altetia.Util;
using DG.Tweening;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// The balloon bonus round won with BLAST letters: the player pops as many balloons as the
	/// rules allow. Balloons hide free draws, and one hides a scratch card with a chip, token or cash
	/// prize. The server draws the prize of the popped balloons; FreeBlastsWon holds the free draws
	/// it granted once OnFreeBlastsWon is raised.
	/// </summary>
	public class BalloonPopMinigameController : BaseLottoTK2DController
	{
		/// <summary>
		/// Raised from the Continue handler before ClearSelf, so listeners can still read
		/// FreeBlastsWon; DisposeSelf drops every subscriber.
		/// </summary>
		public event EventHandler OnFreeBlastsWon;

		private BalloonMinigameDataVO m_DataVO;
		private BalloonPopMinigameContent m_Content;
		/// <summary>
		/// Indexes of the popped balloons in press order; its count against Rules.Picks gates
		/// further presses and triggers the server call.
		/// </summary>
		private List<int> m_Choices = new List<int>();
		/// <summary>
		/// Set by the first ActualInitBalloonGame so that a second call does not subscribe every
		/// balloon twice.
		/// </summary>
		private bool m_IsGameStarted;

		public BalloonPopMinigameController(BalloonMinigameDataVO _data)
			: base("TK2D MINIGAME", "BalloonPopMinigame_KProc.prefab", "LibraryCommonAssets", "LibraryBalloonPopMinigame")
		{
			m_DataVO = _data;
		}

		/// <summary>
		/// How many balloons may be popped, told by the tutorial.
		/// </summary>
		public int TutorialBalloonPicks
		{
			get { return m_DataVO.Rules.Picks; }
		}

		/// <summary>
		/// Taken from the server's ScratchPrize.FreeSpins, not summed from the revealed balloons;
		/// stays 0 when the call fails or returns no prize.
		/// </summary>
		public int FreeBlastsWon { get; private set; }

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Placed first in the preload sequence so the loader is up before the other preload
			// steps.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		/// <summary>
		/// Every reward of the rules sits in one balloon and the scratch card (no free draws) in
		/// another, in random order.
		/// </summary>
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<BalloonPopMinigameContent>();

			// A copy of the rewards plus a 0 entry for the scratch card, and each balloon takes
			// one entry. With rewards {1, 2, 3} and four balloons, the balloons hold 1, 2, 3 and 0
			// draws in some order. Balloons left over once the list is empty get 0.
			List<int> prizes = new List<int>(m_DataVO.Rules.Rewards);
			prizes.Add(0);

			List<string> colors = m_DataVO.ThemeInstance.Theme.BalloonColors;
			for (int i = 0; i < m_Content.Balloons.Length; i++)
			{
				BalloonElement balloon = m_Content.Balloons[i];
				balloon.Initialize();
				balloon.Index = i;
				balloon.HasBeenPopped = false;
				balloon.FreeBlasts = prizes.Count > 0 ? prizes.RemoveAtRandom() : 0;
				if (colors != null && colors.Count > 0)
				{
					// Colours repeat when there are fewer colours than balloons: with 3 colours,
					// index 3 uses the first colour again and index 4 the second.
					balloon.BalloonColor = ColorUtil.HexToColor24(colors[i % colors.Count]);
				}
			}

			m_Content.HeaderLbl.text = "BONUS ROUND!";
			// Continue stays hidden until EndGame.
			m_Content.ContinueBtn.gameObject.SetActive(false);
			UpdatePicksLabel();
		}

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader(null, true);
			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");
			AppContent.Instance.MusicPlayer.PlayTrack(m_DataVO.ThemeInstance.Theme.BonusMusicID);

			Vector3 modalPos = m_Content.ModalTransform.position;
			Vector3 startPos = modalPos;
			startPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.position = startPos;
			m_Content.ModalTransform.DOKill();
			// The modal starts one screen height above its laid-out spot and eases back in 0.5 s.
			// DOKill first stops any earlier tween on it so two moves do not fight.
			m_Content.ModalTransform.DOMove(modalPos, 0.5f).SetEase(Ease.OutBack).OnComplete(PlayInComplete);

			m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
			m_Content.BlockerSprite.DOKill();
			// The blocker is reset to fully transparent and fades to 85% black alongside the
			// modal.
			m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad);
		}

		/// <summary>
		/// First-time players get the pop tutorial, which starts the game itself.
		/// </summary>
		protected override void InitAfterPlayInComplete()
		{
			if (AppContent.Instance.TutorialManager.IsFlagPassed("BMTutorial02"))
			{
				ActualInitBalloonGame();
			}
			else
			{
				AppContent.Instance.TutorialManager.ShowTutorial("BMTutorial02", null, this);
			}
		}

		public void ActualInitBalloonGame()
		{
			// Guard so each balloon gets one handler.
			if (m_IsGameStarted)
			{
				return;
			}

			m_IsGameStarted = true;
			for (int i = 0; i < m_Content.Balloons.Length; i++)
			{
				m_Content.Balloons[i].OnPressed += HandleBalloonOnPressed;
			}
		}

		private void HandleBalloonOnPressed(object _sender, InteractionEventArgs _e)
		{
			BalloonElement balloon = (BalloonElement)_sender;
			// Rejects a balloon already popped, and any press once all picks are used.
			if (balloon.HasBeenPopped || m_Choices.Count >= m_DataVO.Rules.Picks)
			{
				return;
			}

			// Unsubscribing this balloon first keeps a second press on it from counting again.
			balloon.OnPressed -= HandleBalloonOnPressed;
			m_Choices.Add(balloon.Index);
			balloon.Reveal();
			UpdatePicksLabel();

			// The last pick locks every balloon and sends the choices with the rules; with Picks
			// 3, the third press makes the call.
			if (m_Choices.Count >= m_DataVO.Rules.Picks)
			{
				RemoveBalloonListeners();
				PlayBalloonMinigameService service = new PlayBalloonMinigameService(AppContent.Instance.UserData.UUID,
					AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_Choices, m_DataVO.Rules);
				service.Call(HandlePlayBalloonSuccess, HandlePlayBalloonFailure);
			}
		}

		private void HandlePlayBalloonSuccess(object _sender, RESTServiceEventArgs _e)
		{
			// The reply can arrive after the controller was closed, when m_Content is already
			// null.
			if (IsDisposed)
			{
				return;
			}

			ScratchPrizeVO prize = _e.CastService<PlayBalloonMinigameService>().ScratchPrize;
			// Without a prize nothing is credited and FreeBlastsWon stays 0, but the round still
			// ends.
			if (prize != null)
			{
				FreeBlastsWon = prize.FreeSpins;
				ApplyScratchPrize(prize);
			}

			EndGame();
		}

		private void HandlePlayBalloonFailure(object _sender, RESTServiceEventArgs _e)
		{
			if (IsDisposed)
			{
				return;
			}

			AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
				.AddHeader("ERROR")
				.AddMessage("Unable to sync with server.")
				.AddButton("OK"), null);
			// The round ends even on failure so that Continue appears; FreeBlastsWon is 0 here and
			// the header reports that.
			EndGame();
		}

		/// <summary>
		/// A popped scratch card shows what it held: cash for a winner, else its chips or tokens,
		/// which are added to the user.
		/// </summary>
		private void ApplyScratchPrize(ScratchPrizeVO _prize)
		{
			BalloonElement scratchBalloon = null;
			// The scratch card is taken to be a popped balloon that holds 0 free draws; if several
			// match, the last one in array order is used.
			for (int i = 0; i < m_Content.Balloons.Length; i++)
			{
				if (m_Content.Balloons[i].HasBeenPopped && m_Content.Balloons[i].FreeBlasts == 0)
				{
					scratchBalloon = m_Content.Balloons[i];
				}
			}

			// With no popped scratch card nothing is shown, and the tokens or chips are not
			// credited either.
			if (scratchBalloon == null)
			{
				return;
			}

			// Cash needs the whole Winner.Prize chain. Tokens are checked before chips, so a prize
			// that carries both credits only the tokens.
			if (_prize.IsWinner && _prize.Winner != null && _prize.Winner.Prize != null)
			{
				scratchBalloon.RevealAfterScratch(true, _prize.Winner.Prize.DollarValue);
			}
			else if (_prize.Tokens > 0)
			{
				AppContent.Instance.UserData.Tokens += _prize.Tokens;
				scratchBalloon.RevealAfterScratch(false, _prize.Tokens);
			}
			else
			{
				AppContent.Instance.UserData.ChangeChips(_prize.Chips);
				scratchBalloon.RevealAfterScratch(false, _prize.Chips);
			}
		}

		/// <summary>
		/// The balloons left show in grey what they held.
		/// </summary>
		private void EndGame()
		{
			for (int i = 0; i < m_Content.Balloons.Length; i++)
			{
				BalloonElement balloon = m_Content.Balloons[i];
				// Popped balloons keep their own reveal; here only the unpopped ones are revealed
				// and greyed.
				if (!balloon.HasBeenPopped)
				{
					balloon.Reveal(true);
					balloon.Results.ShowGrayState(m_Content.GrayFontMaterial);
				}
			}

			m_Content.HeaderLbl.text = "You won " + FreeBlastsWon + " free draws!";
			m_Content.ContinueBtn.gameObject.SetActive(true);
			// Subscribed here rather than at load, so Continue responds only once the round has
			// ended.
			m_Content.ContinueBtn.OnPressed += HandleContinueBtnOnPressed;
		}

		private void HandleContinueBtnOnPressed(object _sender, InteractionEventArgs _e)
		{
			// Unsubscribing first keeps a double press from raising the event twice.
			m_Content.ContinueBtn.OnPressed -= HandleContinueBtnOnPressed;
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			OnFreeBlastsWon.Dispatch(this);
			ClearSelf();
		}

		private void UpdatePicksLabel()
		{
			int picksLeft = m_DataVO.Rules.Picks - m_Choices.Count;
			// With Picks 3 and one choice the label reads "Pop 2 balloons"; after the last pick it
			// reads "Pop 0 balloons".
			m_Content.PicksLbl.text = picksLeft == 1 ? "Pop 1 balloon" : "Pop " + picksLeft + " balloons";
		}

		private void RemoveBalloonListeners()
		{
			for (int i = 0; i < m_Content.Balloons.Length; i++)
			{
				// Removing a handler that is not attached does nothing, so balloons popped earlier
				// pass through unchanged.
				m_Content.Balloons[i].OnPressed -= HandleBalloonOnPressed;
			}
		}

		protected override void PlayOut()
		{
			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");
			AppContent.Instance.MusicPlayer.PlayTrack(m_DataVO.ThemeInstance.Theme.AudioMusicID);

			Vector3 endPos = m_Content.ModalTransform.position;
			// The modal slides one screen height down from where it is and the blocker fades out;
			// PlayOutComplete runs when the move ends, and the room's regular music returns.
			endPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.ModalTransform.DOKill();
			m_Content.ModalTransform.DOMove(endPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

			m_Content.BlockerSprite.DOKill();
			m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
		}

		protected override void DisposeSelf()
		{
			// m_Content is null if the prefab never loaded or the controller was already disposed.
			if (m_Content != null)
			{
				RemoveBalloonListeners();
				m_Content.ContinueBtn.OnPressed -= HandleContinueBtnOnPressed;
				m_Content.ModalTransform.DOKill();
				m_Content.BlockerSprite.DOKill();
				m_Content = null;
			}

			// Clearing the subscribers keeps the controller from holding on to them.
			OnFreeBlastsWon = null;
			base.DisposeSelf();
		}
	}
}
