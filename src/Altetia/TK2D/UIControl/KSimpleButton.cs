/*
 * Shows one of five state objects according to the selected, enabled and pressed flags, switching
 * through ShowState so only one stays visible. Selection outranks pressing: a selected button
 * shows its selected look whether or not it is held.
 */
using UnityEngine;
using Altetia.TK2D.Interaction;

namespace Altetia.TK2D.UIControl
{
	public class KSimpleButton : AbstractUIControl 
	{	
		[SerializeField]
		public GameObject UpState;
		
		[SerializeField]
		public GameObject DownState;
		
		[SerializeField]
		public GameObject SelectedState;

		[SerializeField]
		public GameObject DisabledState;
		
		[SerializeField]
		public GameObject SelectedDisabledState;
		
		[SerializeField]
		private bool m_IsSelected;
		public virtual bool IsSelected
		{
			get{ return m_IsSelected; }
			set
			{
				m_IsSelected = value;
				RefreshState();
			}
		}
		
		/// <summary>
		/// All states are hidden first so that only the one chosen by RefreshState is visible at
		/// start.
		/// </summary>
		public override void Awake ()
		{
			base.Awake ();
			SetInitialState();
		}
		
		private void SetInitialState()
		{
			HideState( UpState );
			HideState( DownState );
			HideState( SelectedState );
			HideState( DisabledState );
			HideState( SelectedDisabledState );
			RefreshState();
		}
		
		#region overrides
		protected override void RefreshState ()
		{
			if(m_IsSelected)
			{
				if(IsEnabled)
				{
					ShowState( SelectedState );
				}
				else
				{
					ShowState( SelectedDisabledState );
				}
			}
			else
			{
				if(IsEnabled)
				{
					if(m_IsDown)
					{
						ShowState( DownState );
					}
					else
					{
						ShowState( UpState );
					}
				}
				else
				{
					ShowState( DisabledState );
				}
			}
		}
		
		/// <summary>
		/// Runs after MPressDown sets m_IsDown, so the down state shows; the release hooks run
		/// after it is cleared, so the up state returns. These hooks run even while the button is
		/// disabled, where RefreshState keeps the disabled look.
		/// </summary>
		protected override void HandleOnPressDown (InteractionState _state)
		{
			RefreshState();
		}
		
		protected override void HandleOnPressUp (InteractionState _state)
		{
			RefreshState();
		}
		
		protected override void HandleOnPressUpOutside (InteractionState _state)
		{
			RefreshState();
		}
		#endregion
		
		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
	}
}
