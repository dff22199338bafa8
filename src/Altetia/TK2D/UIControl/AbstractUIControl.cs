/*
 * Adds an enabled flag and a single visible state object to InteractiveObject. While the control
 * is disabled, the Dispatch overrides swallow every press, release and move event, though the
 * hooks still run. Focus events still fire.
 */
using UnityEngine;

using Altetia.TK2D.Interaction;

namespace Altetia.TK2D.UIControl
{
	public class AbstractUIControl : InteractiveObject 
	{
		/// <summary>
		/// The one state object that ShowState last made visible.
		/// </summary>
		private GameObject m_ActiveState;
		
		[SerializeField]
		private bool m_IsEnabled = true;
		public bool IsEnabled
		{
			get{ return m_IsEnabled; }
			// Setting the flag, even to the same value, calls RefreshState so subclasses can
			// update their visuals.
			set
			{
				m_IsEnabled = value;
				RefreshState();
			}
		}
		
		protected virtual void RefreshState()
		{
			
		}
		
		/// <summary>
		/// Hides the previously shown state unless it is the same object, then shows the new one. A
		/// null state is ignored and leaves the current state visible.
		/// </summary>
		protected void ShowState( GameObject state )
		{
			if(state == null)
			{
				return;
			}
			
			if(m_ActiveState != null && m_ActiveState != state)
			{
				m_ActiveState.SetActive(false);
			}
			
			m_ActiveState = state;
			m_ActiveState.SetActive( true );
		}
		
		/// <summary>
		/// Does not change which state ShowState treats as active.
		/// </summary>
		protected void HideState( GameObject state )
		{
			if(state == null)
			{
				return;
			}
			
			state.SetActive(false);
		}
		
		protected override void DispatchOnDown ()
		{
			if(!IsEnabled)
			{
				return;
			}
			
			base.DispatchOnDown ();
		}
		
		protected override void DispatchOnUp ()
		{
			if(!IsEnabled)
			{
				return;
			}
			
			base.DispatchOnUp ();
		}
		
		protected override void DispatchOnPressed()
		{
			if(!IsEnabled)
			{
				return;
			}
			
			base.DispatchOnPressed();
		}
		
		protected override void DispatchOnUpOutside ()
		{
			if(!IsEnabled)
			{
				return;
			}
			
			base.DispatchOnUpOutside();
		}
		
		protected override void DispatchOnMove ()
		{
			if(!IsEnabled)
			{
				return;
			}
			
			base.DispatchOnMove();
		}
	}
}
