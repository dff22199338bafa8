/*
 * Holds the path data this controller reads during preload.
 */
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class ViewPrizeWheelInitData
    {
        public LottoPathElementDataVO LottoPathData;
    }
}
