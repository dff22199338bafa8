/*
 * Pairs a curtain prize result with theme instance data for the curtain minigame; code fills it.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class CurtainMinigameDataVO : KAbstractDataVO
    {
        public CurtainPrizeVO CurtainPrize;
        public ThemeInstanceVO ThemeInstanceData;

        public CurtainMinigameDataVO()
        {
        }
    }
}
