// Stand-in for Unity's UI Graphic, MaskableGraphic, ICanvasElement, CanvasUpdate and VertexHelper: geometry built on request, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic marks its vertices dirty when it changes and rebuilds them only in the PreRender
    /// pass, into a helper that is thrown away at once.
    /// </summary>
    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5
    }

    public interface ICanvasElement
    {
        Transform transform { get; }

        void Rebuild(CanvasUpdate _executing);
    }

    /// <summary>
    /// The vertices a graphic builds for its mesh.
    /// </summary>
    public class VertexHelper : IDisposable
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();
        private readonly List<Color32> m_Colors = new List<Color32>();

        public int currentVertCount
        {
            get { return m_Positions.Count; }
        }

        public void AddVert(Vector3 _position, Color32 _color)
        {
            m_Positions.Add(_position);
            m_Colors.Add(_color);
        }

        public void Clear()
        {
            m_Positions.Clear();
            m_Colors.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }

    /// <summary>
    /// A UI element with a color and a mesh. Changes mark the vertices dirty; Rebuild at PreRender
    /// fills a VertexHelper through OnPopulateMesh (by default a quad over the rect).
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        private static Material sz_DefaultMaterial;

        private Color m_Color = Color.white;
        private Material m_Material;
        private bool m_VerticesDirty = true;

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget { get; set; } = true;

        public virtual Material defaultMaterial
        {
            get
            {
                if (sz_DefaultMaterial == null)
                {
                    sz_DefaultMaterial = new Material(Shader.Find("UI/Default"));
                }
                return sz_DefaultMaterial;
            }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public virtual void SetAllDirty()
        {
            SetVerticesDirty();
        }

        public virtual void SetVerticesDirty()
        {
            m_VerticesDirty = true;
        }

        public virtual void Rebuild(CanvasUpdate _update)
        {
            if (_update != CanvasUpdate.PreRender || !m_VerticesDirty)
            {
                return;
            }
            using (var vertices = new VertexHelper())
            {
                OnPopulateMesh(vertices);
            }
            m_VerticesDirty = false;
        }

        protected virtual void OnPopulateMesh(VertexHelper _vh)
        {
            _vh.Clear();
            Rect rect = GetPixelAdjustedRect();
            _vh.AddVert(new Vector3(rect.xMin, rect.yMin), color);
            _vh.AddVert(new Vector3(rect.xMin, rect.yMax), color);
            _vh.AddVert(new Vector3(rect.xMax, rect.yMax), color);
            _vh.AddVert(new Vector3(rect.xMax, rect.yMin), color);
        }

        /// <summary>
        /// Whether a press at the screen point may land on this graphic: it is active and no
        /// CanvasGroup above it blocks raycasts.
        /// </summary>
        public virtual bool Raycast(Vector2 _sp, Camera _eventCamera)
        {
            // This stub ignores the point and camera, asks no ICanvasRaycastFilter and does not
            // stop at a group with ignoreParentGroups, unlike Unity, which does all three.
            if (!isActiveAndEnabled)
            {
                return false;
            }
            foreach (CanvasGroup group in GetComponentsInParent<CanvasGroup>())
            {
                if (!group.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        public Rect GetPixelAdjustedRect()
        {
            // This stub returns the rect as is, unlike Unity, which snaps it to pixels on a
            // pixel-perfect canvas.
            return rectTransform.rect;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }
}
