// Stand-in for Unity's GL immediate-mode drawing: nothing is drawn, so every call does nothing.
namespace UnityEngine
{
    public sealed class GL
    {
        public const int TRIANGLES = 4;

        public static void Clear(bool _clearDepth, bool _clearColor, Color _backgroundColor)
        {
        }

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void Begin(int _mode)
        {
        }

        public static void End()
        {
        }

        public static void TexCoord2(float _x, float _y)
        {
        }

        public static void Vertex3(float _x, float _y, float _z)
        {
        }
    }
}
