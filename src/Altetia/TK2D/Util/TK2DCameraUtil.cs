/*
 * Points every 2D Toolkit camera anchor under an object, including inactive children, at the given
 * camera.
 */
using UnityEngine;

using Altetia.Core;
using Altetia.TK2D;


namespace Altetia.TK2D.Util {
    public static class TK2DCameraUtil
	{
        public static void AssignCameraAnchors(MonoBehaviour _obj, Camera _camera)
		{
			tk2dCameraAnchor[] anchors = _obj.GetComponentsInChildren<tk2dCameraAnchor> (true);

			for (int i = 0, n = anchors.Length; i < n; i++)
			{
				tk2dCameraAnchor anchor = anchors [i];
				anchor.AnchorCamera = _camera;
			}
		}
    }
}
