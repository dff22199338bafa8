using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
	/// <summary>
	/// Raw tutorial step record holding a single string read from the "value" key.
	/// </summary>
	internal class sTutorialVO : KAbstractDataVO
	{
		public string value;

		public override void DeserializeProperties()
		{
			value = Serialization.DeserializeElement<string>("value");
		}
	}

	/// <summary>
	/// Raw server shape of the user record; each field is read under the key named in its own
	/// DeserializeProperties call, so renaming a key here breaks loading without any compile error.
	/// </summary>
	internal class sUserDataVO : KAbstractDataVO
	{
		public long id;
		public int xp;
		public int chips;
		public long tokens;
		public int level;
		public long totalChipsWon;
		public long gamesPlayed;
		public long numbersMatched;
		public bool isSFXMuted;
		public bool isMusicMuted;
		public bool isTutorialModeEnabled;
		public bool hasCollectedDravavanBonus;
		public bool hasCollectedFacebookBonus;
		public bool facebookLiked;
		public int facebookFriendCount;
		public bool facebookSuperFan;
		public bool isFullRegistered;
		public int consecutiveDays;
		public bool hasCollectedDailyBonus;
		public int powerPrizePick;
		public string facebookId;

		public override void DeserializeProperties()
		{
			id							= Serialization.DeserializeElement<long>("id");
			xp							= Serialization.DeserializeElement<int>("xp");
			chips						= Serialization.DeserializeElement<int>("chips");
			tokens						= Serialization.DeserializeElement<long>("tokens");
			level						= Serialization.DeserializeElement<int>("level");
			totalChipsWon				= Serialization.DeserializeElement<long>("totalChipsWon");
			gamesPlayed					= Serialization.DeserializeElement<long>("gamesPlayed");
			numbersMatched				= Serialization.DeserializeElement<long>("numbersMatched");
			isSFXMuted					= Serialization.DeserializeElement<bool>("isSFXMuted");
			isMusicMuted				= Serialization.DeserializeElement<bool>("isMusicMuted");
			isTutorialModeEnabled		= Serialization.DeserializeElement<bool>("isTutorialModeEnabled");
			hasCollectedDravavanBonus		= Serialization.DeserializeElement<bool>("hasCollectedDravavanBonus");
			hasCollectedFacebookBonus	= Serialization.DeserializeElement<bool>("hasCollectedFacebookBonus");
			facebookLiked				= Serialization.DeserializeElement<bool>("facebookLiked");
			facebookFriendCount			= Serialization.DeserializeElement<int>("facebookFriendCount");
			facebookSuperFan			= Serialization.DeserializeElement<bool>("facebookSuperFan");
			isFullRegistered			= Serialization.DeserializeElement<bool>("isFullRegistered");
			consecutiveDays				= Serialization.DeserializeElement<int>("consecutiveDays");
			hasCollectedDailyBonus		= Serialization.DeserializeElement<bool>("hasCollectedDailyBonus");
			powerPrizePick				= Serialization.DeserializeElement<int>("powerPrizePick");
			facebookId					= Serialization.DeserializeElement<string>("facebookId");
		}
	}

	/// <summary>
	/// Raw segment record; note the field is read from the lowercase "code" key.
	/// </summary>
	internal class sCurrentSegmentVO : KAbstractDataVO
	{
		public string Code;

		public override void DeserializeProperties()
		{
			Code = Serialization.DeserializeElement<string>("code");
		}
	}


	/// <summary>
	/// Client-side user model. Setters dispatch a binding named exactly after the property, and
	/// only when the value actually changes, so assigning the same value twice notifies listeners
	/// once.
	/// </summary>
	public class UserDataVO : KAbstractDataVO
	{
		/// <summary> The code for the VIP segment </summary>
		public const string VIP_SEGMENT = "CUSTV";

		#region Properties
		/// <summary> The user's unique ID </summary>
		public long ID;
		/// <summary> The user's Facebook ID, if they have one </summary>
		public string FacebookID;
		/// <summary> Their current level </summary>
		public int Level;
		/// <summary>
		/// GiftTotal has no setter logic and dispatches no binding, so listeners are not told when
		/// it changes.
		/// </summary>
		public int GiftTotal;
		/// <summary> How many chips the user has won in total since registering </summary>
		public long TotalChipsWon;
		/// <summary> How many games the user has played since registering </summary>
		public long GamesPlayed;
		/// <summary> How many of the user's numbers have been matched since registering </summary>
		public long NumbersMatched;

		/// <summary> Should the client validate the auth token with the server at the start of a new session? </summary>
		public bool ShouldValidateAuth;


		/// <summary>
		/// Current UNIX epoch in milliseconds from when the user last spun the prize wheel.
		/// This is useful to calculate the free wheels that this user is entitled to in case he/she was away from the
		/// game for too long or never reached the time yet.
		/// </summary>
		public long LastPlayedPrizeWheelAt;

		public long LastPlayedScratchCardsAt;

		public List<CollectionSetInstanceVO> CollectionSets;
		public List<ThemeInstanceVO> ThemeInstances;
		public List<RedeemedSegmentVO> RedeemedSegments;
		public List<string> CurrentSegments;
		public List<string> TutorialSteps;

		public Dictionary<string, ThemeInstanceVO> ThemeInstanceLookupByThemeID;
		public Dictionary<string, CollectionSetInstanceVO> CollectionSetInstanceLookupBySetID;
		public HashSet<string> TutorialStepLookupByValue;

		public Dictionary<string, DailyRewardBonusVO> UserBonuses;
		#endregion

		#region Private Data Properties
		private bool m_IsFullRegistered				= false;
		private string m_UUID						= default(string);
		private int m_Chips							= default(int);
		private long m_Tokens						= default(long);
		private int m_XP							= default(int);
		private bool m_IsFacebookConnected			= default(bool);
		private bool m_HasCollectedFacebookBonus	= default(bool);
		private bool m_HasCollectedDRAVAVANBonus			= default(bool);
		private bool m_IsFacebookSuperfan			= default(bool);
		private int m_UserType						= -1;
		#endregion

		#region Data Methods
		#region IsFullRegistered
		/** The property that handles all data changes on User Data **/
		public bool IsFullRegistered
		{
			get { return m_IsFullRegistered; }
			set
			{
				if (value != m_IsFullRegistered)
				{
					m_IsFullRegistered = value;
					Bindings.Dispatch("IsFullRegistered");
				}
			}
		}
		#endregion

		#region UUID
		/** The property that handles all data changes on User Data **/
		public string UUID
		{
			get { return m_UUID; }
			set
			{
				if (value != m_UUID)
				{
					m_UUID = value;
					Bindings.Dispatch("UUID");
				}
			}
		}
		#endregion

		#region UserType
		/** The property that handles the data epsilon centric of User Type **/
		public int UserType
		{
			get { return m_UserType; }
			set
			{
				if (value != m_UserType)
				{
					m_UserType = value;
					Bindings.Dispatch("UserType");
				}
			}
		}
		#endregion
		#endregion

		#region Chips

		/** The property that handles the data epsilon centric of User Chips **/
		public int Chips { get { return m_Chips; } }

		/// <summary>
		/// Chips has no public setter; this sets an absolute amount without touching TotalChipsWon,
		/// unlike ChangeChips.
		/// </summary>
		public void SetInitialChips(int _chips)
		{
			if (_chips != m_Chips)
			{
				m_Chips = _chips;
				Bindings.Dispatch("Chips");
			}
		}

		/// <summary>
		/// Updates the total chips available
		/// </summary>
		/// <param name="_delta">The delta or change in the amount</param>
		/// <param name="_ignoreStatIncrease">Optional override parameter that if true will not update statistics related to this change</param>
		public void ChangeChips(int _delta, bool _ignoreStatIncrease = false)
		{
			// A zero delta is a no-op and sends no dispatch.
			if (_delta != 0)
			{
				// Plain int addition: a delta that pushes the total past int.MaxValue wraps to a
				// negative value without any check.
				m_Chips += _delta;

				// Only gains count toward TotalChipsWon; spending (negative delta) never lowers
				// it. Example: deltas +50, -20 leave chips up 30 but TotalChipsWon up 50.
				if (_delta > 0 && !_ignoreStatIncrease)
					TotalChipsWon += _delta;

				//Using normal dispatch because we only care about chips changing.
				Bindings.Dispatch("Chips");
			}
		}
		#endregion

		#region Tokens
		/** The property that handles all data changes on User Data **/
		public long Tokens
		{
			get { return m_Tokens; }
			set
			{
				if (value != m_Tokens)
				{
					m_Tokens = value;
					Bindings.Dispatch("Tokens");
				}
			}
		}
		#endregion

		#region XP
		/** The property that handles all data changes on User Data **/
		public int XP
		{
			get { return m_XP; }
			set
			{
				if (value != m_XP)
				{
					m_XP = value;
					Bindings.Dispatch("XP");
				}
			}
		}
		#endregion

		#region Facebook
		#region IsFacebookConnected
		/** The property that handles all data changes on User Data **/
		public bool IsFacebookConnected
		{
			get { return m_IsFacebookConnected; }
			set 
			{
				if (value != m_IsFacebookConnected) 
				{
					m_IsFacebookConnected = value;
					Bindings.Dispatch("IsFacebookConnected");
				}
			}
		}
		#endregion

		#region HasCollectedFacebookBonus
		/** The property that handles all data changes on User Data **/
		public bool HasCollectedFacebookBonus
		{
			get { return m_HasCollectedFacebookBonus; }
			set 
			{
				if (value != m_HasCollectedFacebookBonus) 
				{
					m_HasCollectedFacebookBonus = value;
					Bindings.Dispatch("HasCollectedFacebookBonus");
				}
			}
		}
		#endregion

		#region HasCollectedDRAVAVANBonus
		/** The property that handles all data changes on User Data **/
		public bool HasCollectedDRAVAVANBonus
		{
			get { return m_HasCollectedDRAVAVANBonus; }
			set 
			{
				if (value != m_HasCollectedDRAVAVANBonus) 
				{
					m_HasCollectedDRAVAVANBonus = value;
					Bindings.Dispatch("HasCollectedDRAVAVANBonus");
				}
			}
		}
		#endregion

		#region IsFacebookSuperfan
		/** The property that handles all data changes on User Data **/
		public bool IsFacebookSuperfan
		{
			get { return m_IsFacebookSuperfan; }
			set 
			{
				if (value != m_IsFacebookSuperfan) 
				{
					m_IsFacebookSuperfan = value;
					Bindings.Dispatch("IsFacebookSuperfan");
				}
			}
		}
		#endregion
		#endregion

		/// <summary> Units need time to initialize as singletons. We do a secondary ThemeInstance lookup lazily </summary>
		internal void PopulateThemeInstanceLookup()
		{
			// Rebuilt from scratch on every call. Dictionary.Add throws if two instances share a
			// ThemeID, and ThemeInstances must be non-null.
			ThemeInstanceLookupByThemeID = new Dictionary<string, ThemeInstanceVO>();
			int numThemes = ThemeInstances.Count;
			for (int i = 0; i < numThemes; ++i)
			{
				var themeInstanceVO = ThemeInstances[i];
				ThemeInstanceLookupByThemeID.Add(themeInstanceVO.ThemeID, themeInstanceVO);
			}
		}

		/// <summary> Units need time to initialize as singletons. We do a secondary CollectionSetInstance lookup lazily </summary>
		internal void PopulateCollectionSetInstanceLookup()
		{
			// Same rules as the theme lookup: a duplicate CollectionSetID throws, and a null
			// CollectionSets throws before any entry is added.
			CollectionSetInstanceLookupBySetID = new Dictionary<string, CollectionSetInstanceVO>();
			int numSets = CollectionSets.Count;
			for (int i = 0; i < numSets; ++i)
			{
				var collectionSetInstanceVO = CollectionSets[i];
				CollectionSetInstanceLookupBySetID.Add(collectionSetInstanceVO.CollectionSetID, collectionSetInstanceVO);
			}
		}

		/// <summary> Units need time to initialize as singletons. We do a secondary TutorialStep lookup lazily </summary>
		internal void PopulateTutorialStepLookup()
		{
			TutorialStepLookupByValue = new HashSet<string>();
			int numSteps = TutorialSteps.Count;
			for (int i = 0; i < numSteps; ++i)
			{
				var step = TutorialSteps[i];
				// Duplicate step values are tolerated here, unlike the dictionary lookups above,
				// so repeated steps collapse to one entry.
				if (!TutorialStepLookupByValue.Contains(step))
					TutorialStepLookupByValue.Add(step);
			}
		}

		/// <summary>
		/// Levels are 1-based in user data but the list is 0-based, so level 1 maps to index 0.
		/// Reads the shared AppContent user, not this instance; a level of 0 or above the list size
		/// throws.
		/// </summary>
		public LevelVO GetCurrentLevelVO()
		{
			return AppContent.Instance.AppData.GamePlayBlastMode.Levels[AppContent.Instance.UserData.Level - 1];
		}

		/// <summary>
		/// Level N maps to index N-1, so index N is the following level. Returns null at the last
		/// level, e.g. level 10 of 10 levels.
		/// </summary>
		public LevelVO GetNextLevelVO()
		{
			var level = AppContent.Instance.UserData.Level;
			var levels = AppContent.Instance.AppData.GamePlayBlastMode.Levels;
			if (level < levels.Count)
				return levels[level];
			
			return null;
		}
	}
}
