// Stand-in for Unity's ParticleSystem: play state and module settings kept, no particles simulated.
namespace UnityEngine
{
    /// <summary>
    /// A looping system: it plays from Play until Stop. The modules are views onto the system, so
    /// a copy of one (as Unity hands out) still changes the system.
    /// </summary>
    public class ParticleSystem : Component
    {
        private bool m_IsPlaying;
        private bool m_EmissionEnabled = true;
        private Vector3 m_ShapeBox = Vector3.one;

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem _system)
            {
                m_System = _system;
            }

            public bool enabled
            {
                get { return m_System.m_EmissionEnabled; }
                // Only the flag changes here, while in Unity turning emission off stops new
                // particles from being emitted.
                set { m_System.m_EmissionEnabled = value; }
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem m_System;

            internal ShapeModule(ParticleSystem _system)
            {
                m_System = _system;
            }

            public Vector3 box
            {
                get { return m_System.m_ShapeBox; }
                set { m_System.m_ShapeBox = value; }
            }
        }

        /// <summary>
        /// Only stored: Play ignores it, whereas Unity waits this many seconds before the system
        /// starts emitting.
        /// </summary>
        public float startDelay { get; set; }

        public bool isPlaying
        {
            get { return m_IsPlaying && gameObject.activeInHierarchy; }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool _withChildren)
        {
            foreach (ParticleSystem system in Affected(_withChildren))
            {
                system.m_IsPlaying = true;
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool _withChildren)
        {
            foreach (ParticleSystem system in Affected(_withChildren))
            {
                system.m_IsPlaying = false;
            }
        }

        private ParticleSystem[] Affected(bool _withChildren)
        {
            return _withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
