/*
 * Reads the AppsFlyer conversion file stored on the device, decrypts it with Blowfish in CBC mode
 * and parses the JSON into a StoredAppsFlyerConversionDataVO, which is placed on AppContent. A
 * null file read, an empty decrypted string or JSON that fails to parse leaves
 * StoredAppsFlyerConversionData unchanged. The command completes in each of these cases.
 */
using Altetia.AssetManagement;
using UnityEngine;
using System;
using System.Text;

namespace DRAVAVAN.Lotto.Command
{
	public class LoadLocalAppsFlyerDataCommand : Altetia.Command.AbstractCommand
	{
		LoadFilesFromDiskCommand m_LoadFilesCommand = null;
		string m_FilePath = null;
		
		public LoadLocalAppsFlyerDataCommand()
		{}
		
		protected override void DisposeSelf()
		{
			if(m_LoadFilesCommand != null)
			{
				m_LoadFilesCommand.Dispose();
				m_LoadFilesCommand = null;
			}
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			m_FilePath = AppContent.Instance.GetLocalAppsFlyerFilePath();
			m_LoadFilesCommand = new LoadFilesFromDiskCommand(m_FilePath);
			m_LoadFilesCommand.OnComplete += HandleLoadFileCommandComplete;
			m_LoadFilesCommand.Execute();
		}
		
		private void HandleLoadFileCommandComplete(object sender, EventArgs e)
		{
			var fileData = m_LoadFilesCommand.GetFileData(m_FilePath);
			DRAVAVAN.Lotto.Data.StoredAppsFlyerConversionDataVO vo = new DRAVAVAN.Lotto.Data.StoredAppsFlyerConversionDataVO();
			if(fileData != null)
			{
				Blowfish b = new Blowfish(Encoding.UTF8.GetBytes("BLOWFISH_KEY_PLACEHOLDER"));
				
				// The IV is the first eight UTF-8 bytes of the file path, so the path must encode
				// to at least eight bytes. The file decrypts correctly only if it was encrypted
				// with this same IV.
				byte[] pathBytes = Encoding.UTF8.GetBytes(m_FilePath);
				int i, Length = 8;
				byte[] ivBytes = new byte[8];
				for (i = 0; i < Length; i++)
				{
					ivBytes[i] = pathBytes[i];
				}
				b.IV = ivBytes;

				byte[] decrypted_text = b.Decrypt_CBC(fileData);
				b = null;
				
				string jsonString = Encoding.UTF8.GetString(decrypted_text);
				if(!string.IsNullOrEmpty(jsonString))
				{
					try
					{
						// If parsing throws, the exception is swallowed before the assignment
						// below, so the previously stored data stays in place.
						vo.Serialization.DeserializeFromJSONString(jsonString);
						AppContent.Instance.StoredAppsFlyerConversionData = vo;
					}
					catch (Exception)
					{
						//Data will not be stored, don't do anything here.
					}
				}
			}
			
			// The loader is disposed here, so DisposeSelf later finds it null and does not dispose
			// it twice.
			m_LoadFilesCommand.Dispose();
			m_LoadFilesCommand = null;
			CompleteCommand();
		}
	}
}
