/*
 * Receives press, release, move and focus calls from InteractionManager and turns them into
 * overridable hooks and public events. Each internal entry point updates the pressed or focus
 * flag, records the mouse position where relevant, and runs the matching virtual hook. It then
 * dispatches the event through a virtual Dispatch method that subclasses can filter. Focus events
 * bypass those Dispatch methods.
 */
using UnityEngine;
using Altetia.Core;
using System;

namespace Altetia.TK2D.Interaction
{
	public class InteractiveObject : KMonoBehaviour
	{
		#region private and protected fields
		/// <summary>
		/// Set by a press and cleared by either kind of release; protected so subclasses can show a
		/// pressed look.
		/// </summary>
		protected Boolean m_IsDown;
		private Vector2 m_MouseScreenPosition;
		private Boolean m_IsInFocus;
		#endregion
		
		#region event handlers
		public event EventHandler<InteractionEventArgs> OnDown;
		public event EventHandler<InteractionEventArgs> OnUp;
		public event EventHandler<InteractionEventArgs> OnUpOutside;
		public event EventHandler<InteractionEventArgs> OnPressed;
		public event EventHandler<InteractionEventArgs> OnMove;
		public event EventHandler<InteractionEventArgs> OnFocusGained;
		public event EventHandler<InteractionEventArgs> OnFocusLost;
		#endregion

		#region public and internal fields
		/// <summary>
		/// Screen position from the latest press, release or move this object received; focus
		/// changes leave it untouched.
		/// </summary>
		public Vector2 MouseScreenPosition
		{
			get{ return m_MouseScreenPosition; }
		}
		
		public bool IsInFocus
		{
			get{ return m_IsInFocus; }
			private set { m_IsInFocus = value; }
		}
		#endregion
		
		#region hooks
		protected virtual void HandleOnPressDown(InteractionState _state)
		{
			
		}
		
		protected virtual void HandleOnPressUp(InteractionState _state)
		{
			
		}
		
		protected virtual void HandleOnPressUpOutside(InteractionState _state)
		{
			
		}
		
		protected virtual void HandleOnPressMove(InteractionState _state)
		{
			
		}
		
		protected virtual void HandleOnPressed(InteractionState _state)
		{
			
		}
		
		protected virtual void HandleOnFocusGained()
		{
		}
		
		protected virtual void HandleOnFocusLost()
		{
		}
		#endregion
		
		#region private and protected methods
		protected virtual void DispatchOnDown()
		{
			EventHandlerExtensions.Dispatch( OnDown, this, new InteractionEventArgs(this) );
		}
		
		protected virtual void DispatchOnUp()
		{
			EventHandlerExtensions.Dispatch( OnUp, this, new InteractionEventArgs(this) );
		}
		
		protected virtual void DispatchOnUpOutside()
		{
			EventHandlerExtensions.Dispatch( OnUpOutside, this, new InteractionEventArgs(this) );
		}
		
		protected virtual void DispatchOnPressed()
		{
			EventHandlerExtensions.Dispatch( OnPressed, this, new InteractionEventArgs(this) );
		}
		
		protected virtual void DispatchOnMove()
		{
			EventHandlerExtensions.Dispatch( OnMove, this, new InteractionEventArgs(this) );
		}
		
		private void StoreState(InteractionState _state)
		{
			m_MouseScreenPosition = _state.MouseScreenPosition;
		}
		#endregion
		
		#region public and internal void methods
		internal void MPressDown(InteractionState _state)
		{
			m_IsDown = true;
			StoreState( _state );
			HandleOnPressDown( _state );
			DispatchOnDown();
		}
		
		/// <summary>
		/// Pressed fires after Up only when this object had been pressed down and not released
		/// since, so a release that started elsewhere gives Up without Pressed.
		/// </summary>
		internal void MPressUp(InteractionState _state)
		{
			Boolean wasPressed = m_IsDown;
			m_IsDown = false;
			StoreState( _state );
			HandleOnPressUp( _state );
			DispatchOnUp();
			
			if(wasPressed)
			{
				HandleOnPressed( _state );
				DispatchOnPressed();
			}
		}
		
		/// <summary>
		/// Leaves the object unpressed without raising Pressed.
		/// </summary>
		internal void MPressUpOutside(InteractionState _state)
		{
			m_IsDown = false;
			StoreState( _state );
			HandleOnPressUpOutside( _state );
			DispatchOnUpOutside();
		}
		
		/// <summary>
		/// Leaves m_IsDown unchanged.
		/// </summary>
		internal void MPressMove(InteractionState _state)
		{
			StoreState( _state );
			HandleOnPressMove( _state );
			DispatchOnMove();
		}
		
		internal void MFocusGained() 
		{
			m_IsInFocus = true;
			HandleOnFocusGained();
			EventHandlerExtensions.Dispatch(OnFocusGained, this, new InteractionEventArgs(this));
		}
		
		internal void MFocusLost()
		{
			m_IsInFocus = false;
			HandleOnFocusLost();
			EventHandlerExtensions.Dispatch(OnFocusLost, this, new InteractionEventArgs(this));
		}
		
		/// <summary>
		/// Clears every subscriber list before the base disposal.
		/// </summary>
		protected override void DisposeSelf ()
		{
			OnDown = null;
			OnUp = null;
			OnUpOutside = null;
			OnPressed = null;
			OnMove = null;
			OnFocusGained = null;
			OnFocusLost = null;
			
			base.DisposeSelf();
		}
		#endregion
	}
}
