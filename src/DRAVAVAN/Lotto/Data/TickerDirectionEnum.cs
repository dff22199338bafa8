namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// When we animate the prize amount won (for instance after a Scratch card) or the purchase amount (before the player launches the scratch card)
    /// This enum contains the directions between two numbers are ticked. There are different values for inactive text fields (from right) and the chips total (from below)
    /// </summary>
    public enum TickerDirectionEnum
    {
        /// <summary>
        /// Explicit values keep each direction's number stable if the members are reordered.
        /// </summary>
        FROM_BELOW = 0,
        FROM_RIGHT = 1,
        NONE = 2
    }
}
