/*
 * Reads a list of files into memory on a background thread. ExecuteActual starts LoadFiles through
 * the delegate's BeginInvoke and the base class polls for its end. LoadFiles holds the shared
 * file-system lock and adds each file's bytes to m_FileData under its path.
 * OnFileInteractionComplete collects the result through EndInvoke and completes the command, after
 * which GetFileData returns the bytes.
 */
namespace Altetia.AssetManagement
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	using Altetia.DelayedExecution;

	public class LoadFilesFromDiskCommand : AbstractFileSystemInteractionCommand
	{
		private List<string> m_FilePaths;
		private Dictionary<string, byte[]> m_FileData;
		private LoadFilesDelegate m_LoadFilesDelegate;

		public LoadFilesFromDiskCommand(string _filePath)
		{
			List<string> filePaths = new List<string>();
			filePaths.Add(_filePath);
			Init(filePaths);
		}

		public LoadFilesFromDiskCommand(params string[] _filePaths)
		{
			Init(new List<string>(_filePaths));
		}

		public LoadFilesFromDiskCommand(List<string> _filePaths)
		{
			Init(_filePaths);
		}

		/// <summary>
		/// Returns null until the command succeeds, and also for any path not given exactly as it
		/// was passed in.
		/// </summary>
		public byte[] GetFileData(string _filePath)
		{
			if (!WasSuccessful)
			{
				return null;
			}

			if (m_FileData != null && m_FileData.ContainsKey(_filePath))
			{
				return m_FileData[_filePath];
			}

			return null;
		}

		private void Init(List<string> _filePaths)
		{
			m_FilePaths = _filePaths;
			m_FileData = new Dictionary<string, byte[]>();
		}

		protected override void DisposeSelf()
		{
			if (m_FilePaths != null)
			{
				m_FilePaths.Clear();
				m_FilePaths = null;
			}

			if (m_FileData != null)
			{
				m_FileData.Clear();
				m_FileData = null;
			}

			m_LoadFilesDelegate = null;

			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			m_LoadFilesDelegate = new LoadFilesDelegate(LoadFiles);
			// The worker fills the same dictionary instance that this passes. The out Exception
			// gets its value from EndInvoke, not from this call.
			m_AsyncResult = m_LoadFilesDelegate.BeginInvoke(m_FilePaths, ref m_FileData, out Exception, null, null);

			PollFileInteraction();
		}

		private bool LoadFiles(List<string> _filePaths, ref Dictionary<string, byte[]> _fileData, out Exception _exception)
		{
			lock (AssetManager.sz_FileSystemLock)
			{
				int fileCount = _filePaths.Count;
				for (int i = 0; i < fileCount; ++i)
				{
					string curPath = _filePaths[i];

					try
					{
						// Dictionary.Add throws on a repeated path, so a list with the same path
						// twice fails at the second one. Files read before any failure stay in the
						// dictionary, but GetFileData hides them because the command did not
						// succeed.
						_fileData.Add(curPath, File.ReadAllBytes(curPath));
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

		protected override void OnFileInteractionComplete(IAsyncResult _result)
		{
			// Called on the update thread. EndInvoke sets WasSuccessful and Exception and hands
			// back the filled dictionary.
			WasSuccessful = m_LoadFilesDelegate.EndInvoke(ref m_FileData, out Exception, _result);

			CompleteCommand();
		}

		private delegate bool LoadFilesDelegate(List<string> _filePaths, ref Dictionary<string, byte[]> _fileData, out Exception _exception);
	}
}
