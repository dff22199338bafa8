/*
 * Drags Content along one axis when the InteractionArea is pressed, keeping it within a range
 * measured from four marker transforms, and can let it coast after release. A press subscribes a
 * per-update drag handler and release listeners. A release removes them and either passes a tap
 * through to objects behind the area via ContinueCast, or starts an inertia handler that decays
 * the speed until it stops. Init must run before any input, since it finds the camera and measures
 * the scroll range.
 */
using Altetia.Core;
using Altetia.TK2D.Interaction;
using UnityEngine;
using System.IO;
using Altetia.AssetManagement;
using Altetia.DelayedExecution;
using System;

namespace Altetia.TK2D.UIControl
{
	public class KScrollableContainer : KMonoBehaviour
	{
		/// <summary>
		/// Squared pixel distance a touch may move and still count as a tap; 100 means a 10 pixel
		/// radius before scaling.
		/// </summary>
		private const float PIXEL_TAP_THRESHOLD_SQR = 100;
		
		[SerializeField]
		public ScrollDirectionEnum ScrollDirection;
		
		[SerializeField]
		public InteractiveObject InteractionArea;
		
		[SerializeField]
		public Transform Content;
		
		[SerializeField]
		public Transform ContentMinBounds;
		
		[SerializeField]
		public Transform ContentMaxBounds;
		
		[SerializeField]
		public Transform VisibleMinBounds;
		
		[SerializeField]
		public Transform VisibleMaxBounds;
		
		[SerializeField]
		public bool HasInertia = true;
		
		[SerializeField]
		public float InertiaDamping = 0.99f;
		
		[SerializeField]
		public float InertiaSpeedMultiplier = 1.0f;
		
		private Vector3 m_StartTouchScreenPos;
		private Vector3 m_LastTouchScreenPos;
		private Vector3 m_OffsetScreenPos;
		
		protected Rect m_ContentArea;
		protected Rect m_VisibleArea;
		protected Rect m_ScrollArea;
		
		private float m_ContentSize;
		
		private Camera m_Camera;
		private float m_ContentDistanceToCamera;
		
		private float m_PixelTapThresholdSqr;
		
		private Boolean m_IsTap;
		
		private float m_Speed;
		
		private float m_StartDragTime;
		
		private Boolean m_bIsDisabled;
		
		private UpdateHandle m_UpdateHandle;
		
		public override void Awake ()
		{
			base.Awake ();
			
			// Scaled by the asset multiplier; with a multiplier of 2 the threshold becomes 200,
			// about a 14 pixel radius.
			m_PixelTapThresholdSqr = PIXEL_TAP_THRESHOLD_SQR * AssetManager.Instance.CurrentAssetMode.AssetMultiplier;
			
			if(m_UpdateHandle == null)
			{
				m_UpdateHandle = UpdateHandle.Create("Scrollable Container " + name);
			}
		}
		
		#region override
		public override void Start ()
		{
			base.Start ();
			Init();
		}
		#endregion
		
		#region public and internal methods
		/// <summary>
		/// The scroll range is where Content's position may lie. With a content area 1000 wide at x
		/// 0 and a visible area 300 wide at x 0, the width is 700 and x is -700, so Content x may
		/// go from -700 to 0. A negative width means the content is smaller than the view.
		/// </summary>
		public void RemeasureContentSize()
		{
			UpdateRectFromBounds( ContentMinBounds.position, ContentMaxBounds.position, ref m_ContentArea );
			UpdateRectFromBounds( VisibleMinBounds.position, VisibleMaxBounds.position, ref m_VisibleArea );
			
			m_ScrollArea.width = m_ContentArea.width - m_VisibleArea.width;
			m_ScrollArea.height = m_ContentArea.height - m_VisibleArea.height;
			m_ScrollArea.x = m_VisibleArea.x - m_ScrollArea.width;
			m_ScrollArea.y = m_VisibleArea.y - m_ScrollArea.height;
		}
		
		private void Init()
		{
			m_Camera = InteractionManager.Instance.GetCameraForInteractiveObject( InteractionArea );
			// Depth of Content in front of the camera, used as the z for ScreenToWorldPoint during
			// drags.
			m_ContentDistanceToCamera = Content.position.z - m_Camera.transform.position.z;
			
			m_ContentArea = new Rect();
			m_VisibleArea = new Rect();
			m_ScrollArea = new Rect();
			
			RemeasureContentSize();
			ResetContentPosition();

			// Subscribed only after measuring, since a press drags within m_ScrollArea.
			InteractionArea.OnDown += HandleInteractionAreaOnDown;
		}
		
