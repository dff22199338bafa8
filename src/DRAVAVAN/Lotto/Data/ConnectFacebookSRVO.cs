/*
 * Reads the reply to a Facebook connect request.
 */
using System;
using System.Collections.Generic;
using Altetia.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class ConnectFacebookSRVO : BaseServer20DataVO {
        public List<AccountMergeSuggestionVO> MergeData;

        public override void DeserializeProperties() {
            base.DeserializeProperties();

            // Unlike the VOs that read only on success, this reads mergeData only when the base
            // parse reports a nonzero ErrorCode. On success MergeData stays null.
            if (ErrorCode != 0) {
                MergeData = Serialization.DeserializeListVO<AccountMergeSuggestionVO>("mergeData");
            }

        }

    }
}
