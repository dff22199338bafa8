/*
 * Keeps at most one content controller live in a content group, sequencing its load, play-in,
 * play-out and disposal. Show stores the request as pending; an active controller is played out
 * first, and its play-out completion disposes it and loads whatever is pending by then, so the
 * latest request wins. With nothing active, loading waits one frame on the update handle.
 */
using System;
using UnityEngine;
using Altetia.DelayedExecution;

namespace Altetia.Content
{
	public class SingleGroupMode: BaseGroupMode
	{
		private AbstractContentController m_ActiveController;
		private AbstractContentController m_PendingController;
		/// <summary>
		/// Set while the active controller plays out, so repeated Show calls do not play it out a
		/// second time.
		/// </summary>
		private bool m_IsActiveDisposing;

		public SingleGroupMode( ContentGroup _group, UpdateHandle _updateHandle ): base( _group, _updateHandle )
		{
		}

		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}

		/// <summary>
		/// A request for the active controller itself is ignored, and so is another controller of
		/// its exact type unless _forceShow is set.
		/// </summary>
		public override void Show( AbstractContentController _controller, Boolean _forceShow = false )
		{
			if( m_ActiveController == _controller )
			{
				return;
			}

			if( !_forceShow )
			{
				if( m_ActiveController != null &&
					_controller != null &&
					m_ActiveController.GetType() == _controller.GetType() )
				{
					return;
				}
			}

			m_PendingController = _controller;

			if( m_ActiveController != null )
			{
				if( !m_IsActiveDisposing )
				{
					m_IsActiveDisposing = true;

					m_ActiveController.OnRequestClear -= HandleOnRequestClear;
					m_ActiveController.InternalPlayOut();
				}
			}
			else
			{
				// Two calls in one frame schedule two loads; the second finds nothing pending and
				// returns.
				m_UpdateHandle.CallLaterFrames( 1, LoadContent );
			}
		}

		public override void Clear()
		{
			Show( null );
		}

		protected void LoadContent()
		{
			if( m_PendingController == null )
			{
				return;
			}

			m_ActiveController = m_PendingController;
			m_PendingController = null;
			
			m_ActiveController.OnLoadContentSuccess += HandleOnLoadContentSuccess;
			m_ActiveController.InternalLoadContent();
		}

		private void HandleOnLoadContentSuccess( object sender, EventArgs e )
		{
			m_ActiveController.OnLoadContentSuccess -= HandleOnLoadContentSuccess;

			AbstractContent content = m_ActiveController.GetContent<AbstractContent>();
			Transform t = content.transform;
			// Parented under the group with an identity local transform, so the content sits at
			// the group's origin.
			t.SetParent( m_Group.transform );
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;

			m_ActiveController.InitAfterPrefabLoadComplete();

			PlayIn();
		}

		protected void PlayIn()
		{
			// A clear requested during loading skips play-in and goes straight to disposal and the
			// next pending load.
			if( m_ActiveController.IsClearRequested )
			{
				DisposeActiveControllerAndContinue();
				return;
			}

			m_ActiveController.OnPlayInComplete += HandleOnPlayInComplete;
			m_ActiveController.OnPlayOutComplete += HandleOnPlayOutComplete;
			m_ActiveController.OnRequestClear += HandleOnRequestClear;
			m_ActiveController.InternalPlayIn();
		}

		private void HandleOnPlayInComplete( object sender, EventArgs e )
		{
			m_ActiveController.OnPlayInComplete -= HandleOnPlayInComplete;
			m_ActiveController.InternalInit();
		}

		private void HandleOnPlayOutComplete( object sender, EventArgs e )
		{
			DisposeActiveControllerAndContinue();
		}

		private void DisposeActiveControllerAndContinue()
		{
			DisposeActiveController();
			LoadContent();
		}

		private void DisposeActiveController()
		{
			m_IsActiveDisposing = false;

			if( m_ActiveController == null )
			{
				return;				
			}

			m_ActiveController.OnPlayInComplete -= HandleOnPlayInComplete;
			m_ActiveController.OnPlayOutComplete -= HandleOnPlayOutComplete;
			m_ActiveController.OnRequestClear -= HandleOnRequestClear;
			m_ActiveController.Dispose();
			m_ActiveController = null;
		}

		/// <summary>
		/// Unhooks the post-play-in init and starts play-out through Show( null ), which leaves
		/// nothing pending.
		/// </summary>
		private void HandleOnRequestClear( object sender, EventArgs e )
		{
			m_ActiveController.OnPlayInComplete -= HandleOnPlayInComplete;
			m_ActiveController.OnRequestClear -= HandleOnRequestClear;
			Show( null );
		}
	}
}
