/*
 * File names, each ending in .anim, of the host character's animation clips, grouped by moment:
 * idle, while pulled, after pulled, main screen, celebrating and changing theme.
 */
namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// Contains the name of all the funny animations that exist for the host character to be used on HOW TO PLAY!
    /// </summary>
    public static class HostAnimationConstants
    {
        public const string IDLE_1 = "Idle_1.anim";
        public const string IDLE_2 = "Idle_2.anim";
        public const string IDLE_3 = "Idle_3.anim";
        public const string IDLE_4 = "Idle_4.anim";
        /// <summary>
        /// Idle numbering jumps from 4 to 6, and there is no IDLE_5 constant.
        /// </summary>
        public const string IDLE_6 = "Idle_6.anim";
        /// <summary>
        /// While-pulled clips run from 2 to 9 and join their words without an underscore, unlike
        /// the After_Pulled names below.
        /// </summary>
        public const string WHILE_PULLED_2 = "WhilePulled_2.anim";
        public const string WHILE_PULLED_3 = "WhilePulled_3.anim";
        public const string WHILE_PULLED_4 = "WhilePulled_4.anim";
        public const string WHILE_PULLED_5 = "WhilePulled_5.anim";
        public const string WHILE_PULLED_6 = "WhilePulled_6.anim";
        public const string WHILE_PULLED_7 = "WhilePulled_7.anim";
        public const string WHILE_PULLED_8 = "WhilePulled_8.anim";
        public const string WHILE_PULLED_9 = "WhilePulled_9.anim";
        public const string AFTER_PULLED_1 = "After_Pulled_1.anim";
        public const string AFTER_PULLED_2 = "After_Pulled_2.anim";
        public const string AFTER_PULLED_3 = "After_Pulled_3.anim";
        public const string AFTER_PULLED_4 = "After_Pulled_4.anim";
        public const string MAIN_SCREEN_1 = "MainScreen_1.anim";
        public const string CELEBRATE_1 = "Celebrate_1.anim";
        public const string CELEBRATE_2 = "Celebrate_2.anim";
        /// <summary>
        /// The constant name drops the _1 suffix that the file name keeps.
        /// </summary>
        public const string CHANGING_THEME = "ChangingTheme_1.anim";
    }
}
