/*
 * Tells a library handle to download to disk, with its download strategy set to in parallel, and
 * completes when the handle reports that the download has finished. Errors from the handle are
 * passed on as this command's OnError, but they do not complete the command. The handle
 * subscriptions stay in place until completion or dispose.
 */
namespace Altetia.AssetManagement
{
	using System;

	using Altetia.Command;

	public class DownloadLibraryHandleToDiskCommand : AbstractCommand
	{
		public event EventHandler OnError;

		private LibraryHandle m_LibraryHandle;

		public DownloadLibraryHandleToDiskCommand(LibraryHandle _libraryHandle)
		{
			m_LibraryHandle = _libraryHandle;
		}

		protected override void DisposeSelf()
		{
			if (m_LibraryHandle != null)
			{
				m_LibraryHandle.OnDownloadToDiskComplete -= HandleLibraryHandleDownloadToDiskComplete;
				m_LibraryHandle.OnError -= HandleOnError;
			}
			m_LibraryHandle = null;

			OnError = null;

			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			m_LibraryHandle.OnDownloadToDiskComplete += HandleLibraryHandleDownloadToDiskComplete;
			m_LibraryHandle.OnError += HandleOnError;
			m_LibraryHandle.DownloadToDisk(LibraryDownloadStrategyEnum.IN_PARALLEL);
		}

		private void HandleLibraryHandleDownloadToDiskComplete(object sender, EventArgs e)
		{
			m_LibraryHandle.OnDownloadToDiskComplete -= HandleLibraryHandleDownloadToDiskComplete;
			m_LibraryHandle.OnError -= HandleOnError;

			CompleteCommand();
		}

		/// <summary>
		/// Does not complete the command or unsubscribe, so the handle can still report completion
		/// after an error.
		/// </summary>
		private void HandleOnError(object sender, EventArgs e)
		{
			OnError.Dispatch(this);
		}
	}
}
