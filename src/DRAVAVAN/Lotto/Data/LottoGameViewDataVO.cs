/*
 * Passes a theme instance and a jackpot index to the lotto game view.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class LottoGameViewDataVO : KAbstractDataVO {
        public ThemeInstanceVO ThemeInstanceData;
        public int JackpotIndex;
    }
}
