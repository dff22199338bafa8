// Stand-in for the game server's player store: the in-memory state of each user the requests name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LottoServer
{
	/// <summary>
	/// One player as the server knows them. Created on the first request that names them, gone when
	/// the server stops.
	/// </summary>
	public class UserState
	{
		public long ID;
		public string Gmt;
		public string Email = string.Empty;
		public string FullName = string.Empty;
		public string Password;
		public string FacebookID = string.Empty;
		public int UserType;
		public bool IsFullRegistered;
		public long Tokens;
		public int Chips;
		/// <summary>
		/// Free blast mode draws won in the balloon game.
		/// </summary>
		public int FreeSpins;
		public int XP;
		public int Level = 1;
		public long TotalChipsWon;
		public long GamesPlayed;
		public long NumbersMatched;
		public bool HasCollectedFacebookBonus;
		public bool HasCollectedDravavanBonus;
		public int ConsecutiveDays;
		public DateTime LastDailyBonus = DateTime.MinValue;
		public DateTime LastPrizeWheel = DateTime.MinValue;
		public DateTime LastScratchCard = DateTime.MinValue;
		public string AuthTicket;
		public DateTime AuthTicketIssued;
		public List<string> Tutorials = new List<string>();
		public HashSet<string> UnlockedThemes = new HashSet<string>();
		public Dictionary<string, HashSet<string>> CollectedItems = new Dictionary<string, HashSet<string>>();
		public HashSet<string> RedeemedSets = new HashSet<string>();
		/// <summary>
		/// The player's blast mode tickets: ID to numbers.
		/// </summary>
		public Dictionary<string, List<int>> Tickets = new Dictionary<string, List<int>>();
		/// <summary>
		/// The bet lost on the last high-low card, which a watched video gives back once.
		/// </summary>
		public int HighLowRescueBet;
		/// <summary>
		/// A watched video earns one bonus spin of the prize wheel after each free spin.
		/// </summary>
		public bool PrizeWheelBonusSpinAllowed;
		/// <summary>
		/// The day (UTC) of the lotto path steps done, which start over each day.
		/// </summary>
		public DateTime PathDay;
		public HashSet<int> PathStepsDone = new HashSet<int>();
		public List<PathCardPlay> CardPlays = new List<PathCardPlay>();
		/// <summary>
		/// The draw days whose winnings were already paid to this player.
		/// </summary>
		public HashSet<DateTime> PaidDraws = new HashSet<DateTime>();
		/// <summary>
		/// The segment promotions already given to this player (by segment code).
		/// </summary>
		public HashSet<string> RedeemedSegments = new HashSet<string>();
		/// <summary>
		/// The promo keys this player has used.
		/// </summary>
		public HashSet<string> UsedPromoKeys = new HashSet<string>();
		/// <summary>
		/// Chips the ad networks credited (network, chips), handed out on the next heartbeat.
		/// </summary>
		public List<KeyValuePair<string, int>> AdTransactions = new List<KeyValuePair<string, int>>();
	}

	/// <summary>
	/// The picks a player made on one lotto path card, the day played and the day of the draw that
	/// settles them.
	/// </summary>
	public class PathCardPlay
	{
		public bool IsPowerPrize;
		public List<int> Picks;
		public List<int> SecondaryPicks;
		public DateTime PlayDay;
		public DateTime DrawDay;
	}

	/// <summary>
	/// A gift sent with a Facebook request: by a player (gmt) or a friend (Facebook ID), to a friend
	/// (Facebook ID) or, when To is null, to the local Facebook player.
	/// </summary>
	public class GiftRecord
	{
		public string From;
		public string To;
		public bool Redeemed;
	}

	/// <summary>
	/// A win shown in the recent winners list.
	/// </summary>
	public class WinRecord
	{
		public string Name;
		public string PrizeDescription;
		public int PrizeValue;
		public bool IsJackpot;
		public DateTime Time;
	}

	/// <summary>
	/// Every user and the daily draws. Callers lock on the instance while they read or change it.
	/// </summary>
	public class State
	{
		private readonly Random m_Random = new Random();
		private readonly Dictionary<string, UserState> m_UsersByGmt = new Dictionary<string, UserState>();
		private readonly Dictionary<string, List<int>> m_Draws = new Dictionary<string, List<int>>();
		private long m_NextUserID = 1000;
		private long m_NextTicketID = 1;
		private readonly List<WinRecord> m_Wins = new List<WinRecord>();
		private readonly Dictionary<string, GiftRecord> m_Gifts = new Dictionary<string, GiftRecord>();

		public Random Random
		{
			get { return m_Random; }
		}

		/// <summary>
		/// A new user with the gmt given (one the server has not seen), or a fresh one.
		/// </summary>
		public UserState CreateUser(int _userType, string _gmt = null)
		{
			UserState user = new UserState();
			user.ID = m_NextUserID++;
			user.Gmt = string.IsNullOrEmpty(_gmt) ? Guid.NewGuid().ToString("N") : _gmt;
			user.UserType = _userType;
			m_UsersByGmt[user.Gmt] = user;
			return user;
		}

		/// <summary>
		/// The user a request names by gmt (or uuid), then by e-mail, then by Facebook ID; null
		/// when none is known.
		/// </summary>
		public UserState FindUser(string _gmt, string _email, string _facebookID = null)
		{
			UserState user;
			if (!string.IsNullOrEmpty(_gmt) && m_UsersByGmt.TryGetValue(_gmt, out user))
			{
				return user;
			}
			if (!string.IsNullOrEmpty(_email))
			{
				user = FindByEmail(_email);
				if (user != null)
				{
					return user;
				}
			}
			if (!string.IsNullOrEmpty(_facebookID))
			{
				return m_UsersByGmt.Values.FirstOrDefault(_u => _u.FacebookID == _facebookID);
			}
			return null;
		}

		public IEnumerable<UserState> Users
		{
			get { return m_UsersByGmt.Values; }
		}

		/// <summary>
		/// A user kept from an earlier run of the server.
		/// </summary>
		public void AddUser(UserState _user)
		{
			m_UsersByGmt[_user.Gmt] = _user;
			m_NextUserID = Math.Max(m_NextUserID, _user.ID + 1);
		}

		public UserState FindByAuthTicket(string _ticket)
		{
			return m_UsersByGmt.Values.FirstOrDefault(_u => _u.AuthTicket == _ticket);
		}

		public UserState FindByEmail(string _email)
		{
			return m_UsersByGmt.Values.FirstOrDefault(_u => string.Equals(_u.Email, _email, StringComparison.OrdinalIgnoreCase));
		}

		public string NextTicketID()
		{
			return (m_NextTicketID++).ToString();
		}

		/// <summary>
		/// The wins so far, newest first.
		/// </summary>
		public List<WinRecord> Wins
		{
			get { return m_Wins; }
		}

		/// <summary>
		/// The gifts sent, by the ID of their Facebook request.
		/// </summary>
		public Dictionary<string, GiftRecord> Gifts
		{
			get { return m_Gifts; }
		}

		public void AddWin(UserState _user, string _prizeDescription, int _prizeValue, bool _isJackpot)
		{
			string name = _user.FullName.Length > 0 ? _user.FullName : (_user.Email.Length > 0 ? _user.Email.Substring(0, _user.Email.IndexOf('@') < 0 ? _user.Email.Length : _user.Email.IndexOf('@')) : "Player " + _user.ID);
			m_Wins.Insert(0, new WinRecord { Name = name, PrizeDescription = _prizeDescription, PrizeValue = _prizeValue, IsJackpot = _isJackpot, Time = DateTime.UtcNow });
		}

		/// <summary>
		/// The numbers drawn on a day for a game (distinct, ascending, from 1 to _maxNumber),
		/// drawn once with the server's random and kept.
		/// </summary>
		public List<int> Draw(DateTime _day, string _game, int _count, int _maxNumber)
		{
			string key = _game + "/" + _day.ToString("yyyy-MM-dd");
			List<int> numbers;
			if (!m_Draws.TryGetValue(key, out numbers))
			{
				numbers = Pick(_count, _maxNumber);
				m_Draws[key] = numbers;
			}
			return numbers;
		}

		/// <summary>
		/// Makes a day's draw for a game, unless it is made, so that it holds _matches of _picks and
		/// as many other numbers up to _maxNumber as it has picks.
		/// </summary>
		public void Draw(DateTime _day, string _game, int _maxNumber, List<int> _picks, int _matches)
		{
			string key = _game + "/" + _day.ToString("yyyy-MM-dd");
			if (!m_Draws.ContainsKey(key))
			{
				m_Draws[key] = _picks.OrderBy(_n => m_Random.Next()).Take(_matches)
					.Concat(Enumerable.Range(1, _maxNumber).Except(_picks).OrderBy(_n => m_Random.Next()).Take(_picks.Count - _matches))
					.OrderBy(_n => _n).ToList();
			}
		}

		/// <summary>
		/// _count distinct numbers from 1 to _maxNumber, ascending.
		/// </summary>
		public List<int> Pick(int _count, int _maxNumber)
		{
			return Enumerable.Range(1, _maxNumber).OrderBy(_n => m_Random.Next()).Take(_count).OrderBy(_n => _n).ToList();
		}
	}
}
