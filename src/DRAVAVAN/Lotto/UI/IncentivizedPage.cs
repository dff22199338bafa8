/*
 * Builds the horizontal row of incentive cells inside a scroll container and rebuilds it when the
 * user or one of two bonus flags changes. Show creates one prefab per visible pack type, places
 * the cells left to right, then stretches the container's max bound to fit them. The handlers call
 * Clean and then Show again with the stored container. Clean and DisposeSelf remove the event
 * subscriptions and dispose every cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Altetia.AssetManagement;
using Altetia.TK2D.UIControl;
using Altetia.TK2D.Interaction;
using Altetia.Data;
using Altetia.Core;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class IncentivizedPage : KMonoBehaviour
	{
		#region Private Variables
		/// <summary>
		/// Kept so the rebuild handlers can call Show again with the same container.
		/// </summary>
		private KScrollableContainer m_ContentContainer;
		private List<IncentivizedCell> m_Cells;
		#endregion

		#region MonoBehaviour
		public override void Awake()
		{
			base.Awake();
			// The page stays hidden until Show is called.
			this.gameObject.SetActive( false );
		}
		#endregion

		#region Public Methods
		public void Show( KScrollableContainer _contentContainer )
		{
			gameObject.SetActive( true );

			m_ContentContainer = _contentContainer;

			// Clean removes these two subscriptions, so every rebuild runs Clean and then Show.
			AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleOnPropertyChanged;
			AppContent.Instance.OnUserChanged += HandleUserChanged;

			m_Cells = new List<IncentivizedCell>();
			List<IncentivePackVO> incentivePacks = AppContent.Instance.AppData.GamePlayBlastMode.IncentivePacks;
			int length = incentivePacks.Count;
			IncentivizedCell cell;
			// The first cell sits at x 0.4, and each placed cell moves the next one 3.4 to the
			// right.
			Vector3 localPos = new Vector3(0.4f, 0, -0.1f);

			IncentivePackVO packVO;
			bool shouldOnlyShowVideoIncentive = AppContent.Instance.ShouldOnlyShowVideoIncentiveCell;
			for ( int i = 0; i < length; i++ )
			{
				packVO = incentivePacks[i];

				// Hidden packs are skipped, and when the app flag is set only "group_store" packs
				// pass.
				if ( packVO.IsHidden || (shouldOnlyShowVideoIncentive && packVO.Type != "group_store" ) )
					continue;

				// Each type maps to one prefab. A "facebook" or "token_exchange" pack whose bonus
				// is already collected, or any unlisted type, reaches the final else and gets no
				// cell.
				if ( packVO.Type == "facebook" && !AppContent.Instance.UserData.HasCollectedFacebookBonus )
					cell = AssetManager.Instance.CreateUnmanagedComponent<FBConnectIncentivizedCell>( "FBConnectIncentivizedCell_KProc.prefab" );
				else if ( packVO.Type == "token_exchange" && !AppContent.Instance.UserData.HasCollectedDRAVAVANBonus )
					cell = AssetManager.Instance.CreateUnmanagedComponent<TokenExchangeIncentivizedCell>( "TokenExchangeIncentivizedCell_KProc.prefab" );
				else if ( packVO.Type == "tapjoy" )
					cell = AssetManager.Instance.CreateUnmanagedComponent<TapjoyIncentivizedCell>( "TapjoyOfferIncentivizedCell_KProc.prefab" );
				else if ( packVO.Type == "group_store" )
					cell = AssetManager.Instance.CreateUnmanagedComponent<GroupStoreIncentivizedCell>( "GroupStoreIncentivizedCell_KProc.prefab" );
				else if ( packVO.Type == "prize_wheel" )
					cell = AssetManager.Instance.CreateUnmanagedComponent<PrizeWheelIncentivizedCell>( "PrizeWheelCell_KProc.prefab" );
				else
					continue;


				// Parenting to the container content makes localPosition relative to the scrolling
				// area.
				cell.transform.parent = m_ContentContainer.Content;

				cell.transform.localPosition = localPos;
				cell.SetData( packVO );
				m_Cells.Add( cell );
				localPos.x += 3.4f;
			}

			// Adds a 0.4 right margin. With three cells x goes 0.4 → 10.6, then + 0.4 = 11.0,
			// which becomes the content's max x.
			localPos.x += 0.4f;
			Vector3 maxBounds = m_ContentContainer.ContentMaxBounds.localPosition;
			maxBounds.x = localPos.x;
			m_ContentContainer.ContentMaxBounds.localPosition = maxBounds;
			// Remeasures after moving the bound so the scroll range matches the new width, then
			// returns the content to its start position.
			m_ContentContainer.RemeasureContentSize();
			m_ContentContainer.ResetContentPosition();
		}
		#endregion

		#region Handlers
		private void HandleOnPropertyChanged( object _sender, BindingEventArgs _e )
		{
			// Only these two flags change which cell types get built, so only they trigger a full
			// rebuild.
			if ( _e.PropertyName == "HasCollectedDRAVAVANBonus" || _e.PropertyName == "HasCollectedFacebookBonus" )
			{
				Clean();
				Show( m_ContentContainer );
			}
		}

		private void HandleUserChanged( object sender, EventArgs e )
		{
			// Subscribes to the current UserData's bindings. Clean then removes this handler and
			// Show adds it back, leaving one subscription.
			AppContent.Instance.UserData.Bindings.OnPropertyChanged += HandleOnPropertyChanged;

			Clean();
			Show( m_ContentContainer );
		}
		#endregion

		#region Private Methods
		private void Clean()
		{
			AppContent.Instance.UserData.Bindings.OnPropertyChanged -= HandleOnPropertyChanged;
			AppContent.Instance.OnUserChanged -= HandleUserChanged;

			// Null after an earlier Clean, so a second Clean or DisposeSelf skips disposal.
			if ( m_Cells != null )
			{
				for ( int i = 0, length = m_Cells.Count; i < length; i++ )
				{
					m_Cells[i].Dispose();
				}

				m_Cells.Clear();
				m_Cells = null;
			}
		}
		#endregion

		#region KMonoBehaviour
		protected override void DisposeSelf()
		{
			Clean();
			m_ContentContainer = null;
			base.DisposeSelf();
		}
		#endregion
	}
}
