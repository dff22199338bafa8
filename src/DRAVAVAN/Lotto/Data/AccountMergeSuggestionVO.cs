/*
 * Reads one account-merge suggestion from server data: an email, level, token total and type
 * string, each under its own camel-case key. Only deserialization is defined, so this type is read
 * and never written.
 */
using Altetia.Data;
using UnityEngine;
using System;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class AccountMergeSuggestionVO : KAbstractDataVO {
        public string Email;
        public int Level;
        public int TokenTotal;
        public string Type;

        public override void DeserializeProperties() {
            Email = Serialization.DeserializeElement<string>("email");

            Level = Serialization.DeserializeElement<int>("level");

            TokenTotal = Serialization.DeserializeElement<int>("tokenTotal");


            Type = Serialization.DeserializeElement<string>("type");
        }
    }
}
