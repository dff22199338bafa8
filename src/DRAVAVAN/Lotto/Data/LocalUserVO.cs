/*
 * Holds the locally saved player profile and settings: identity fields, sign-in ticket, name,
 * audio mute flags, last played theme and bet, and per-room lotto tickets. SerializeProperties and
 * DeserializeProperties write and read the saved subset under fixed keys, and on load an older
 * AccountType value is translated into a UserType code. The AuthTicket getter expires the stored
 * ticket after a configured number of minutes, and the FullName setter filters out blank or
 * placeholder names. So reading either property can give something other than what was last
 * assigned.
 */
#pragma warning disable 414

using System;
using System.Collections.Generic;
using UnityEngine;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class LocalUserVO : KAbstractDataVO {
        public bool IsFirstTimeUser;
        /// <summary>
        /// Starts at -1 and keeps that value when neither a stored UserType nor a legacy mapping
        /// applies.
        /// </summary>
        public int UserType = -1;
        /// <summary>
        /// Private and never reassigned in this class, so SerializeProperties always writes -1
        /// under AccountType. Data saved by this code therefore loads through the UserType branch,
        /// while older data holding 0, 1 or 2 is mapped on load.
        /// </summary>
        private int m_LegacyAccountType = -1;

        [SerializeField]
        public bool IsFacebookConnected;
        public string EmailAddress;
        public string ConfirmedEmailAddress;

        public string FacebookID;
        public string FacebookTokenForBusiness;
        public string UUID;
        public int FacebookFriendCount;

        public bool IsFullRegistered;

        /// <summary>
        /// UTC ticks of when the ticket was obtained. The AuthTicket getter measures the ticket's
        /// age from this value.
        /// </summary>
        public long AuthTicketAcquiredTime;
        private string m_AuthTicket;
        /// <summary>
        /// The getter compares elapsed minutes with the configured AuthTicketExpiration and, once
        /// the limit is reached, clears the stored ticket for good rather than just hiding it. For
        /// example, with an expiration of 60, a ticket acquired 75 minutes ago reads as null from
        /// then on. An acquired time of 0 counts from year one, so it reads as expired for any
        /// practical limit. The setter does not touch AuthTicketAcquiredTime, so both must be
        /// updated together.
        /// </summary>
        public string AuthTicket {
            get {
                DateTime present = DateTime.UtcNow;
                DateTime past = new DateTime(AuthTicketAcquiredTime, DateTimeKind.Utc);

                TimeSpan ts = present - past;

                if (ts.TotalMinutes >= AppContent.Instance.AppData.Config.AuthTicketExpiration) {
                    m_AuthTicket = null;
                }

                return m_AuthTicket;
            }
            set {
                m_AuthTicket = value;
            }
        }

        private string m_FullName;
        /// <summary>
        /// Assignments are filtered. While a real name is stored, null, empty and the literal "null
        /// null" are ignored, so a blank value cannot erase the name. While the stored name is
        /// "guest" in any letter case, those same values clear it to null. Any other value replaces
        /// the current name. For example, with "Guest" stored, setting "" gives null; with a
        /// two-word name stored, setting "" leaves it unchanged.
        /// </summary>
        public string FullName {
            get {
                return m_FullName;
            }
            set {
                string tempName = value;

                if (m_FullName != null && m_FullName.ToLower() == "guest") {
                    if (tempName == null || tempName == string.Empty || tempName == "null null") {
                        tempName = null;
                    }

                    m_FullName = tempName;
                } else {
                    if (tempName == null || tempName == string.Empty || tempName == "null null") {
                        return;
                    }

                    m_FullName = tempName;
                }
            }
        }

        /// <summary>
        /// Returns the text before the first space of the stored name, or "NoName" when no name is
        /// stored. A name with a leading space yields an empty string.
        /// </summary>
        public string FirstName {
            get {
                if (m_FullName != null) {
                    string[] strArray = m_FullName.Split(' ');

                    return strArray[0];
                }

                return "NoName";
            }
        }

        /// <summary>
        /// The only way to clear a non-guest name, since the FullName setter ignores null in that
        /// case.
        /// </summary>
        public void ClearFullName() {
            m_FullName = null;
        }

        /// <summary>
        /// True for any stored name except "guest" in any letter case.
        /// </summary>
        public bool HasActualFullName() {
            if (m_FullName != null && m_FullName.ToLower() != "guest") {
                return true;
            }

            return false;
        }

        public bool IsMusicMuted;

        public bool IsSFXMuted;

        public bool HasPlayedBlast;

        /// <summary>
        /// Defaults to true and is neither written nor read by the serialization methods here.
        /// </summary>
        public bool ShouldValidateAuth = true;

        public int LastPlayingBetLevel;
        public string LastThemeIDPlayed;

        public PartialWinDataVO PartialWinData;

        /// <summary>
        /// Saved under the key RoomLottoTickets, which differs from the field name. The active
        /// flags are kept as a separate bool list under their own key.
        /// </summary>
        public List<LottoTicketVO> RoomLottoTicketNumbers;

        public List<bool> RoomActiveLottoTickets;

        public bool ShouldForceBlastBallSpin;

        public string Password;
        public string Source;

        /// <summary>
        /// Writes the saved subset. IsFirstTimeUser, PartialWinData, ShouldValidateAuth, Password
        /// and Source are not written here. AuthTicket is read through its getter, so an expired
        /// ticket is saved as null.
        /// </summary>
        public override void SerializeProperties() {
            Serialization.SerializeElement<string>("EmailAddress", EmailAddress);
            Serialization.SerializeElement<string>("FacebookID", FacebookID);
            Serialization.SerializeElement<string>("FacebookTokenForBusiness", FacebookTokenForBusiness);
            Serialization.SerializeElement<string>("UUID", UUID);
            Serialization.SerializeElement<bool>("IsFacebookConnected", IsFacebookConnected);
            Serialization.SerializeElement<int>("FacebookFriendCount", FacebookFriendCount);

            Serialization.SerializeElement<string>("FullName", FullName);

            Serialization.SerializeElement<bool>("IsMusicMuted", IsMusicMuted);
            Serialization.SerializeElement<bool>("IsSFXMuted", IsSFXMuted);

            Serialization.SerializeElement<bool>("IsFullRegistered", IsFullRegistered);
            Serialization.SerializeElement<string>("AuthTicket", AuthTicket);
            Serialization.SerializeElement<long>("AuthTicketAcquiredTime", AuthTicketAcquiredTime);

            Serialization.SerializeElement<string>("ConfirmedEmailAddress", ConfirmedEmailAddress);

            Serialization.SerializeElement<bool>("ShouldForceBlastBallSpin", ShouldForceBlastBallSpin);

            Serialization.SerializeListVO<LottoTicketVO>("RoomLottoTickets", this.RoomLottoTicketNumbers);
            Serialization.SerializeList<bool>("RoomActiveLottoTickets", this.RoomActiveLottoTickets);

            Serialization.SerializeElement<bool>("HasPlayedBlast", this.HasPlayedBlast);

            Serialization.SerializeElement<int>("LastPlayingBetLevel", this.LastPlayingBetLevel);
            Serialization.SerializeElement<string>("LastThemeIDPlayed", this.LastThemeIDPlayed);

            Serialization.SerializeElement<int>("UserType", this.UserType);
            Serialization.SerializeElement<int>("AccountType", this.m_LegacyAccountType);
        }

        /// <summary>
        /// Reads the same keys back. AuthTicket is assigned before AuthTicketAcquiredTime; the
        /// order does not matter, because only the getter looks at the time. FullName passes
        /// through its filtering setter, so a blank stored name leaves the current value in place.
        /// </summary>
        public override void DeserializeProperties() {
            EmailAddress = Serialization.DeserializeElement<string>("EmailAddress");
            ConfirmedEmailAddress = Serialization.DeserializeElement<string>("ConfirmedEmailAddress");
            FacebookID = Serialization.DeserializeElement<string>("FacebookID");
            FacebookTokenForBusiness = Serialization.DeserializeElement<string>("FacebookTokenForBusiness");
            UUID = Serialization.DeserializeElement<string>("UUID");
            IsFacebookConnected = Serialization.DeserializeElement<bool>("IsFacebookConnected");
            FacebookFriendCount = Serialization.DeserializeElement<int>("FacebookFriendCount");

            FullName = Serialization.DeserializeElement<string>("FullName");

            IsMusicMuted = Serialization.DeserializeElement<bool>("IsMusicMuted");
            IsSFXMuted = Serialization.DeserializeElement<bool>("IsSFXMuted");

            IsFullRegistered = Serialization.DeserializeElement<bool>("IsFullRegistered");
            AuthTicket = Serialization.DeserializeElement<string>("AuthTicket");
            ShouldForceBlastBallSpin = Serialization.DeserializeElement<bool>("ShouldForceBlastBallSpin");

            RoomLottoTicketNumbers = Serialization.DeserializeListVO<LottoTicketVO>("RoomLottoTickets");
            RoomActiveLottoTickets = Serialization.DeserializeList<bool>("RoomActiveLottoTickets");

            AuthTicketAcquiredTime = Serialization.DeserializeElement<long>("AuthTicketAcquiredTime");

            HasPlayedBlast = Serialization.DeserializeElement<bool>("HasPlayedBlast");

            LastPlayingBetLevel = Serialization.DeserializeElement<int>("LastPlayingBetLevel");
            LastThemeIDPlayed = Serialization.DeserializeElement<string>("LastThemeIDPlayed");

            // Legacy AccountType values map 0 to FACEBOOK, 1 to UUID and 2 to P11. Any other value
            // except -1 matches no case and leaves UserType as it was. The UserType key is read
            // only when AccountType is -1.
            int legacyAccountType = Serialization.DeserializeElement<int>("AccountType");
            if(legacyAccountType != -1){
                switch(legacyAccountType){
                    case 0:
                        UserType = (int)DRAVAVANUserType.FACEBOOK;

                        break;
                    case 2:
                        UserType = (int)DRAVAVANUserType.P11;

                        break;
                    case 1:
                        UserType = (int)DRAVAVANUserType.UUID;

                        break;
                }
            } else {
                UserType = Serialization.DeserializeElement<int>("UserType");
            }
        }
    }
}
