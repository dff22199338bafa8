namespace DRAVAVAN.Lotto.Game
{
    /// <summary>
    /// All the types of prizes the user can win when playing the prize wheel
    /// </summary>
    public enum PrizeType
    {
        /// <summary>
        /// None is 0, so a prize left at its default value reads as no prize.
        /// </summary>
        None = 0,
        Tokens = 1,
        Cash = 2
    }
}
