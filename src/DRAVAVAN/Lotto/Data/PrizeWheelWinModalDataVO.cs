/*
 * Passes titles, a reward, a winner and an auto-claim flag to the prize wheel win modal. Mod
 * starts at 1.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class PrizeWheelWinModalDataVO : KAbstractDataVO {
        public string TitleMessage;
        public string SubTitleMessage;
        public int Mod = 1;
        public RewardVO Reward;
        public DRAVAVANWinnerVO Winner;
        public bool WasAutoClaimed;
    }
}