		/// <summary>
		/// Places Content at the range's xMax and yMin, the same spot ValidateContentPosition pins
		/// content to when it is smaller than the view.
		/// </summary>
		public void ResetContentPosition()
		{
			var position = Content.position;
			position.x = m_ScrollArea.xMax;
			position.y = m_ScrollArea.yMin;
			Content.position = position;
		}

		private void HandleInteractionAreaOnDown (object _sender, InteractionEventArgs _e)
		{
			// A new press stops any coasting left from the previous drag.
			m_UpdateHandle.OnUpdate -= HandleInertiaOnUpdate;
			
			// Passes the same press on to objects behind the area; whether it completes for them
			// is decided on release.
			InteractionManager.Instance.ContinueCast();
			
			// Removed until release so this drag is not restarted; HandleInteractionAreaOnUp adds
			// it back.
			InteractionArea.OnDown -= HandleInteractionAreaOnDown;
			
			m_IsTap = true;
			m_StartTouchScreenPos = InteractionArea.MouseScreenPosition;
			m_LastTouchScreenPos = m_StartTouchScreenPos;
			// Zeroing z makes the offset shift only x and y, since HandleDragOnUpdate sets the
			// depth itself.
			m_OffsetScreenPos = m_StartTouchScreenPos - m_Camera.WorldToScreenPoint( Content.position );
			m_OffsetScreenPos.z = 0;
			m_StartDragTime = Time.realtimeSinceStartup;
			
			m_UpdateHandle.OnUpdate += HandleDragOnUpdate;
			
			InteractionArea.OnUp += HandleInteractionAreaOnUp;
			// Up and UpOutside share one handler, so releasing off the area also ends the drag.
			InteractionArea.OnUpOutside += HandleInteractionAreaOnUp;
		}
		
		private void HandleInteractionAreaOnUp (object _sender, InteractionEventArgs _e)
		{
			InteractionArea.OnUp -= HandleInteractionAreaOnUp;
			InteractionArea.OnUpOutside -= HandleInteractionAreaOnUp;
			m_UpdateHandle.OnUpdate -= HandleDragOnUpdate;
			
			// A tap passes the release through to the objects behind the area, pairing with the
			// press sent on down.
			if(m_IsTap)
			{
				InteractionManager.Instance.ContinueCast();
			}
			else if(HasInertia)
			{
				// framesElapsed holds seconds since the last resample, and dif holds the pixel
				// travel since then. For example, 120 pixels over 0.2 s gives 600 * 0.01 = 6
				// pixels per update, times InertiaSpeedMultiplier.
				float framesElapsed = Time.realtimeSinceStartup - m_StartDragTime;
				
				float dif = (ScrollDirection == ScrollDirectionEnum.HORIZONTAL) ? InteractionArea.MouseScreenPosition.x - m_LastTouchScreenPos.x : InteractionArea.MouseScreenPosition.y - m_LastTouchScreenPos.y;
				m_Speed = framesElapsed > 0f ? (dif / framesElapsed) * 0.01f * InertiaSpeedMultiplier : 0f;
				
				m_UpdateHandle.OnUpdate += HandleInertiaOnUpdate;
			}
			
			InteractionArea.OnDown += HandleInteractionAreaOnDown;
			
			// With inertia, finalizing waits until the coast ends in HandleInertiaOnUpdate.
			if(!HasInertia)
			{
				FinalizeContentPositionAfterDrag();
			}
		}
		
		protected virtual void FinalizeContentPositionAfterDrag()
		{
		}
		#endregion
		
		#region private and protected methods
		private void HandleDragOnUpdate (object _sender, EventArgs _e)
		{
			Vector3 screenPos = InteractionArea.MouseScreenPosition;
			
			if(m_IsTap)
			{
				// Once movement passes the threshold, the gesture stays a drag until release, even
				// if the touch comes back.
				if((screenPos - m_StartTouchScreenPos).sqrMagnitude > m_PixelTapThresholdSqr)
				{
					m_IsTap = false;
				}
			}
			
			// Resampling every quarter second makes the release speed reflect only the latest
			// stretch of movement rather than the whole drag.
			if(HasInertia && Time.realtimeSinceStartup - m_StartDragTime > 0.25f)
			{
				m_LastTouchScreenPos = screenPos;
				m_StartDragTime = Time.realtimeSinceStartup;
			}
			
			// We're subtracting the offset between the mouse and the content object from the mouse screen position before we translate it to the world position so you don't get a discontinuity between the mouse and the scroll thumb when using a mouse to scroll with
			
			Vector3 targetContentPos = screenPos - m_OffsetScreenPos;
			targetContentPos.z = m_ContentDistanceToCamera;
			targetContentPos = m_Camera.ScreenToWorldPoint( targetContentPos );
			
			ScrollToWorldPosition( targetContentPos );
		}
		
