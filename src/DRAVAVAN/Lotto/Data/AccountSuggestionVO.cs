/*
 * Holds one suggested account sent by the server: its email, masked email, member token, token
 * balance and the date of its last token transaction. SerializeProperties writes four of these
 * fields. LastDate is filled only when reading and is never written back.
 */
using Altetia.Data;
using UnityEngine;
using System;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class AccountSuggestionVO : KAbstractDataVO {
        public string Email;
        public string GlobalMemberToken;
        public string MaskedEmail;
        public int TokenBalance;
        public DateTime LastDate;

        public override void SerializeProperties() {
            Serialization.SerializeElement<string>("email", Email);
            Serialization.SerializeElement<string>("globalMemberToken", GlobalMemberToken);
            Serialization.SerializeElement<string>("maskedEmail", MaskedEmail);

            Serialization.SerializeElement<int>("tokenBalance", TokenBalance);
        }

        public override void DeserializeProperties() {
            Email = Serialization.DeserializeElement<string>("email");
            GlobalMemberToken = Serialization.DeserializeElement<string>("globalMemberToken");
            MaskedEmail = Serialization.DeserializeElement<string>("maskedEmail");
            TokenBalance = Serialization.DeserializeElement<int>("tokenBalance");

            // The date arrives as text under tokenTransactionDate. An empty string falls back to
            // the local current time instead of being parsed.
            string dateHolder = Serialization.DeserializeElement<string>("tokenTransactionDate");
            if(dateHolder != string.Empty){
                LastDate = DateTime.Parse(dateHolder);
            } else {
                LastDate = DateTime.Now;
            }
        }
    }
}
