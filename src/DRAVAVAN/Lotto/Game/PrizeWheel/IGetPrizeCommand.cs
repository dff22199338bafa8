using Altetia.Command;

namespace DRAVAVAN.Lotto.Game.PrizeWheel
{
    /// <summary>
    /// Interface added to get the prize from any source
    /// </summary>
    public interface IGetPrizeCommand : ICommand
    {
        /// <summary>
        /// Index of the won prize; Reset should clear it so the same command can be run again for
        /// the next spin.
        /// </summary>
        int PrizeIndex { get; }
        void Reset();
    }
}
