// Stand-in for Unity's Canvas and CanvasGroup: settings kept, nothing laid out or drawn.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        public bool pixelPerfect { get; set; }

        public float planeDistance { get; set; } = 100f;

        public float scaleFactor { get; set; } = 1f;

        public int sortingOrder { get; set; }

        /// <summary>
        /// The pixels the canvas covers: its camera's, or the whole screen.
        /// </summary>
        public Rect pixelRect
        {
            get
            {
                return worldCamera != null
                    ? new Rect(0, 0, worldCamera.pixelWidth, worldCamera.pixelHeight)
                    : new Rect(0, 0, Screen.width, Screen.height);
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}
