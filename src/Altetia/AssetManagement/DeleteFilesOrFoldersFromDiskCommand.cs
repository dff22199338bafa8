/*
 * Deletes files on a background thread and then reports whether that worked. ExecuteActual starts
 * DeleteFilesOrFolders through the delegate's BeginInvoke and polls for the end using the base
 * class. DeleteFilesOrFolders holds the shared file-system lock and stops at the first failing
 * path. OnFileInteractionComplete collects the result and the exception through EndInvoke on the
 * update thread, then completes the command.
 */
namespace Altetia.AssetManagement
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	using Altetia.DelayedExecution;

	public class DeleteFilesOrFoldersFromDiskCommand : AbstractFileSystemInteractionCommand
	{
		private List<string> m_FileOrFolderPaths;
		private DeleteFilesOrFoldersDelegate m_DeleteFilesOrFoldersDelegate;

		public DeleteFilesOrFoldersFromDiskCommand(string _fileOrFolderPath)
		{
			List<string> fileOrFolderPaths = new List<string>();
			fileOrFolderPaths.Add(_fileOrFolderPath);
			Init(fileOrFolderPaths);
		}

		public DeleteFilesOrFoldersFromDiskCommand(params string[] _fileOrFolderPaths)
		{
			Init(new List<string>(_fileOrFolderPaths));
		}

		/// <summary>
		/// Keeps the caller's list itself, so DisposeSelf's Clear also empties that list.
		/// </summary>
		public DeleteFilesOrFoldersFromDiskCommand(List<string> _fileOrFolderPaths)
		{
			Init(_fileOrFolderPaths);
		}

		private void Init(List<string> _fileOrFolderPaths)
		{
			m_FileOrFolderPaths = _fileOrFolderPaths;
		}

		protected override void DisposeSelf()
		{
			if (m_FileOrFolderPaths != null)
			{
				m_FileOrFolderPaths.Clear();
				m_FileOrFolderPaths = null;
			}

			m_DeleteFilesOrFoldersDelegate = null;

			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			m_DeleteFilesOrFoldersDelegate = new DeleteFilesOrFoldersDelegate(DeleteFilesOrFolders);
			// The out argument receives nothing here; Exception is filled by EndInvoke in
			// OnFileInteractionComplete.
			m_AsyncResult = m_DeleteFilesOrFoldersDelegate.BeginInvoke(m_FileOrFolderPaths, out Exception, null, null);

			PollFileInteraction();
		}

		private bool DeleteFilesOrFolders(List<string> _fileOrFolderPaths, out Exception _exception)
		{
			lock (AssetManager.sz_FileSystemLock)
			{
				// Paths are handled in order. A failure leaves the earlier deletions done and the
				// later paths untouched, and that failure's exception is what gets reported.
				int fileCount = _fileOrFolderPaths.Count;
				for (int i = 0; i < fileCount; ++i)
				{
					string curPath = _fileOrFolderPaths[i];

					try
					{
						DeleteFileOrFolder(curPath);
					}
					catch (Exception ex)
					{
						_exception = ex;
						return false;
					}
				}

				_exception = null;
				return true;
			}
		}

		/// <summary>
		/// For a directory, removes the files at every depth but leaves the directories in place. A
		/// path that is neither a directory nor a file is skipped with no error.
		/// </summary>
		private void DeleteFileOrFolder(string _path)
		{
			if (Directory.Exists(_path))
			{
				string[] subDirectories = Directory.GetDirectories(_path);
				for (int i = 0; i < subDirectories.Length; ++i)
				{
					DeleteFileOrFolder(subDirectories[i]);
				}

				string[] files = Directory.GetFiles(_path);
				for (int i = 0; i < files.Length; ++i)
				{
					File.Delete(files[i]);
				}
			}
			else if (File.Exists(_path))
			{
				File.Delete(_path);
			}
		}

		protected override void OnFileInteractionComplete(IAsyncResult _result)
		{
			// Called on the update thread. EndInvoke returns DeleteFilesOrFolders' result and
			// fills in its exception.
			WasSuccessful = m_DeleteFilesOrFoldersDelegate.EndInvoke(out Exception, _result);

			CompleteCommand();
		}

		private delegate bool DeleteFilesOrFoldersDelegate(List<string> _folderPaths, out Exception _exception);
	}
}
