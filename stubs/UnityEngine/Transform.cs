// Stand-in for Unity's Transform and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale of a GameObject, and its place in the hierarchy.</summary>
    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// Each transform keeps its local position, rotation and scale, a parent link and an
        /// ordered child list. World values are worked out on demand by walking up the parents.
        /// SetParent rewrites the local values so that the world placement stays the same.
        /// </summary>
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        /// <summary>Moves under _parent (null: to the root); _worldPositionStays keeps the world placement.</summary>
        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            if (ReferenceEquals(_parent, null) || _parent.m_Destroyed)
            {
                _parent = null;
            }
            for (Transform t = _parent; t != null; t = t.m_Parent)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                    return;
                }
            }
            if (_parent == m_Parent)
            {
                return;
            }
            bool wasActive = m_GameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = _parent;
            if (_parent != null)
            {
                _parent.m_Children.Add(this);
            }
            if (_worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = _parent != null ? _parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            StandInPlayer.OnActiveChanged(m_GameObject, wasActive);
        }

        private static float Divide(float _a, float _b)
        {
            return _b != 0f ? _a / _b : 0f;
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
            set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
            set { m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>World scale, ignoring the skew that rotated parents give.</summary>
        public Vector3 lossyScale
        {
            get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 _position)
        {
            Vector3 inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, _position);
            return m_Parent != null ? m_Parent.TransformPoint(inParent) : inParent;
        }

        public Vector3 InverseTransformPoint(Vector3 _position)
        {
            Vector3 inParent = m_Parent != null ? m_Parent.InverseTransformPoint(_position) : _position;
            Vector3 unrotated = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
            return new Vector3(Divide(unrotated.x, m_LocalScale.x), Divide(unrotated.y, m_LocalScale.y), Divide(unrotated.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 _direction)
        {
            return rotation * _direction;
        }

        public Vector3 InverseTransformDirection(Vector3 _direction)
        {
            return Quaternion.Inverse(rotation) * _direction;
        }

        public void Rotate(Vector3 _eulers)
        {
            Rotate(_eulers, Space.Self);
        }

        public void Rotate(Vector3 _eulers, Space _relativeTo)
        {
            Quaternion delta = Quaternion.Euler(_eulers);
            if (_relativeTo == Space.Self)
            {
                m_LocalRotation = m_LocalRotation * delta;
            }
            else
            {
                rotation = delta * rotation;
            }
        }

        public void Rotate(float _xAngle, float _yAngle, float _zAngle)
        {
            Rotate(new Vector3(_xAngle, _yAngle, _zAngle), Space.Self);
        }

        public void Rotate(float _xAngle, float _yAngle, float _zAngle, Space _relativeTo)
        {
            Rotate(new Vector3(_xAngle, _yAngle, _zAngle), _relativeTo);
        }

        public void Translate(Vector3 _translation)
        {
            Translate(_translation, Space.Self);
        }

        public void Translate(Vector3 _translation, Space _relativeTo)
        {
            position += _relativeTo == Space.Self ? TransformDirection(_translation) : _translation;
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int _index)
        {
            return m_Children[_index];
        }

        /// <summary>A child by name, or a descendant by path ("Child/Grandchild"); inactive ones too.</summary>
        public Transform Find(string _name)
        {
            Transform current = this;
            foreach (string part in _name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public bool IsChildOf(Transform _parent)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                if (t == _parent)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A root transform gives 0 in this stub, unlike Unity, which gives its index among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex()
        {
            return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : 0;
        }

        /// <summary>
        /// On a root transform this stub does nothing, unlike Unity, which reorders it among the
        /// scene's root objects.
        /// </summary>
        public void SetSiblingIndex(int _index)
        {
            if (m_Parent == null)
            {
                return;
            }
            List<Transform> siblings = m_Parent.m_Children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(_index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }
    }

    /// <summary>A Transform with a rectangle laid out against the parent RectTransform's rectangle.</summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        private RectTransform()
        {
        }

        internal void CopyLayout(RectTransform _from)
        {
            m_AnchorMin = _from.m_AnchorMin;
            m_AnchorMax = _from.m_AnchorMax;
            m_Pivot = _from.m_Pivot;
            m_SizeDelta = _from.m_SizeDelta;
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// <summary>The pivot's offset from the anchor reference point, in the parent's space.</summary>
        public Vector2 anchoredPosition
        {
            get { return (Vector2)m_LocalPosition - AnchorReference(); }
            set
            {
                Vector2 local = value + AnchorReference();
                m_LocalPosition = new Vector3(local.x, local.y, m_LocalPosition.z);
            }
        }

        /// <summary>The rectangle in local space, with the pivot at the origin.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = ParentSize() * (m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis _axis, float _size)
        {
            int i = (int)_axis;
            Vector2 size = m_SizeDelta;
            size[i] = _size - ParentSize()[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = size;
        }

        /// <summary>Fills the four world corners: bottom left, top left, top right, bottom right.</summary>
        public void GetWorldCorners(Vector3[] _corners)
        {
            Rect r = rect;
            _corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            _corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            _corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            _corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }

        private Vector2 ParentSize()
        {
            RectTransform parentRect = m_Parent as RectTransform;
            return parentRect != null ? parentRect.rect.size : Vector2.zero;
        }

        private Vector2 AnchorReference()
        {
            RectTransform parentRect = m_Parent as RectTransform;
            if (parentRect == null)
            {
                return Vector2.zero;
            }
            Rect r = parentRect.rect;
            Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return r.position + Vector2.Scale(r.size, anchor);
        }
    }
}
