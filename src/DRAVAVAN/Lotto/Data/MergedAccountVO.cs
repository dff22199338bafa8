/*
 * Pairs the deleted account and the final account of a merge. Each is a MergedAccountDetailsVO
 * stored as a nested element under deletedAccount and finalAccount.
 */
using Altetia.Data;
using UnityEngine;
using System;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class MergedAccountVO : KAbstractDataVO {
        public MergedAccountDetailsVO m_voDeletedAccount;
        public MergedAccountDetailsVO m_voFinalAccount;

        /// <summary>
        /// Both directions use the same two keys, and each nested object is written and read by
        /// MergedAccountDetailsVO's own methods.
        /// </summary>
        public override void SerializeProperties() {
            Serialization.SerializeElementVO<MergedAccountDetailsVO>("deletedAccount", m_voDeletedAccount);
            Serialization.SerializeElementVO<MergedAccountDetailsVO>("finalAccount", m_voFinalAccount);
        }

        public override void DeserializeProperties() {
            m_voDeletedAccount = Serialization.DeserializeElementVO<MergedAccountDetailsVO>("deletedAccount");
            m_voFinalAccount = Serialization.DeserializeElementVO<MergedAccountDetailsVO>("finalAccount");
        }
    }
}