		private void HandleInertiaOnUpdate (object _sender, EventArgs _e)
		{
			// The z from WorldToScreenPoint is the content's depth, so converting back keeps
			// Content at the same depth.
			Vector3 screenPos = m_Camera.WorldToScreenPoint( Content.position );
			
			if(ScrollDirection == ScrollDirectionEnum.HORIZONTAL)
			{
				screenPos.x+=m_Speed;
			}
			else if(ScrollDirection == ScrollDirectionEnum.VERTICAL)
			{
				screenPos.y+=m_Speed;
			}
			
			// With damping 0.99, a speed of 6 drops below 0.1 after about 408 updates.
			m_Speed *= InertiaDamping;
			
			screenPos = m_Camera.ScreenToWorldPoint( screenPos );
			
			ScrollToWorldPosition( screenPos );
			
			// Stopping also finalizes, matching the no-inertia path in HandleInteractionAreaOnUp.
			if(Math.Abs(m_Speed) < 0.1f)
			{
				m_UpdateHandle.OnUpdate -= HandleInertiaOnUpdate;
				FinalizeContentPositionAfterDrag();
			}
		}
		
		/// <summary>
		/// Clamps only the scroll axis into m_ScrollArea and keeps the other axis at Content's
		/// current value. For example, with a horizontal range of -700..0, x 50 becomes 0 and x
		/// -900 becomes -700. Any other ScrollDirection returns the target unchanged.
		/// </summary>
		protected Vector3 ValidateContentPosition(Vector3 _targetContentWorldPos)
		{
			if(ScrollDirection == ScrollDirectionEnum.HORIZONTAL)
			{
				// Content narrower than the view cannot scroll and is pinned to xMax.
				if(m_ScrollArea.width < 0)
				{
					_targetContentWorldPos.x = m_ScrollArea.xMax;
				}
				else if(_targetContentWorldPos.x > m_ScrollArea.xMax)
				{
					_targetContentWorldPos.x = m_ScrollArea.xMax;
				}
				else if(_targetContentWorldPos.x < m_ScrollArea.xMin)
				{
					_targetContentWorldPos.x = m_ScrollArea.xMin;
				}
				
				_targetContentWorldPos.y = Content.position.y;
			}
			else if(ScrollDirection == ScrollDirectionEnum.VERTICAL)
			{
				if(m_ScrollArea.height < 0 )
				{
					_targetContentWorldPos.y = m_ScrollArea.yMin;
				}
				else if(_targetContentWorldPos.y > m_ScrollArea.yMax)
				{
					_targetContentWorldPos.y = m_ScrollArea.yMax;
				}
				else if(_targetContentWorldPos.y < m_ScrollArea.yMin)
				{
					_targetContentWorldPos.y = m_ScrollArea.yMin;
				}
				
				_targetContentWorldPos.x = Content.position.x;
			}
			
			return _targetContentWorldPos;
		}
		
		public void ScrollToWorldPosition(Vector3 _target)
		{
			Content.position = ValidateContentPosition( _target );
		}
		
		/// <summary>
		/// Stops coasting without calling FinalizeContentPositionAfterDrag.
		/// </summary>
		public void DisableInertia()
		{
			if(m_UpdateHandle != null)
			{
				m_UpdateHandle.OnUpdate -= HandleInertiaOnUpdate;
			}
		}
		
		/// <summary>
		/// Builds a rect from two corners, ignoring z; the width or height goes negative if _max
		/// lies left of or below _min.
		/// </summary>
		protected void UpdateRectFromBounds(Vector3 _min, Vector3 _max, ref Rect _destination)
		{
			_destination.x = _min.x;
			_destination.y = _min.y;
			_destination.width = _max.x - _min.x;
			_destination.height = _max.y - _min.y;
		}
		
		/// <summary>
		/// Removes both update handlers before disposing the handle, then detaches from the area's
		/// events.
		/// </summary>
		protected override void DisposeSelf ()
		{
			if(m_UpdateHandle != null)
			{
				m_UpdateHandle.OnUpdate -= HandleInertiaOnUpdate;
				m_UpdateHandle.OnUpdate -= HandleDragOnUpdate;
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}
			
			InteractionArea.OnDown -= HandleInteractionAreaOnDown;
			InteractionArea.OnUp -= HandleInteractionAreaOnUp;
			InteractionArea.OnUpOutside -= HandleInteractionAreaOnUp;
			
			base.DisposeSelf ();
		}
		#endregion
	}
}
