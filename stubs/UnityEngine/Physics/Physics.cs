// Stand-in for Unity's Physics and Physics2D ray queries: real hit tests against the active colliders' shapes.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Raycast hits the nearest active, enabled collider in the layer mask whose box the ray enters
    /// within maxDistance; a collider holding the ray's origin is not hit. While StandInPlayer.Tap
    /// presses an object, its collider answers first wherever the ray points (if it lies ahead).
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray _ray, out RaycastHit _hitInfo, float _maxDistance = float.PositiveInfinity, int _layerMask = DefaultRaycastLayers)
        {
            _hitInfo = default(RaycastHit);
            Collider pressed = StandInPlayer.TapTarget != null ? StandInPlayer.TapTarget.GetComponent<Collider>() : null;
            if (pressed != null && IsHittable(pressed, _layerMask))
            {
                float entry = DistanceToPlane(_ray, _ray.direction.z > 0 ? pressed.bounds.min.z : pressed.bounds.max.z);
                if (entry > 0f && entry <= _maxDistance)
                {
                    _hitInfo = new RaycastHit(pressed, entry);
                    return true;
                }
            }

            float nearest = _maxDistance;
            Collider found = null;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                float entry;
                if (IsHittable(collider, _layerMask) && Enters(_ray, collider.bounds, out entry) && entry <= nearest)
                {
                    nearest = entry;
                    found = collider;
                }
            }
            if (found == null)
            {
                return false;
            }
            _hitInfo = new RaycastHit(found, nearest);
            return true;
        }

        internal static bool InMask(GameObject _gameObject, int _layerMask)
        {
            return (_layerMask & (1 << _gameObject.layer)) != 0;
        }

        /// <summary>
        /// How far along the ray it meets the plane z = _z (infinite when parallel).
        /// </summary>
        internal static float DistanceToPlane(Ray _ray, float _z)
        {
            return _ray.direction.z == 0f ? float.PositiveInfinity : (_z - _ray.origin.z) / _ray.direction.z;
        }

        private static bool IsHittable(Collider _collider, int _layerMask)
        {
            return _collider.enabled && _collider.gameObject.activeInHierarchy && InMask(_collider.gameObject, _layerMask);
        }

        /// <summary>
        /// Slab test: where the ray enters the box, if it does from outside.
        /// </summary>
        private static bool Enters(Ray _ray, Bounds _box, out float _entry)
        {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            Vector3 origin = _ray.origin;
            Vector3 direction = _ray.direction;
            Vector3 min = _box.min;
            Vector3 max = _box.max;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis];
                float d = direction[axis];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < min[axis] || o > max[axis])
                    {
                        _entry = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[axis] - o) / d;
                float t2 = (max[axis] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            _entry = near;
            return near > 0f && near <= far;
        }
    }

    /// <summary>
    /// GetRayIntersection hits the nearest active, enabled 2D collider in the layer mask whose
    /// shape holds the point where the ray crosses the collider's z plane, strictly ahead of the
    /// ray's origin and within distance. While StandInPlayer.Tap presses an object, its collider
    /// answers first when its plane lies ahead.
    /// </summary>
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private const float MIN_DISTANCE = 1e-4f;

        public static RaycastHit2D GetRayIntersection(Ray _ray, float _distance = float.PositiveInfinity, int _layerMask = DefaultRaycastLayers)
        {
            Collider2D pressed = StandInPlayer.TapTarget != null ? StandInPlayer.TapTarget.GetComponent<Collider2D>() : null;
            if (pressed != null && IsHittable(pressed, _layerMask))
            {
                float along = Physics.DistanceToPlane(_ray, pressed.Centre.z);
                if (along > MIN_DISTANCE && along <= _distance)
                {
                    return new RaycastHit2D(pressed, _ray.GetPoint(along), along);
                }
            }

            RaycastHit2D nearest = default(RaycastHit2D);
            float best = _distance;
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (!IsHittable(collider, _layerMask))
                {
                    continue;
                }
                float along = Physics.DistanceToPlane(_ray, collider.Centre.z);
                if (along > MIN_DISTANCE && along <= best && collider.OverlapPoint(_ray.GetPoint(along)))
                {
                    best = along;
                    nearest = new RaycastHit2D(collider, _ray.GetPoint(along), along);
                }
            }
            return nearest;
        }

        private static bool IsHittable(Collider2D _collider, int _layerMask)
        {
            return _collider.isActiveAndEnabled && Physics.InMask(_collider.gameObject, _layerMask);
        }
    }
}
