/*
 * Reads a server response that lists lotto card groups and places each group in a named field
 * according to its name. Each LottoCardDataVO group holds CardDataVO cards. Each card holds its
 * drawing details and CardEntryDataVO entries with the user's numbers and match count. Timestamps
 * arrive as milliseconds since the Unix epoch and are stored as DateTime ticks.
 */
using System;
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class LottoPathCardsDataVO : BaseServer20DataVO
    {
        /// <summary>
        /// Group names are matched exactly against each group's Name to choose the field the group
        /// lands in.
        /// </summary>
        public const string DAY_TIME_POWER_PRIZE_CARDS = "daytimePowerPrize";
        public const string NIGHT_TIME_POWER_PRIZE_CARDS = "twilightPowerPrize";
        public const string DAY_TIME_LOTTO_CARDS = "daytime";
        public const string NIGHT_TIME_LOTTO_CARDS = "twilight";
        public const string VIP_DAYTIME_LOTTO_CARDS = "vipDaytime";
        public const string VIP_TWILIGHT_LOTTO_CARDS = "vipTwilight";
        
        public LottoCardDataVO PowerPrizeCards;
        public LottoCardDataVO DayTimePowerPrizeCards;
        public LottoCardDataVO NightTimePowerPrizeCards;
        public LottoCardDataVO DayTimeLottoCards;
        public LottoCardDataVO NightTimeLottoCards;
        public LottoCardDataVO VIPDayTimeLottoCards;
        public LottoCardDataVO VIPTwilightLottoCards;

        /// <summary>
        /// Holds all groups as read, including any whose name matches none of the constants.
        /// </summary>
        private List<LottoCardDataVO> m_DataVO;

        public LottoPathCardsDataVO()
        {
        }

        #region IDataVO implementation

        public override void DeserializeProperties ()
        {
            // Groups are read only when ErrorCode is zero; otherwise every group field stays null.
            if(ErrorCode == 0)
            {
                m_DataVO = Serialization.DeserializeListVO<LottoCardDataVO>("data");
                // A group whose name matches no constant is skipped. If two groups share a name,
                // the later one replaces the earlier. A group missing from the response leaves its
                // field null.
                foreach(var card in m_DataVO)
                {
                    // string.Equals is ordinal and case-sensitive, so "Daytime" would not match
                    // "daytime".
                    if(card.Name.Equals(DAY_TIME_POWER_PRIZE_CARDS))
                    {
                        DayTimePowerPrizeCards = card;
                    }
                    else if(card.Name.Equals(NIGHT_TIME_POWER_PRIZE_CARDS))
                    {
                        NightTimePowerPrizeCards = card;
                    }
                    else if(card.Name.Equals(DAY_TIME_LOTTO_CARDS))
                    {
                        DayTimeLottoCards = card;
                    }
                    else if(card.Name.Equals(NIGHT_TIME_LOTTO_CARDS))
                    {
                        NightTimeLottoCards = card;
                    }
                    else if (card.Name.Equals(VIP_DAYTIME_LOTTO_CARDS)) 
                    {
                        VIPDayTimeLottoCards = card;
                    }
                    else if (card.Name.Equals(VIP_TWILIGHT_LOTTO_CARDS)) 
                    {
                        VIPTwilightLottoCards = card;
                    }
                }
            }
        }
        
        #endregion
    }

    /// <summary>
    /// One named group of cards, such as "daytime" or "vipTwilight", with its card list.
    /// </summary>
    public class LottoCardDataVO : KAbstractDataVO
    {
        public string Name;
        public List<CardDataVO> Cards;
        
        public LottoCardDataVO()
        {
        }
        
        #region IDataVO implementation
        
        public override void DeserializeProperties ()
        {
            Name = Serialization.DeserializeElement<string>("name");
            Cards = Serialization.DeserializeListVO<CardDataVO>("cards");
        }
        
        #endregion
    }

    /// <summary>
    /// One card: how many primary and secondary numbers to pick, the reward value, the winning
    /// numbers, a status string, two dates stored as ticks, and the user's entries.
    /// </summary>
    public class CardDataVO : KAbstractDataVO
    {
        public string VanityName;
        public string MatchKey;
        
        public int NumbersToPick;
        public int SecondaryNumbersToPick;
        public long DrawingDate;
        
        public int RewardValue;
        
        public List<int> WinningNumbers;
        public List<int> SecondaryWinningNumbers;
        
        public string Status;
        
        public long CardDate;

        public List<CardEntryDataVO> CardEntries;
        
        public CardDataVO()
        {
            
        }
        
        #region IDataVO implementation
        
        public override void DeserializeProperties ()
        {
            VanityName = Serialization.DeserializeElement<string>("vanityName");
            MatchKey = Serialization.DeserializeElement<string>("matchKey");
            NumbersToPick = Serialization.DeserializeElement<int>("numbersToPick");
            SecondaryNumbersToPick = Serialization.DeserializeElement<int>("secondaryNumbersToPick");
            RewardValue = Serialization.DeserializeElement<int>("rewardValue");
            WinningNumbers = Serialization.DeserializeList<int>("winningNumbers");
            SecondaryWinningNumbers = Serialization.DeserializeList<int>("secondaryWinningNumbers");
            Status = Serialization.DeserializeElement<string>("status");
            
            // The server gives milliseconds since the Unix epoch. Adding them to the epoch and
            // taking Ticks gives DateTime ticks; for example, 86400000 ms (one day) gives
            // 621356832000000000, one day past the epoch's 621355968000000000.
            double servertime = Serialization.DeserializeElement<double>("drawingDate");
            DateTime lottoDrawDate = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
            lottoDrawDate = lottoDrawDate.AddMilliseconds(servertime);
            DrawingDate = lottoDrawDate.Ticks;
            
            // Applies the same conversion to the card date, reusing the servertime variable.
            servertime = Serialization.DeserializeElement<double>("cardDate");
            DateTime cardDate = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
            cardDate = cardDate.AddMilliseconds(servertime);
            CardDate = cardDate.Ticks;

            CardEntries = Serialization.DeserializeListVO<CardEntryDataVO>("entries");
        }
        
        #endregion
    }

    /// <summary>
    /// One user entry on a card: the primary and secondary numbers and the match count the server
    /// reports.
    /// </summary>
    public class CardEntryDataVO : KAbstractDataVO
    {
        public List<int> YourNumbers;
        public List<int> YourSecondaryNumbers;

        public int NumberOfMatches;
        
        public CardEntryDataVO()
        {
        }
        
        #region IDataVO implementation
        
        public override void DeserializeProperties ()
        {
            YourNumbers = Serialization.DeserializeList<int>("userNumbers");
            YourSecondaryNumbers = Serialization.DeserializeList<int>("userSecondaryNumbers");
            NumberOfMatches = Serialization.DeserializeElement<int>("numberOfMatches");
        }
        
        #endregion
    }
}
