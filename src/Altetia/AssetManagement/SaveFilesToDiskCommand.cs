/*
 * Command that writes one or many files to disk asynchronously and completes with a success flag.
 * ExecuteActual starts SaveFiles through the delegate's BeginInvoke and hands off to
 * PollFileInteraction; OnFileInteractionComplete collects the result with EndInvoke, sets
 * WasSuccessful and completes the command.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Altetia.AssetManagement
{
	public class SaveFilesToDiskCommand : AbstractFileSystemInteractionCommand
	{
		delegate bool SaveFilesDelegate(ref Dictionary<string, byte[]> _fileData, out Exception _exception);
		
		private Dictionary<string, byte[]> m_FileData;
		private SaveFilesDelegate m_SaveFilesDelegate;

		public SaveFilesToDiskCommand(string _filePath, byte[] _fileData)
		{
			// A single path and payload are wrapped in a one-entry dictionary so both constructors
			// share the same write path.
			Dictionary<string, Byte[]> tData = new Dictionary<string, byte[]>(){ { _filePath, _fileData } };
			Init( tData );
		}
				
		public SaveFilesToDiskCommand(Dictionary<string, byte[]> _fileData)
		{
			Init( _fileData );
		}

		private void Init(Dictionary<string, byte[]> _fileData)
		{
			m_FileData = _fileData;
		}

		protected override void DisposeSelf()
		{
			if( m_FileData != null )
			{
				// Clearing empties the dictionary the caller passed in, since the command keeps
				// that same instance.
				m_FileData.Clear();
				m_FileData = null;
			}
			m_SaveFilesDelegate = null;
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			m_SaveFilesDelegate = SaveFiles;
			m_AsyncResult = m_SaveFilesDelegate.BeginInvoke( ref m_FileData, out Exception, null, null );
			PollFileInteraction();
		}

		private bool SaveFiles(ref Dictionary<string, Byte[]> _fileData, out Exception _exception )
		{
			// Holding AssetManager.sz_FileSystemLock keeps this write from overlapping other code
			// that takes the same lock.
			lock( AssetManager.sz_FileSystemLock )
			{
				string tFilePath;
				foreach( var kv in _fileData )
				{
					tFilePath = kv.Key;
					try
					{
						string tDirectory = Path.GetDirectoryName( tFilePath );
						if( !Directory.Exists( tDirectory ) )
						{
							Directory.CreateDirectory( tDirectory );
						}

						File.WriteAllBytes( tFilePath, kv.Value );
					}
					catch( Exception e )
					{
						// Writing stops at the first failure: files already written stay on disk,
						// later ones are skipped, and the exception is passed back through the out
						// parameter.
						_exception = e;
						
						return false;
					}
				}
				
				_exception = null;
				return true;
			}
		}
		
        protected override void OnFileInteractionComplete(IAsyncResult _result)
		{
			WasSuccessful = m_SaveFilesDelegate.EndInvoke( ref m_FileData, out Exception, _result );
			CompleteCommand();
		}
	}
}
