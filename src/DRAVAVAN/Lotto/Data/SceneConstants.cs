namespace DRAVAVAN.Lotto.Data
{
    /// <summary>
    /// All the constants that define the strings of scene names that are referenced via code.
    /// </summary>
    public static class SceneConstants
    {
        /// <summary>
        /// Scene names must match the scene assets included in the build, or loading by name fails.
        /// </summary>
        public const string SCENE_MAIN = "SceneMain";               // Main scene Portrait (formerly HudScene)
        public const string SCENE_PRELOADER = "ScenePreloader";     // Preloader scene Portrait (formerly PreloaderScene)
        public const string SCENE_RESET = "SceneReset";             // Reset scene Portrait
    }
}
