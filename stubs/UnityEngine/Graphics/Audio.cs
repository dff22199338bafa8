// Stand-in for Unity's AudioClip and AudioType: blank clips, no sound.
namespace UnityEngine
{
    public enum AudioType
    {
        UNKNOWN = 0,
        MPEG = 13,
        OGGVORBIS = 14,
        WAV = 20
    }

    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        internal AudioClip(string _name)
        {
            name = _name;
        }
    }
}
