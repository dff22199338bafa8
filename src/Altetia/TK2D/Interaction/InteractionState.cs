/*
 * One mutable record, reused by InteractionManager, holding the current ray, hit and cast depth
 * for every callback.
 */
using UnityEngine;
using Altetia.Core;

namespace Altetia.TK2D.Interaction
{
	public class InteractionState
	{
		public bool Is2D;
		public RaycastHit2D Hit2D;
		public RaycastHit Hit3D;
		public Vector2 MouseScreenPosition;
		public Ray CameraRay;
		public float CameraFarClipPlane;
		public int CameraMaskValue;
		public int CastDepth;
	}
}
