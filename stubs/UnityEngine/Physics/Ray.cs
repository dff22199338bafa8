// Stand-in for Unity's Ray, RaycastHit and RaycastHit2D.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 _origin, Vector3 _direction)
        {
            m_Origin = _origin;
            m_Direction = _direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float _distance)
        {
            return m_Origin + m_Direction * _distance;
        }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider _collider, float _distance)
        {
            collider = _collider;
            distance = _distance;
        }

        public Collider collider { get; private set; }

        public float distance { get; set; }
    }

    /// <summary>
    /// Unity's RaycastHit2D also converts to bool (true when a collider was hit); this stub lacks
    /// that conversion, so test collider against null.
    /// </summary>
    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D _collider, Vector2 _point, float _distance)
        {
            collider = _collider;
            point = _point;
            distance = _distance;
        }

        public Collider2D collider { get; private set; }

        public Vector2 point { get; set; }

        public float distance { get; set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }
}
