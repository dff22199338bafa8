/*
 * Holds one lotto path data object as power-ball view init data.
 */
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
    public class ViewPowerBallInitData
    {
        public LottoPathElementDataVO LottoPathData;
    }
}
