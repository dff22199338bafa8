// Stand-in for Unity's Time, following the real clock frame by frame.
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>Game time of the current frame; realtimeSinceStartup reads the clock live.</summary>
    public class Time
    {
        /// <summary>
        /// Game and fixed time advance only when BeginFrame and NextFixedStep are called; while a
        /// fixed step is entered, time and deltaTime report the fixed clock until EndFixedSteps.
        /// </summary>
        private static readonly Stopwatch sz_Clock = Stopwatch.StartNew();
        private static float sz_Time;
        private static float sz_DeltaTime;
        private static float sz_UnscaledTime;
        private static float sz_UnscaledDeltaTime;
        private static float sz_FixedTime;
        private static float sz_TimeScale = 1f;
        private static float sz_FixedDeltaTime = 0.02f;
        private static int sz_FrameCount;
        private static bool sz_InFixedStep;

        public static float realtimeSinceStartup
        {
            get { return (float)sz_Clock.Elapsed.TotalSeconds; }
        }

        public static float time
        {
            get { return sz_InFixedStep ? sz_FixedTime : sz_Time; }
        }

        public static float timeSinceLevelLoad
        {
            get { return time; }
        }

        public static float deltaTime
        {
            get { return sz_InFixedStep ? sz_FixedDeltaTime : sz_DeltaTime; }
        }

        public static float unscaledTime
        {
            get { return sz_UnscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return sz_UnscaledDeltaTime; }
        }

        public static float smoothDeltaTime
        {
            // This stub returns the raw scaled frame delta, unlike Unity, which smooths it over
            // recent frames.
            get { return sz_DeltaTime; }
        }

        public static float fixedTime
        {
            get { return sz_FixedTime; }
        }

        public static float fixedDeltaTime
        {
            get { return sz_FixedDeltaTime; }
            set { sz_FixedDeltaTime = Mathf.Max(value, 0.0001f); }
        }

        public static float maximumDeltaTime
        {
            get { return 1f / 3f; }
        }

        public static float timeScale
        {
            get { return sz_TimeScale; }
            set { sz_TimeScale = Mathf.Max(value, 0f); }
        }

        public static int frameCount
        {
            get { return sz_FrameCount; }
        }

        internal static void BeginFrame(float _unscaledDelta)
        {
            sz_FrameCount++;
            sz_UnscaledDeltaTime = _unscaledDelta;
            sz_UnscaledTime += _unscaledDelta;
            sz_DeltaTime = _unscaledDelta * sz_TimeScale;
            sz_Time += sz_DeltaTime;
        }

        /// <summary>Enters the next fixed step if fixed time lags game time.</summary>
        internal static bool NextFixedStep()
        {
            if (sz_FixedTime + sz_FixedDeltaTime > sz_Time)
            {
                return false;
            }
            sz_FixedTime += sz_FixedDeltaTime;
            sz_InFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps()
        {
            sz_InFixedStep = false;
        }
    }
}
