/*
 * Passes a theme instance and a win amount to the high-low minigame modal.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class HighLowMinigameModalDataVO : KAbstractDataVO {
        public ThemeInstanceVO ThemeInstanceData;
        public int WinAmount;
    }
}
