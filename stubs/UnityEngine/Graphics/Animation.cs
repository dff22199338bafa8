// Stand-in for Unity's Animation and AnimationClip: clips kept by name and timed, nothing animated.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A clip plays once, for its length in seconds (1 unless the asset says otherwise).
    /// </summary>
    public class AnimationClip : Object
    {
        public AnimationClip()
        {
            length = 1f;
        }

        public float length { get; internal set; }
    }

    /// <summary>
    /// Holds clips under names; a played clip counts as playing until its length has passed, it
    /// is stopped, or the object is disabled.
    /// </summary>
    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        private AnimationClip m_Playing;
        private float m_PlayStartTime;

        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get
            {
                return m_Playing != null && isActiveAndEnabled && Time.time - m_PlayStartTime < m_Playing.length;
            }
        }

        public void AddClip(AnimationClip _clip, string _newName)
        {
            m_Clips = new Dictionary<string, AnimationClip>(m_Clips);
            m_Clips[_newName] = _clip;
        }

        public AnimationClip GetClip(string _name)
        {
            AnimationClip found;
            return m_Clips.TryGetValue(_name, out found) ? found : null;
        }

        public void RemoveClip(string _clipName)
        {
            m_Clips = new Dictionary<string, AnimationClip>(m_Clips);
            m_Clips.Remove(_clipName);
        }

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            return Begin(clip);
        }

        public bool Play(string _animation)
        {
            AnimationClip found = GetClip(_animation);
            if (found == null)
            {
                Debug.LogError("The animation state " + _animation + " could not be played because it couldn't be found!");
                return false;
            }
            return Begin(found);
        }

        public void Stop()
        {
            m_Playing = null;
        }

        private bool Begin(AnimationClip _clip)
        {
            m_Playing = _clip;
            m_PlayStartTime = Time.time;
            return true;
        }
    }
}
