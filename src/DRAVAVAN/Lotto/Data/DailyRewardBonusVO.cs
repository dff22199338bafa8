/*
 * Reads one daily bonus entry from server data, including whether it is currently available.
 */
using Altetia.Data;
using System;

namespace DRAVAVAN.Lotto.Data {
    [Serializable]
    public class DailyRewardBonusVO : KAbstractDataVO {
        /// <summary>
        /// These two constants are the BonusName keys that UserDataSRVO looks up in its bonus
        /// dictionary to fill the main-menu and blast-mode daily rewards on AppContent.
        /// </summary>
        public const string BONUS_MAIN_MENU = "mainMenu";
        public const string BONUS_BLAST_MODE = "blastMode";

        public string BonusName;
        public int BonusType;
        public int BonusAmount;
        public int UserConsecutiveDays;

        public bool BonusAvailable;

        public override void DeserializeProperties() {
            BonusName = Serialization.DeserializeElement<string>("bonusName");
            // BonusType is read from bonusAmountType, not from a key named after the field.
            BonusType = Serialization.DeserializeElement<int>("bonusAmountType");
            BonusAmount = Serialization.DeserializeElement<int>("bonusAmount");
            UserConsecutiveDays = Serialization.DeserializeElement<int>("consecutiveDays");

            BonusAvailable = Serialization.DeserializeElement<bool>("bonusAvailable");
        }
    }
}
