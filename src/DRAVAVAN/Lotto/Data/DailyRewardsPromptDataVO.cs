/*
 * Passes the returned day count and total chips awarded to a daily rewards prompt.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class DailyRewardsPromptDataVO : KAbstractDataVO {
        public int DaysReturned;
        public int TotalChipsAwarded;
    }
}
