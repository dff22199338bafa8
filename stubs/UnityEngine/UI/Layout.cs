// Stand-in for Unity's UI layout components and CanvasScaler: settings kept, nothing laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    }

    /// <summary>
    /// Size hints for a layout group; -1 means unset.
    /// </summary>
    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1f;

        public float minHeight { get; set; } = -1f;

        public float preferredWidth { get; set; } = -1f;

        public float preferredHeight { get; set; } = -1f;
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform _layoutRoot)
        {
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float referencePixelsPerUnit { get; set; } = 100f;
    }
}
