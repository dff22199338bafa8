using System;
using System.Collections.Generic;
using Altetia.Core;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// The drawn numbers of a blast and the BLAST letters. It rolls the results in, marks them and
	/// the tickets with what each ticket matched, and then reports the totals of the draw through
	/// OnResultsComplete.
	/// </summary>
	public class LottoResultsPanel : KMonoBehaviour
	{
		/// <summary>
		/// Collecting this many BLAST letters in one draw starts the bonus round.
		/// </summary>
		public const int LETTERS_FOR_MINIGAME = 3;

		private const float RESULTS_HOLD_SECONDS = 1.5f;

		[Header("Results")]
		[SerializeField]
		public LottoNumberResultElement[] NumberResults;

		/// <summary>
		/// The four points each result ball rolls along on its way in.
		/// </summary>
		[SerializeField]
		public Transform[] SpawnPath;

		[Header("BLAST Letters")]
		[SerializeField]
		public LottoBonusResultElement[] BonusResults;

		[SerializeField]
		public Transform BonusSpawnBase;

		public event EventHandler<LottoResultEventArgs> OnResultsComplete;

		private List<int> m_WinningNumbers;
		private List<bool> m_WinningBonuses;
		private int m_CollectionIndex;
		private int m_XPGained;
		private bool m_IsBigHit;
		private CurtainPrizeVO m_CurtainPrize;
		private LottoTicketElement[] m_Tickets;
		private int m_PendingAnimations;
		private UpdateHandle m_UpdateHandle;
		private uint m_ResultsCompleteCallID;

		public override void Awake()
		{
			base.Awake();

			if (m_UpdateHandle == null)
			{
				m_UpdateHandle = UpdateHandle.Create("Lotto Results Panel " + name);
			}
		}

		public void Initialize()
		{
			for (int i = 0; i < NumberResults.Length; i++)
			{
				LottoNumberResultElement result = NumberResults[i];
				result.Initialize();
				result.Index = i;
				result.SetSpawnPath(SpawnPath);
			}

			for (int i = 0; i < BonusResults.Length; i++)
			{
				BonusResults[i].SetSpawnPoints(BonusSpawnBase.localPosition, BonusResults[i].transform.localPosition);
			}
		}

		/// <summary>
		/// Rolls in the drawn numbers of a play and the letters it won. The played tickets have
		/// their payouts set by the service.
		/// </summary>
		public void ShowResults(PlayLottoGameService _result, LottoTicketElement[] _tickets)
		{
			m_WinningNumbers = _result.WinningNumbers;
			m_WinningBonuses = _result.WinningBonuses;
			m_CollectionIndex = _result.CollectionIndex;
			m_XPGained = _result.XPGained;
			m_IsBigHit = _result.IsBigHit;
			m_CurtainPrize = _result.CurtainPrize;
			m_Tickets = _tickets;

			m_PendingAnimations = NumberResults.Length;
			for (int i = 0; i < NumberResults.Length; i++)
			{
				LottoNumberResultElement result = NumberResults[i];
				result.IsSlammed = false;
				result.Number = i < _result.WinningNumbers.Count ? _result.WinningNumbers[i] : 0;
				result.IsCollection = i == _result.CollectionIndex;
				result.IsTokenBall = i == _result.TokenBallIndex;
				result.OnAnimateInCompleted += HandleNumberAnimateInCompleted;
				result.AnimateIn();
			}
		}

		/// <summary>
		/// Speeds up the balls still rolling in.
		/// </summary>
		public void Slam()
		{
			for (int i = 0; i < NumberResults.Length; i++)
			{
				NumberResults[i].IsSlammed = true;
			}

			for (int i = 0; i < BonusResults.Length; i++)
			{
				BonusResults[i].IsSlammed = true;
			}
		}

		/// <summary>
		/// Rolls the results out and clears the marks on the tickets, ready for the next blast.
		/// </summary>
		public void ResetResults()
		{
			m_UpdateHandle.CancelCall(m_ResultsCompleteCallID);

			for (int i = 0; i < NumberResults.Length; i++)
			{
				NumberResults[i].Reset();
			}

			for (int i = 0; i < BonusResults.Length; i++)
			{
				BonusResults[i].Hide();
			}

			if (m_Tickets != null)
			{
				for (int i = 0; i < m_Tickets.Length; i++)
				{
					m_Tickets[i].ResetResults();
				}
			}
		}

		private void HandleNumberAnimateInCompleted(object _sender, EventArgs _e)
		{
			((LottoNumberResultElement)_sender).OnAnimateInCompleted -= HandleNumberAnimateInCompleted;

			m_PendingAnimations--;
			if (m_PendingAnimations == 0)
			{
				MarkMatches();
				ShowLetters();
				m_ResultsCompleteCallID = m_UpdateHandle.CallLaterSeconds(RESULTS_HOLD_SECONDS, DispatchResultsComplete);
			}
		}

		/// <summary>
		/// A drawn number is a win when any played ticket matched it, in order when the ticket holds
		/// it in the same position. Each ticket shows which of its numbers matched.
		/// </summary>
		private void MarkMatches()
		{
			for (int t = 0; t < m_Tickets.Length; t++)
			{
				LottoTicketElement ticket = m_Tickets[t];
				PayoutVO payout = ticket.PayoutVO;
				if (!ticket.IsEnabled || payout == null)
				{
					continue;
				}

				int matches = 0;
				for (int n = 0; n < ticket.TicketNumbers.Length && n < payout.Matches.Count; n++)
				{
					LottoNumberChoiceElement number = ticket.TicketNumbers[n];
					bool isMatch = payout.Matches[n];
					bool isWild = n < payout.Wilds.Count && payout.Wilds[n];
					bool isInOrder = n < payout.CallerMatches.Count && payout.CallerMatches[n];

					number.IsWild = isWild;
					number.IsWin = isMatch;
					number.IsWinInOrder = isMatch && isInOrder;
					number.IsTokenBall = isMatch && n == payout.TokenIndex;
					if (isMatch)
					{
						matches++;
					}

					if (n < NumberResults.Length)
					{
						LottoNumberResultElement result = NumberResults[n];
						if (isMatch && isInOrder)
						{
							result.IsWinInOrder = true;
						}
					}
				}

				for (int r = 0; r < NumberResults.Length; r++)
				{
					LottoNumberResultElement result = NumberResults[r];
					if (ticket.DataVO.Numbers.Contains(result.Number))
					{
						result.IsWin = true;
						if (result.IsCollection && payout.CollectionIndex == r)
						{
							result.IsCollectionWin = true;
						}

						if (result.IsTokenBall && payout.TokenIndex >= 0)
						{
							result.IsTokenBallWin = true;
						}
					}
				}

				ticket.NumMatches = matches;
			}

			for (int r = 0; r < NumberResults.Length; r++)
			{
				NumberResults[r].DisplayAnimationMatches();
			}
		}

		private void ShowLetters()
		{
			List<bool> letters = m_WinningBonuses;
			for (int i = 0; i < BonusResults.Length && letters != null && i < letters.Count; i++)
			{
				if (letters[i])
				{
					BonusResults[i].Show();
				}
			}
		}

		private void DispatchResultsComplete()
		{
			int payout = 0;
			int tokenPayout = 0;
			bool isCollectionWin = false;
			Transform collectionSpawn = null;
			for (int t = 0; t < m_Tickets.Length; t++)
			{
				PayoutVO vo = m_Tickets[t].IsEnabled ? m_Tickets[t].PayoutVO : null;
				if (vo == null)
				{
					continue;
				}

				payout += vo.Payout;
				tokenPayout += vo.TokenPayout;
				if (vo.CollectionIndex >= 0 && vo.CollectionIndex < NumberResults.Length)
				{
					isCollectionWin = true;
					collectionSpawn = NumberResults[vo.CollectionIndex].transform;
				}
			}

			int letters = 0;
			if (m_WinningBonuses != null)
			{
				for (int i = 0; i < m_WinningBonuses.Count; i++)
				{
					if (m_WinningBonuses[i])
					{
						letters++;
					}
				}
			}

			int collectionNumber = m_CollectionIndex >= 0 && m_CollectionIndex < m_WinningNumbers.Count ? m_WinningNumbers[m_CollectionIndex] : -1;

			LottoResultEventArgs args = new LottoResultEventArgs(letters >= LETTERS_FOR_MINIGAME, isCollectionWin, payout, m_XPGained,
				letters, m_WinningBonuses, collectionSpawn, collectionSpawn, collectionNumber, m_CurtainPrize, m_IsBigHit, tokenPayout);

			OnResultsComplete.Dispatch(this, args);
		}

		protected override void DisposeSelf()
		{
			OnResultsComplete = null;

			if (m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			m_Tickets = null;
			base.DisposeSelf();
		}
	}
}
