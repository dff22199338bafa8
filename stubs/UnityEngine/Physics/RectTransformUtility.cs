// Stand-in for Unity's RectTransformUtility: screen points mapped onto a RectTransform's plane.
namespace UnityEngine
{
    /// <summary>
    /// A screen point is taken into the rect's plane through the camera's ray (no camera: the
    /// screen point is the world point, as for an overlay canvas), then into the rect's local space.
    /// </summary>
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform _rect, Vector2 _screenPoint, Camera _cam)
        {
            Vector2 local;
            return ScreenPointToLocalPointInRectangle(_rect, _screenPoint, _cam, out local) && _rect.rect.Contains(local);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform _rect, Vector2 _screenPoint, Camera _cam, out Vector2 _localPoint)
        {
            _localPoint = Vector2.zero;
            Ray ray = _cam != null
                ? _cam.ScreenPointToRay(_screenPoint)
                : new Ray(new Vector3(_screenPoint.x, _screenPoint.y, 0f), Vector3.forward);
            Vector3 normal = _rect.forward;
            float facing = Vector3.Dot(ray.direction, normal);
            if (Mathf.Approximately(facing, 0f))
            {
                return false;
            }
            float along = Vector3.Dot(_rect.position - ray.origin, normal) / facing;
            Vector3 local = _rect.InverseTransformPoint(ray.GetPoint(along));
            _localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
