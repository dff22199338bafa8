/*
 * Data for one wheel slot: its prize type and quantity.
 */
using Altetia.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class PrizeWheelItemDataVO : KAbstractDataVO
    {
        public PrizeType Type;
        public int Quantity;
    }
}
