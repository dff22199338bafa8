/*
 * Tells a library handle to load into memory, using the rule that overwrites existing entries in
 * the global asset lookup, and completes when the handle reports the load has finished. Handle
 * errors are passed on through OnError without completing the command, and the subscriptions are
 * removed on completion or dispose.
 */
namespace Altetia.AssetManagement
{
	using System;

	using Altetia.Command;

	public class LoadLibraryHandleIntoMemoryCommand : AbstractCommand
	{
		public event EventHandler OnError;

		private LibraryHandle m_LibraryHandle;

		public LoadLibraryHandleIntoMemoryCommand(LibraryHandle _libraryHandle)
		{
			m_LibraryHandle = _libraryHandle;
		}

		protected override void DisposeSelf()
		{
			if (m_LibraryHandle != null)
			{
				m_LibraryHandle.OnLoadIntoMemoryComplete -= HandleLibraryHandleLoadIntoMemoryComplete;
				m_LibraryHandle.OnError -= HandleOnError;
			}

			m_LibraryHandle = null;
			OnError = null;

			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			m_LibraryHandle.OnLoadIntoMemoryComplete += HandleLibraryHandleLoadIntoMemoryComplete;
			m_LibraryHandle.OnError += HandleOnError;
			m_LibraryHandle.LoadIntoMemory(GlobalAssetLookupMergeRuleEnum.OVERWRITE_EXISTING);
		}

		private void HandleLibraryHandleLoadIntoMemoryComplete(object sender, EventArgs e)
		{
			m_LibraryHandle.OnLoadIntoMemoryComplete -= HandleLibraryHandleLoadIntoMemoryComplete;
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
