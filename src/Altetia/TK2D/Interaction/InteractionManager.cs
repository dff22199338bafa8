/*
 * Turns the primary mouse button into press, move and release calls on InteractiveObject
 * components. A lazily created singleton hooks a pre-update callback. Each frame, that callback
 * classifies button 0 as just pressed, released or held, ray-casts through the registered cameras
 * from the deepest down, and hands the first hit to HandleObjectInteraction. A handler running
 * inside that dispatch can call ContinueCast to push the same event through to whatever lies
 * behind the current hit, which re-enters HandleObjectInteraction one cast depth deeper. The
 * shared InteractionState carries the ray, mask and latest hit between these calls and is passed
 * to every callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Altetia.Core;
using Altetia.DelayedExecution;

namespace Altetia.TK2D.Interaction
{
	public class InteractionManager : KAbstractDisposable
	{	
		#region nested structures
		public enum CameraRayCastType
		{
			TYPE_2D,
			TYPE_3D
		}
		
		/// <summary>
		/// Pairs a camera with its cast type and mask. CompareTo orders wrappers by descending
		/// camera depth, so after Sort the camera with the highest depth is cast first.
		/// </summary>
		private class CameraWrapper : IComparable<CameraWrapper>
		{
			public Camera Cam;
			public CameraRayCastType Type;
			public LayerMask Mask;
			
			public CameraWrapper(Camera _camera, CameraRayCastType _type, LayerMask _mask)
			{
				Cam = _camera;
				Type = _type;
				Mask = _mask;
			}
			
			public int CompareTo(CameraWrapper other)
			{
				if(other.Cam.depth > this.Cam.depth)
				{
					return 1;
				}
				
				return -1;
			}
		}
		#endregion
		
		#region private and protected fields
		private static InteractionManager sz_instance;
		private List<CameraWrapper> m_Cameras;
		private InteractionState m_State;
		/// <summary>
		/// Objects currently held down, indexed by cast depth: index 0 is the object hit by the
		/// camera ray, index 1 one reached through it by ContinueCast, and so on.
		/// </summary>
		private List<InteractiveObject> m_ActiveDownObjects;
		/// <summary>
		/// The three flags are mutually exclusive and are recomputed at the start of every
		/// pre-update.
		/// </summary>
		private bool m_IsPrimaryDown;
		private bool m_IsPrimaryStillDown;
		private bool m_IsPrimaryUp;
		private UpdateHandle m_UpdateHandle;
		private InteractiveObject m_FocusObject;
		#endregion
		
		#region EventHandlers
		/// <summary>
		/// Raised on every primary press before any ray-cast, whether or not an object is hit.
		/// </summary>
		public event EventHandler OnInteractionDownOccurred;
		#endregion
		
		#region public and internal fields
		/// <summary>
		/// Created on first access. DisposeSelf clears it, so the next access builds a fresh
		/// manager with no cameras.
		/// </summary>
		public static InteractionManager Instance
		{
			get
			{
				if(sz_instance == null)
				{
					sz_instance = new InteractionManager();
				}
				
				return sz_instance;
			}
		}
		
		public InteractiveObject FocusObject
		{
			get
			{
				return m_FocusObject;
			}
			
			// The new focus is stored before the old one is told, so handlers of the lost-focus
			// event already see the new FocusObject. Assigning the current value does nothing.
			set
			{
				if(m_FocusObject != value)
				{
					InteractiveObject oldFocus = m_FocusObject;
					m_FocusObject = value;
					if(oldFocus != null)
					{
						oldFocus.MFocusLost();
					}
					
					if(m_FocusObject != null)
					{
						m_FocusObject.MFocusGained();
					}
				}
			}
		}
		#endregion
		
		#region private and protected methods
		private InteractionManager()
		{
			m_Cameras = new List<CameraWrapper>();
			m_State = new InteractionState();
			m_ActiveDownObjects = new List<InteractiveObject>();
			m_UpdateHandle = UpdateHandle.Create("Interaction Manager");
			m_UpdateHandle.OnPreUpdate += OnPreUpdate;
		}
		
		/// <summary>
		/// Re-sorts after each add so casts run from the highest depth camera down.
		/// </summary>
		public void AddCamera(Camera _camera, CameraRayCastType _cameraRayCastType, LayerMask _mask)
		{
			m_Cameras.Add(new CameraWrapper(_camera, _cameraRayCastType, _mask));
			m_Cameras.Sort();
		}
		
		public void Init()
		{
		}
		
		private void OnPreUpdate(object _sender, EventArgs _e)
		{
			int castDepth = 0;
			int cameraCount = m_Cameras.Count;
			
			m_IsPrimaryDown = false;
			m_IsPrimaryStillDown = false;
			m_IsPrimaryUp = false;
			
			// Checked in this order, so in a frame where the button goes down only down is
			// reported, even though GetMouseButton is also true then.
			if(Input.GetMouseButtonDown(0))
			{
				m_IsPrimaryDown = true;
				EventHandlerExtensions.Dispatch(this.OnInteractionDownOccurred, this);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				m_IsPrimaryUp = true;
			}
			else if(Input.GetMouseButton(0))
			{
				m_IsPrimaryStillDown = true;
			}
			
			if(m_IsPrimaryDown || m_IsPrimaryStillDown || m_IsPrimaryUp)
			{
				InteractiveObject hitObject = null;
				m_State.MouseScreenPosition = Input.mousePosition;
				m_State.CastDepth = 0;
				
				// The loop stops at the first camera whose ray hits any collider in its mask. If
				// that collider lacks an InteractiveObject, hitObject stays null and the state
				// keeps its previous hit.
				for( castDepth = 0; castDepth < cameraCount; castDepth++ )
				{
					CameraWrapper cameraWrapper = m_Cameras[castDepth];
					
					var cam = cameraWrapper.Cam;
					var camType = cameraWrapper.Type;
					
					var ray = cam.ScreenPointToRay(m_State.MouseScreenPosition);
					m_State.CameraRay = ray;
					m_State.CameraFarClipPlane = cam.farClipPlane;
					m_State.CameraMaskValue = cameraWrapper.Mask.value;
					
					if(camType == CameraRayCastType.TYPE_2D)
					{
						RaycastHit2D hit = Physics2D.GetRayIntersection(ray, cam.farClipPlane, cameraWrapper.Mask.value);
						
						if(hit.collider != null)
						{
							hitObject = hit.collider.GetComponent<InteractiveObject>();
							
							if(hitObject != null)
							{
								m_State.Is2D = true;
								m_State.Hit2D = hit;
							}
							
							break;
						}
					}
					else if(camType == CameraRayCastType.TYPE_3D)
					{
						RaycastHit hit;
						
						if(Physics.Raycast(ray, out hit, cam.farClipPlane, cameraWrapper.Mask.value))
						{
							hitObject = hit.collider.GetComponent<InteractiveObject>();
							if(hitObject != null)
							{
								m_State.Is2D = false;
								m_State.Hit3D = hit;
							}
							
							break;
						}
					}
				}
				
				// Called with null when nothing was hit, so a release over empty space still
				// reaches the release handling.
				HandleObjectInteraction(hitObject);
			}
		}
		
		/// <summary>
		/// Routes one event at the current cast depth. A press records and presses the object, a
		/// release pairs with the object recorded at this depth, and a hold sends a move to the hit
		/// object.
		/// </summary>
		private void HandleObjectInteraction(InteractiveObject _obj)
		{
			InteractiveObject tempObj = null;
			
			if(m_IsPrimaryDown && _obj != null)
			{
				m_ActiveDownObjects.Add(_obj);
				FocusObject = _obj;
				_obj.MPressDown( m_State );
			}
			else if(m_IsPrimaryUp)
			{
				int castDepth = m_State.CastDepth;
				
				// This is the object pressed at this depth, if any. A release over a different
				// object, or over nothing, makes it receive UpOutside instead of Up.
				tempObj = m_ActiveDownObjects.Count > castDepth ? m_ActiveDownObjects[castDepth] : null;
				
				if(tempObj != null && tempObj != _obj)
				{
					tempObj.MPressUpOutside( m_State );
					m_ActiveDownObjects.Remove(tempObj);
				}
				else if(_obj != null)
				{
					_obj.MPressUp( m_State );
					FocusObject = _obj;
					m_ActiveDownObjects.Remove(_obj);
				}
				else if(_obj == null)
				{
					FocusObject = null;
				}
				
				// Releases everything still recorded at this depth or deeper, walking backwards
				// from the end, so nested presses do not outlive the release at this depth.
				for( int i = m_ActiveDownObjects.Count - 1; i >= castDepth; i-- )
				{
					tempObj = m_ActiveDownObjects[i];
					
					tempObj.MPressUpOutside( m_State );
					m_ActiveDownObjects.Remove(tempObj);
				}
			}
			else if(m_IsPrimaryStillDown && _obj != null)
			{
				_obj.MPressMove( m_State );
			}
		}
		
		/// <summary>
		/// Meant to be called from a handler of the event being dispatched, since it reuses the ray
		/// and hit stored for this frame. The increment makes nested HandleObjectInteraction calls
		/// use the next slot of m_ActiveDownObjects, and the decrement restores the depth for the
		/// caller.
		/// </summary>
		public void ContinueCast()
		{
			m_State.CastDepth++;
			
			if(m_State.Is2D)
			{
				RaycastHit2D originalHit = m_State.Hit2D;
				Vector2 originalPoint = originalHit.point;
				
				Ray ray = m_State.CameraRay;
				// The 2D ray restarts at the previous hit point, at the hit object's z.
				ray.origin = new Vector3(originalPoint.x, originalPoint.y, originalHit.transform.position.z);
				
				RaycastHit2D newHit = Physics2D.GetRayIntersection(ray, m_State.CameraFarClipPlane, m_State.CameraMaskValue);
				
				if(newHit.collider != null)
				{
					InteractiveObject hitObject = newHit.collider.GetComponent<InteractiveObject>();
					
					if(hitObject != null)
					{
						m_State.Hit2D = newHit;
						HandleObjectInteraction(hitObject);
					}
				}
			}
			else
			{
				RaycastHit originalHit = m_State.Hit3D;
					
				Ray ray = m_State.CameraRay;
				// The 3D ray restarts where the previous hit lay along it.
				ray.origin = ray.origin + ray.direction * originalHit.distance;
				
				if(Physics.Raycast(ray, out originalHit, m_State.CameraFarClipPlane, m_State.CameraMaskValue))
				{
					InteractiveObject hitObject = originalHit.collider.GetComponent<InteractiveObject>();
					
					if(hitObject != null)
					{
						m_State.Hit3D = originalHit;
						HandleObjectInteraction(hitObject);
					}
				}
			}
			
			m_State.CastDepth--;
		}
		
		/// <summary>
		/// Returns the first camera, in cast order, whose interaction mask and culling mask both
		/// include the object's layer; for example, layer 5 gives the bit 1 &lt;&lt; 5 = 32.
		/// </summary>
		public Camera GetCameraForInteractiveObject( InteractiveObject _o )
		{
			int objectLayerMask = 1 << _o.gameObject.layer;
			
			int i;
			int cameraCount = m_Cameras.Count;
			for( i = 0; i < cameraCount; i++ )
			{
				CameraWrapper o = m_Cameras[i];
				
				if(((int)o.Mask & o.Cam.cullingMask & objectLayerMask) != 0)
				{
					return o.Cam;
				}
			}
			
			Debug.LogError("No Camera could be found for Interactive Object " + _o.gameObject.name);
			
			return null;
		}
		
		/// <summary>
		/// Disposing the update handle ends the pre-update callbacks for this manager.
		/// </summary>
		protected override void DisposeSelf ()
		{
			if(m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}
			
			OnInteractionDownOccurred = null;
			
			sz_instance = null;
			m_Cameras = null;
			m_State = null;
			m_ActiveDownObjects = null;
			m_FocusObject = null;
			
			base.DisposeSelf ();
		}
		#endregion
	}
}
