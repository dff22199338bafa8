/*
 * Produces the list of prize-wheel slots as a command that finishes inside ExecuteActual without
 * waiting. Callers attach OnComplete before Execute and read WheelItems afterwards. The list
 * always has sixteen entries: indices 0, 4, 8 and 12 are cash prizes of 100, and the rest are
 * token prizes that grow with position.
 */
using System.Collections.Generic;

using Altetia.Command;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    public class GetPrizeWheelItemsCommand : AbstractCommand
    {
        /// <summary>
        /// Null until the command has executed.
        /// </summary>
        public List<PrizeWheelItemDataVO> WheelItems
        {
            get
            {
                return m_WheelItems;
            }
        }

        List<PrizeWheelItemDataVO> m_WheelItems;

        protected override void ExecuteActual()
        {
            m_WheelItems = TempGetWheelItems();

            CompleteCommand();
        }

        /// <summary>
        /// Example values: i=0 gives Cash 100, i=1 gives Tokens 200, i=3 gives Tokens 400, i=4
        /// gives Cash 100, and i=15 gives Tokens 1600.
        /// </summary>
        List<PrizeWheelItemDataVO> TempGetWheelItems()
        {
            var v = new List<PrizeWheelItemDataVO>(16);

            // The bound is Capacity, fixed at 16 by the constructor, not Count, which grows as
            // items are added.
            for (int i = 0; i < v.Capacity; i++)
            {
                PrizeWheelItemDataVO iVO;

                if (i % 4 != 0)
                {
                    iVO = new PrizeWheelItemDataVO
                    {
                        Type = PrizeType.Tokens,
                        Quantity = ((i + 1) * 100)
                    };
                }
                else
                {
                    iVO = new PrizeWheelItemDataVO
                    {
                        Type = PrizeType.Cash,
                        Quantity = 100
                    };
                }

                v.Add(iVO);
            }

            return v;
        }
    }
}
