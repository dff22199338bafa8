/*
 * Reads the partial-win state from server data and keeps a small local record of what the user has
 * seen. PartialWinDataVO reads award counts, a status string and a date, derives a day of month
 * and three status flags from them, and writes back only the date. PartialWinStorageVO stores a
 * day and two seen flags and marks itself dirty whenever a setter changes one of them.
 */
using System;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class PartialWinDataVO : KAbstractDataVO
    {
        public string PartialStatus;

        public int PartialAwardAmount;

        public int PartialWinCards;
        public int PartialWinTokens;
        public int PartialWinCash;

        public int PowerPrizeCards;
        public int PowerPrizeTokens;
        public int PowerPrizeCash;

        public int PartialWinDay;

        public bool ArePartialWinsAwarded;
        public bool ArePartialWinsStillBeingProcessed;
        public bool HasNoWinsAwarded;

        private long m_PartialWinDate;

        public PartialWinDataVO()
        {
        }
        #region IDataVO implementation
        
        public override void DeserializeProperties ()
        {
            PartialStatus = Serialization.DeserializeElement<string>("partialStatus");

            PartialAwardAmount = Serialization.DeserializeElement<int>("partialAwardAmount");

            PartialWinCards = Serialization.DeserializeElement<int>("partialWinCards");
            PartialWinTokens = Serialization.DeserializeElement<int>("partialWinTokens");
            PartialWinCash = Serialization.DeserializeElement<int>("partialWinCash");

            PowerPrizeCards = Serialization.DeserializeElement<int>("powerPrizeCards");
            PowerPrizeTokens = Serialization.DeserializeElement<int>("powerPrizeTokens");
            PowerPrizeCash = Serialization.DeserializeElement<int>("powerPrizeCash");

            // Milliseconds since the Unix epoch, kept in a field so SerializeProperties can write
            // it back.
            m_PartialWinDate = Serialization.DeserializeElement<long>("partialDate");
            DateTime newDate = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
            newDate = newDate.AddMilliseconds(m_PartialWinDate);
            // Keeps only the day of the month in UTC and drops the month and year. For example,
            // 86400000 ms is one day past the epoch and gives Day 2.
            PartialWinDay = newDate.Day;

            // A null or empty status leaves all three flags false. Otherwise at most one flag
            // becomes true, by exact match on "noAwards", "processing" or "awarded", and any other
            // text leaves all three false.
            if(!string.IsNullOrEmpty(PartialStatus))
            {
                HasNoWinsAwarded = PartialStatus.Equals("noAwards");
                ArePartialWinsStillBeingProcessed = PartialStatus.Equals("processing");
                ArePartialWinsAwarded = PartialStatus.Equals("awarded");
            }
        }
        
        /// <summary>
        /// Writes only the date under "partialDate", so a reload from this output has no counts and
        /// no status.
        /// </summary>
        public override void SerializeProperties ()
        {
            Serialization.SerializeElement<long>("partialDate",m_PartialWinDate);
        }
        #endregion
    }

    public class PartialWinStorageVO : KAbstractDataVO
    {
        /// <summary>
        /// Set by any setter that changes a value. Nothing in this class clears it, so resetting it
        /// is left to the code that saves.
        /// </summary>
        public bool RequiresSave;

        private int m_PartialWinDay;
        public int PartialWinDay
        {
            get { return m_PartialWinDay; }
            set
            {
                // Assigning the same value does nothing and leaves RequiresSave untouched.
                if(value != m_PartialWinDay)
                {
                    m_PartialWinDay = value;
                    RequiresSave = true;
                }
            }
        }

        private bool m_HasSeenProcessing;
        public bool HasSeenProcessing
        {
            get { return m_HasSeenProcessing; }
            set
            {
                if(value != m_HasSeenProcessing)
                {
                    m_HasSeenProcessing = value;
                    RequiresSave = true;
                }
            }
        }

        private bool m_HasSeenAwarded;
        public bool HasSeenAwarded
        {
            get { return m_HasSeenAwarded; }
            set
            {
                if(value != m_HasSeenAwarded)
                {
                    m_HasSeenAwarded = value;
                    RequiresSave = true;
                }
            }
        }

        public PartialWinStorageVO()
        {
        }
        #region IDataVO implementation
        
        public override void DeserializeProperties ()
        {
            // Writes the backing fields directly, bypassing the setters, so loading does not mark
            // the record as needing a save.
            m_PartialWinDay = Serialization.DeserializeElement<int>("partialDay");
            m_HasSeenProcessing = Serialization.DeserializeElement<bool>("hasSeenProcessing");
            m_HasSeenAwarded = Serialization.DeserializeElement<bool>("hasSeenAwarded");
        }
        
        public override void SerializeProperties ()
        {
            Serialization.SerializeElement<int>("partialDay",m_PartialWinDay);
            Serialization.SerializeElement<bool>("hasSeenProcessing",m_HasSeenProcessing);
            Serialization.SerializeElement<bool>("hasSeenAwarded",m_HasSeenAwarded);
        }
        #endregion
    }
}
