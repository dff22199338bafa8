/*
 * Lazily created singleton that owns a root GameObject kept across scene loads and holding nine
 * child objects, each with a tk2dCameraAnchor tied to one camera. CreateAnchors must run before
 * GetAnchorPosition; calling it again destroys the old anchors and builds new ones for the given
 * camera. Disposal destroys the anchors and the root and clears the singleton, so the next
 * Instance access builds a fresh manager.
 */
using System.Collections.Generic;

using Altetia.Core;
using Altetia.TK2D.Data;

using UnityEngine;

namespace Altetia.TK2D.Display
{
	// Creates an Anchor for each tk2dBaseSprite.Anchor.
	public class CameraAnchorManager : KAbstractDisposable
	{
		/// ------------------------------------------

		static private CameraAnchorManager sz_instance;

		private GameObject m_GameObject;
		
		private Camera m_AnchorCamera;
		
		private Dictionary<AnchorHelperEnum, tk2dCameraAnchor> m_Anchors;

		/// ------------------------------------------

		public CameraAnchorManager()
		{
			m_Anchors = new Dictionary<AnchorHelperEnum, tk2dCameraAnchor>();
			
			// Built in the constructor, so the first Instance access already creates a scene
			// object.
			m_GameObject = new GameObject();
			m_GameObject.name = "[Camera Anchor Manager]";
			// The anchors are parented under this object, so they persist across scene loads with
			// it.
			GameObject.DontDestroyOnLoad(m_GameObject);
		}

		/// ------------------------------------------

		public static CameraAnchorManager Instance
		{
			get
			{
				if (sz_instance == null)
				{
					sz_instance = new CameraAnchorManager();
				}
				return sz_instance;
			}
		}

		/// ------------------------------------------

		public void CreateAnchors(Camera _anchorCamera)
		{
			m_AnchorCamera = _anchorCamera;

			// Clears the previous set first; without this, m_Anchors.Add below would throw on the
			// duplicate keys.
			CleanAnchors();

			CreateAnchor("Anchor TL", AnchorHelperEnum.TOP_LEFT, 			tk2dBaseSprite.Anchor.UpperLeft);
			CreateAnchor("Anchor TM", AnchorHelperEnum.TOP_MIDDLE, 			tk2dBaseSprite.Anchor.UpperCenter);
			CreateAnchor("Anchor TR", AnchorHelperEnum.TOP_RIGHT, 			tk2dBaseSprite.Anchor.UpperRight);
			CreateAnchor("Anchor ML", AnchorHelperEnum.MIDDLE_LEFT, 		tk2dBaseSprite.Anchor.MiddleLeft);
			CreateAnchor("Anchor MM", AnchorHelperEnum.MIDDLE_MIDDLE, 	tk2dBaseSprite.Anchor.MiddleCenter);
			CreateAnchor("Anchor MR", AnchorHelperEnum.MIDDLE_RIGHT, 		tk2dBaseSprite.Anchor.MiddleRight);
			CreateAnchor("Anchor BL", AnchorHelperEnum.BOTTOM_LEFT, 		tk2dBaseSprite.Anchor.LowerLeft);
			CreateAnchor("Anchor BM", AnchorHelperEnum.BOTTOM_MIDDLE, 	tk2dBaseSprite.Anchor.LowerCenter);
			CreateAnchor("Anchor BR", AnchorHelperEnum.BOTTOM_RIGHT, 		tk2dBaseSprite.Anchor.LowerRight);
		}

		public Vector3 GetAnchorPosition(AnchorHelperEnum _anchor)
		{
			// Called before CreateAnchors, this logs and returns Vector3.zero rather than
			// throwing.
			if (!m_Anchors.ContainsKey(_anchor))
			{
				Debug.LogError("Tried to get Anchor with " + _anchor + " but none exists. Did you call CameraAnchorManager.Instance.CreateAnchors?");
				return Vector3.zero;
			}
            
			return m_Anchors[_anchor].transform.position;
		}

		/// ------------------------------------------

		private void CreateAnchor(string _name, AnchorHelperEnum _anchor, tk2dBaseSprite.Anchor _tk2dAnchor)
		{
			GameObject newAnchorObj = new GameObject();
			newAnchorObj.transform.parent = m_GameObject.transform;
			newAnchorObj.name = _name;
			
			tk2dCameraAnchor bottomLeftAnchor = newAnchorObj.AddComponent<tk2dCameraAnchor>();
			bottomLeftAnchor.AnchorCamera = m_AnchorCamera;
			bottomLeftAnchor.AnchorPoint = _tk2dAnchor;
			
			// Dictionary.Add throws if the key is already present, which is why CleanAnchors must
			// run first.
			m_Anchors.Add(_anchor, bottomLeftAnchor);
		}

		private void CleanAnchors()
		{
			foreach (KeyValuePair<AnchorHelperEnum, tk2dCameraAnchor> p in m_Anchors)
			{
				// Unity's overloaded equality makes an already destroyed component compare equal
				// to null, so such anchors are skipped.
				if (p.Value != null)
				{
					GameObject.Destroy(p.Value.gameObject);
				}
			}
			m_Anchors.Clear();
		}
        
		protected override void DisposeSelf()
		{
			CleanAnchors();

			GameObject.Destroy(m_GameObject);

			m_AnchorCamera = null;

			m_Anchors = null;

			// Cleared so Instance builds a new manager on its next access instead of returning
			// this disposed one.
			sz_instance = null;
            
			base.DisposeSelf();
		}
	}
}
