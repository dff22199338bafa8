// Stand-in for Unity's 3D and 2D colliders, Rigidbody2D and Collision2D: shapes for hit tests, no simulation.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>
        /// The world box: a unit box at the transform, scaled by its world scale.
        /// </summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Abs(transform.lossyScale)); }
        }

        internal static Vector3 Abs(Vector3 _v)
        {
            return new Vector3(Mathf.Abs(_v.x), Mathf.Abs(_v.y), Mathf.Abs(_v.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); }
        }
    }

    /// <summary>
    /// A flat shape in the plane of its transform's z.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        public virtual Bounds bounds
        {
            get { return new Bounds(Centre, Collider.Abs(transform.lossyScale)); }
        }

        internal Vector3 Centre
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 position = transform.position;
                return new Vector3(position.x + offset.x * scale.x, position.y + offset.y * scale.y, position.z);
            }
        }

        internal virtual bool OverlapPoint(Vector2 _point)
        {
            Bounds box = bounds;
            return _point.x >= box.min.x && _point.x <= box.max.x && _point.y >= box.min.y && _point.y <= box.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(Centre, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        private float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
            }
        }

        public override Bounds bounds
        {
            get
            {
                float diameter = WorldRadius * 2f;
                return new Bounds(Centre, new Vector3(diameter, diameter, 0f));
            }
        }

        internal override bool OverlapPoint(Vector2 _point)
        {
            Vector3 centre = Centre;
            float dx = _point.x - centre.x;
            float dy = _point.y - centre.y;
            return dx * dx + dy * dy <= WorldRadius * WorldRadius;
        }
    }

    /// <summary>
    /// A body that keeps the velocity it is given; nothing moves it (no simulation).
    /// </summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }

        public Vector2 velocity { get; set; }

        /// <summary>
        /// A force applied over one physics step changes the velocity by force * step (unit mass).
        /// </summary>
        public void AddForce(Vector2 _force)
        {
            if (!isKinematic)
            {
                velocity += _force * Time.fixedDeltaTime;
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    /// <summary>
    /// A contact between two 2D bodies (never raised here, as nothing is simulated).
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject != null ? gameObject.transform : null; }
        }

        public ContactPoint2D[] contacts { get; private set; }
    }
}
