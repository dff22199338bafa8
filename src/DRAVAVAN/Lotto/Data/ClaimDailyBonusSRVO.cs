/*
 * Reads the reply to a daily bonus claim. bonusClaimed is read only when the base parse reports
 * ErrorCode 0; otherwise IsBonusClaimed stays false.
 */
using System;
using Altetia.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class ClaimDailyBonusSRVO : BaseServer20DataVO {
        public bool IsBonusClaimed;

        public override void DeserializeProperties() {
            base.DeserializeProperties();

            if (ErrorCode == 0) {
                IsBonusClaimed = Serialization.DeserializeElement<bool>("bonusClaimed");
            }

        }
    }
}
