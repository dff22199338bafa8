namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// All constants used for AudioManager and AudioCenter.
    /// </summary>
    public static class AudioConstants
    {
        /// <summary>
        /// Passed where a loop count is expected, this negative value asks for endless repetition
        /// rather than a finite count, so real loop counts must stay non-negative.
        /// </summary>
        public const int INFINITE_LOOPS = -1;
        /// <summary>
        /// Group ids are negative so they cannot collide with the non-negative counts or indices
        /// used elsewhere; each of the three must stay distinct.
        /// </summary>
        public const int GROUP_VOICE = -3;
        public const int GROUP_MUSIC = -2;
        public const int GROUP_SFX = -1;
    }
}
