/*
 * Passes the chip amount to award to the level-up prompt.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class LevelUpPromptDataVO : KAbstractDataVO {
        public int ChipsToAward;
    }
}
