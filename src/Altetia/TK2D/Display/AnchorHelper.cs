/*
 * On Awake, moves this object onto a screen anchor supplied by CameraAnchorManager, keeping its z.
 * The ONLY_ values copy one axis from the matching edge-middle anchor, while any other value
 * copies both x and y. CreateAnchors must have run first; otherwise the manager logs an error and
 * the copied coordinates are zero.
 */
using UnityEngine;

using Altetia.Core;
using Altetia.TK2D.Data;

namespace Altetia.TK2D.Display
{
	public class AnchorHelper : KMonoBehaviour
	{
		[SerializeField]
		public AnchorHelperEnum Anchor;

		public AnchorHelper() 
			: base()
		{

		}

		public override void Awake() 
		{
			base.Awake();
			Vector3 anchorPosition;
			Vector3 myPosition = transform.position;
			if(Anchor == AnchorHelperEnum.ONLY_BOTTOM)
			{
				anchorPosition = CameraAnchorManager.Instance.GetAnchorPosition(AnchorHelperEnum.BOTTOM_MIDDLE);
				myPosition.y = anchorPosition.y;
			}
			else if(Anchor == AnchorHelperEnum.ONLY_LEFT)
			{
				anchorPosition = CameraAnchorManager.Instance.GetAnchorPosition(AnchorHelperEnum.MIDDLE_LEFT);
				myPosition.x = anchorPosition.x;
			}
			else if(Anchor == AnchorHelperEnum.ONLY_RIGHT) 
			{
				anchorPosition = CameraAnchorManager.Instance.GetAnchorPosition(AnchorHelperEnum.MIDDLE_RIGHT);
				myPosition.x = anchorPosition.x;
			}
			else if(Anchor == AnchorHelperEnum.ONLY_TOP) 
			{
				anchorPosition = CameraAnchorManager.Instance.GetAnchorPosition(AnchorHelperEnum.TOP_MIDDLE);
				myPosition.y = anchorPosition.y;
			}
			else 
			{
				// Any value other than the four ONLY_ cases is passed straight through, so
				// TOP_LEFT takes both coordinates of the top-left anchor.
				anchorPosition = CameraAnchorManager.Instance.GetAnchorPosition(Anchor);
				myPosition.x = anchorPosition.x;
				myPosition.y = anchorPosition.y;
			}
			transform.position = myPosition;
		}
	}
}
