/*
 * Holds one side of an account merge (an email, a level and a chip total) and is stored as a
 * nested element inside MergedAccountVO. Serialize and deserialize use the same keys (email,
 * level, chipTotal), so an instance written here reads back unchanged.
 */
using Altetia.Data;
using UnityEngine;
using System;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class MergedAccountDetailsVO : KAbstractDataVO {
        public string m_strEmail;
        public int m_nLevel;
        public int m_nChipTotal;

        public override void SerializeProperties() {
            Serialization.SerializeElement<string>("email", m_strEmail);
            Serialization.SerializeElement<int>("level", m_nLevel);
            Serialization.SerializeElement<int>("chipTotal", m_nChipTotal);
        }

        public override void DeserializeProperties() {
            m_strEmail = Serialization.DeserializeElement<string>("email");
            m_nLevel = Serialization.DeserializeElement<int>("level");
            m_nChipTotal = Serialization.DeserializeElement<int>("chipTotal");
        }
    }
}
