// Stand-in for Unity's SceneManager: scenes have no files here, so every scene loads as an empty one.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene (which adds no objects); the operation is done on a later frame. The
        /// stand-in's one scene is never unloaded, so Single mode keeps the current objects too.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string _sceneName, LoadSceneMode _mode)
        {
            return new SceneLoad();
        }

        private sealed class SceneLoad : AsyncOperation
        {
            private readonly int m_StartFrame = Time.frameCount;

            public override bool isDone
            {
                get { return Time.frameCount > m_StartFrame; }
            }

            public override float progress
            {
                get { return isDone ? 1f : 0.9f; }
            }
        }
    }
}
