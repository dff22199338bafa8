/*
 * Holds one cell's number, prize amount and type, scratched and winner flags, and a linked entry.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using Altetia.Data;

    public class ScratchCardNumberVO : KAbstractDataVO
    {
        public int Number;

        public int PrizeValue;

        public int PrizeType;

        public bool IsScratched;

        public bool IsWinner;

        public ScratchCardNumberVO Match;
    }
}
