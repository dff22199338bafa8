namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// We have potentially four different sections that the hamburger icon will show up, each one has a specific set of Rules & Facts that can show
    /// Specifically they are 
    ///     - on LOTTO screen
    ///     - on Prize Wheel
    ///     - on Scratch Card: Balloon variant
    ///     - on Scratch Card: Lotto Path variant
    /// </summary>
    public enum RulesAndFactsLocationEnum
    {
        /// <summary>
        /// Explicit values keep each location's number stable if entries are reordered, since the
        /// number may be stored or compared.
        /// </summary>
        LOTTO_GAME = 0,
        PRIZE_WHEEL = 1,
        SCRATCH_CARD_BALLOON = 2,
        SCRATCH_CARD_LOTTO_PATH = 3
    }
}
