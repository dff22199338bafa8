/*
 * Runs file work on a background thread and then watches for it to finish on the asset manager's
 * update handle. A subclass starts a delegate with BeginInvoke, stores the IAsyncResult in
 * m_AsyncResult, then calls PollFileInteraction. On each update the handler checks IsCompleted
 * and, once it is true, unsubscribes and passes the result to OnFileInteractionComplete, where the
 * subclass calls EndInvoke and completes the command.
 */
namespace Altetia.AssetManagement
{
	using System;

	using UnityEngine;

	using Altetia.Command;

	public abstract class AbstractFileSystemInteractionCommand : AbstractCommand
	{
		public bool WasSuccessful;
		public Exception Exception;

		protected IAsyncResult m_AsyncResult;

		private bool m_HasRequestedMutex = false;
		private AssetManager m_AssetManager;

		public AbstractFileSystemInteractionCommand()
		{
			m_AssetManager = AssetManager.Instance;
		}

		protected override void DisposeSelf()
		{
			if (m_AsyncResult != null)
			{
				if (!m_AsyncResult.IsCompleted)
				{
					m_AsyncResult.AsyncWaitHandle.Close();
				}
				m_AsyncResult = null;
			}

			if (m_AssetManager != null)
			{
				m_AssetManager.UpdateHandle.OnUpdate -= HandleFileInteractionUpdate;
				m_AssetManager = null;
			}

			base.DisposeSelf();
		}

		protected void PollFileInteraction()
		{
			m_AssetManager.UpdateHandle.OnUpdate += HandleFileInteractionUpdate;
		}

		/// <summary>
		/// Runs on every update of the asset manager's handle, so m_AsyncResult must be set before
		/// PollFileInteraction subscribes this handler.
		/// </summary>
		private void HandleFileInteractionUpdate(object sender, EventArgs e)
		{
			if (m_AsyncResult.IsCompleted)
			{
				m_AssetManager.UpdateHandle.OnUpdate -= HandleFileInteractionUpdate;

				OnFileInteractionComplete(m_AsyncResult);
			}
		}

		protected virtual void OnFileInteractionComplete(IAsyncResult _result)
		{

		}
	}
}
