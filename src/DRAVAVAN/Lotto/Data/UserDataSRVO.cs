/*
 * Parses the full user profile reply and turns it into a UserDataVO. After the base parse, a zero
 * ErrorCode leads first to checks for account suggestions and merge data. If either list is
 * non-empty, it replaces ErrorCode with a client code and parsing stops before any profile data is
 * read, leaving User null. Otherwise the raw server parts are stored in private fields, timestamps
 * are converted to ticks, and tutorials and bonuses are reshaped. PopulateUser then copies
 * everything into User and publishes the daily reward bonuses on AppContent.
 */
#pragma warning disable 0414

using System;
using System.Collections.Generic;
using Altetia.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class UserDataSRVO : BaseServer20DataVO {
        /// <summary>
        /// These private fields hold the raw server parts only between DeserializeProperties and
        /// PopulateUser. User is the public result.
        /// </summary>
        private sUserVO m_User;
        private sUserDataVO m_UserData;
        private List<sCurrentSegmentVO> m_CurrentSegments;
        private List<RedeemedSegmentVO> m_RedeemedSegmentPromos;
        private int m_GiftTotal;
        private long m_LastPrizeWheelTransaction;
        private long m_LastScratchCardTransaction;
        private List<string> m_Tutorials;
        private List<ThemeInstanceVO> m_ThemeInstances;
        private List<CollectionSetInstanceVO> m_CollectionSets;
        private bool m_ShouldValidateAuth;
        private Dictionary<string, DailyRewardBonusVO> m_UserBonuses;

        public List<AccountSuggestionVO> AccountSuggestions;
        public List<AccountMergeSuggestionVO> MergeData;
        public UserDataVO User;

        public override void DeserializeProperties() {
            base.DeserializeProperties();

            if (ErrorCode == 0) {
                // Suggestions are checked before merge data, so a reply carrying both reports only
                // IL_20_ACCOUNT_SUGGESTION and leaves MergeData null.
                AccountSuggestions = Serialization.DeserializeListVO<AccountSuggestionVO>("accountSuggestion");

                if (AccountSuggestions != null && AccountSuggestions.Count > 0) {
                    ErrorCode = ServerConstants.IL_20_ACCOUNT_SUGGESTION;

                    return;
                }
                MergeData = Serialization.DeserializeListVO<AccountMergeSuggestionVO>("mergeData");

                if (MergeData != null && MergeData.Count > 0) {
                    ErrorCode = ServerConstants.IL_20_ACCOUNT_MERGE;

                    return;
                }

                int i;
                double doubleDate = 0;

                m_User = Serialization.DeserializeElementVO<sUserVO>("user");
                m_UserData = Serialization.DeserializeElementVO<sUserDataVO>("userData");
                m_CurrentSegments = Serialization.DeserializeListVO<sCurrentSegmentVO>("currentSegments");
                m_RedeemedSegmentPromos = Serialization.DeserializeListVO<RedeemedSegmentVO>("redeemedSegmentPromos");
                m_GiftTotal = Serialization.DeserializeElement<int>("giftTotal");

                // Transaction times arrive as milliseconds since the Unix epoch in UTC and are
                // stored as .NET ticks. For example, 86,400,000 becomes 1970-01-02 00:00 UTC. A
                // value of 0 gives the epoch itself, 621,355,968,000,000,000 ticks, not zero.
                doubleDate = Serialization.DeserializeElement<double>("lastPrizeWheelTransaction");
                DateTime startDate = DateTime.SpecifyKind(new DateTime(1970, 1, 1, 0, 0, 0), DateTimeKind.Utc);
                startDate = startDate.AddMilliseconds(doubleDate);
                m_LastPrizeWheelTransaction = startDate.Ticks;

                doubleDate = Serialization.DeserializeElement<double>("lastScratchCardTransaction");
                startDate = DateTime.SpecifyKind(new DateTime(1970, 1, 1, 0, 0, 0), DateTimeKind.Utc);
                startDate = startDate.AddMilliseconds(doubleDate);
                m_LastScratchCardTransaction = startDate.Ticks;

                // Only each tutorial's value string is kept, in the order received.
                List<sTutorialVO> tutorials = Serialization.DeserializeListVO<sTutorialVO>("tutorials");
                m_Tutorials = new List<string>();
                for (i = 0; i < tutorials.Count; ++i) {
                    m_Tutorials.Add(tutorials[i].value);
                }

                m_ThemeInstances = Serialization.DeserializeListVO<ThemeInstanceVO>("themes");

                m_CollectionSets = Serialization.DeserializeListVO<CollectionSetInstanceVO>("collectionSets");

                m_ShouldValidateAuth = Serialization.DeserializeElement<bool>("validateAuth");

                // Only bonuses flagged BonusAvailable enter the dictionary, keyed by BonusName.
                // Null entries are skipped, and two available bonuses with the same name make
                // Dictionary.Add throw.
                m_UserBonuses = new Dictionary<string, DailyRewardBonusVO>();
                List<DailyRewardBonusVO> bonuses = Serialization.DeserializeListVO<DailyRewardBonusVO>("dailyBonuses");
                if (bonuses != null) {
                    for (i = 0; i < bonuses.Count; ++i) {
                        DailyRewardBonusVO bonusVO = bonuses[i];

                        if (bonusVO != null && bonusVO.BonusAvailable) {
                            m_UserBonuses.Add(bonusVO.BonusName, bonusVO);
                        }
                    }
                }

                // Runs last because it reads every private field filled above.
                PopulateUser();
            } else if (ErrorCode == 100 && ErrorDescription == "email") {
                ErrorCode = ServerConstants.IL_20_EMAIL_ACCOUNT_EXISTS_20;

                return;
            }
        }

        /// <summary>
        /// Builds User from the parsed parts. Chips are set through SetInitialChips rather than by
        /// plain assignment. The three lookup builders run at the end, after the theme, collection
        /// set and tutorial lists they are named for have been assigned.
        /// </summary>
        private void PopulateUser() {
            User = new UserDataVO();

            User.ID = m_User.id;
            User.FacebookID = m_UserData.facebookId;

            User.Level = m_UserData.level;
            User.GiftTotal = m_GiftTotal;
            User.TotalChipsWon = m_UserData.totalChipsWon;
            User.GamesPlayed = m_UserData.gamesPlayed;
            User.NumbersMatched = m_UserData.numbersMatched;

            User.ShouldValidateAuth = m_ShouldValidateAuth;

            User.LastPlayedPrizeWheelAt = m_LastPrizeWheelTransaction;
            User.LastPlayedScratchCardsAt = m_LastScratchCardTransaction;

            User.CollectionSets = m_CollectionSets;
            User.ThemeInstances = m_ThemeInstances;
            User.RedeemedSegments = m_RedeemedSegmentPromos;
            User.TutorialSteps = m_Tutorials;
            User.IsFullRegistered = m_UserData.isFullRegistered;
            // UUID is taken from the user part's gmt field.
            User.UUID = m_User.gmt;
            User.UserType = m_User.userType;

            User.SetInitialChips(m_UserData.chips);
            User.Tokens = m_UserData.tokens;
            User.XP = m_UserData.xp;

            // The connection flag is derived rather than read: it is true whenever facebookId is
            // non-empty.
            User.IsFacebookConnected = !String.IsNullOrEmpty(m_UserData.facebookId);
            User.HasCollectedFacebookBonus = m_UserData.hasCollectedFacebookBonus;
            User.HasCollectedDRAVAVANBonus = m_UserData.hasCollectedDravavanBonus;
            User.IsFacebookSuperfan = m_UserData.facebookSuperFan;
            User.UserBonuses = m_UserBonuses;

            //Set bonuses
            if (m_UserBonuses != null) {
                // AppContent's daily reward entries are set only for keys that are present. When a
                // bonus is absent or was unavailable, the previous AppContent value is left
                // unchanged.
                if (m_UserBonuses.ContainsKey(DailyRewardBonusVO.BONUS_MAIN_MENU)) {
                    AppContent.Instance.DailyRewardMainMenu = m_UserBonuses[DailyRewardBonusVO.BONUS_MAIN_MENU];
                }

                if (m_UserBonuses.ContainsKey(DailyRewardBonusVO.BONUS_BLAST_MODE)) {
                    AppContent.Instance.DailyRewardBlastMode = m_UserBonuses[DailyRewardBonusVO.BONUS_BLAST_MODE];
                }
            }


            // Each current segment is reduced to its Code string, kept in the order received.
            User.CurrentSegments = new List<string>();
            for (int i = 0; i < m_CurrentSegments.Count; ++i) {
                User.CurrentSegments.Add(m_CurrentSegments[i].Code);
            }
            

            User.PopulateThemeInstanceLookup();
            User.PopulateCollectionSetInstanceLookup();
            User.PopulateTutorialStepLookup();
        }
    }

    /// <summary>
    /// Reads the user part of the reply: a 64-bit id, the gmt string and a userType code.
    /// PopulateUser copies these into User.ID, User.UUID and User.UserType.
    /// </summary>
    class sUserVO : KAbstractDataVO {
        public long id;
        public string gmt;
        public int userType;

        public override void DeserializeProperties() {
            id = Serialization.DeserializeElement<long>("id");
            gmt = Serialization.DeserializeElement<string>("gmt");
            userType = Serialization.DeserializeElement<int>("userType");
        }
    }
}
