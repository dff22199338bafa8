/*
 * Carries a list of winning-bonus flags and a count of bonus balls acquired for a modal, both set
 * once through the constructor.
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class FreeBlastsAchievedModalDataVO : KAbstractDataVO
    {
        public List<bool> WinningBonuses;
        public int BonusBallsAcquired;

        public FreeBlastsAchievedModalDataVO(List<bool> _winningBonuses, int _bonusBallsAcquired)
        {
            // Stores the caller's list reference, not a copy, so later changes to that list also
            // show here.
            WinningBonuses = _winningBonuses;
            BonusBallsAcquired = _bonusBallsAcquired;
        }
    }
}
