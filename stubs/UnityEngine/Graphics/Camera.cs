// Stand-in for Unity's Camera: an orthographic projection for the screen/world conversions, nothing drawn.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The view is an orthographic box looking along +z from the camera's position (rotation is
    /// not applied): orthographicSize world units from the centre to the top of the screen, as wide
    /// as the pixel aspect gives. The screen z of a point is its distance in front of the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float orthographicSize { get; set; } = 5f;

        public RenderTexture targetTexture { get; set; }

        public int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        public int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        /// <summary>
        /// Draws nothing, but runs the OnPreRender and OnPostRender messages of the camera's scripts.
        /// </summary>
        public void Render()
        {
            gameObject.SendMessage("OnPreRender", null, SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("OnPostRender", null, SendMessageOptions.DontRequireReceiver);
        }

        public Vector3 WorldToScreenPoint(Vector3 _position)
        {
            Vector3 eye = transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * pixelWidth / Mathf.Max(1, pixelHeight);
            return new Vector3(
                (_position.x - eye.x + halfWidth) / (2f * halfWidth) * pixelWidth,
                (_position.y - eye.y + halfHeight) / (2f * halfHeight) * pixelHeight,
                _position.z - eye.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 _position)
        {
            Vector3 eye = transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * pixelWidth / Mathf.Max(1, pixelHeight);
            return new Vector3(
                eye.x + (_position.x / pixelWidth * 2f - 1f) * halfWidth,
                eye.y + (_position.y / Mathf.Max(1, pixelHeight) * 2f - 1f) * halfHeight,
                eye.z + _position.z);
        }

        public Ray ScreenPointToRay(Vector3 _position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(_position.x, _position.y, nearClipPlane)), Vector3.forward);
        }

        /// <summary>
        /// The camera that sees an object: the active, enabled camera of lowest depth whose
        /// culling mask holds the object's layer.
        /// </summary>
        internal static Camera For(GameObject _target)
        {
            return FindObjectsOfType<Camera>()
                .Where(_c => _c.isActiveAndEnabled && (_c.cullingMask & (1 << _target.layer)) != 0)
                .OrderBy(_c => _c.depth)
                .FirstOrDefault();
        }
    }
}
