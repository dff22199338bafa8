/*
 * Produces the main menu's dynamic image as a Texture2D in Image. Image stays null when the
 * feature is off, the download fails or the cache read fails. The image is read from the
 * CG_UIImages cache when it is present; otherwise it is downloaded, saved to the cache and then
 * decoded.
 */
using UnityEngine;
using System;
using System.IO;
using Altetia.AssetManagement;
using Altetia.Command;

namespace DRAVAVAN.Lotto.Command
{
	public class GetMainMenuImageCommand : AbstractCommand
	{
		public Texture2D Image;
		
		private DownloadFileCommand m_DownloadFileCommand;
		
		private byte[] m_Data;
		
		private String m_CacheID;
		
		public GetMainMenuImageCommand() 
		{
			
		}
		
		protected override void DisposeSelf()
		{
			if(m_DownloadFileCommand != null)
			{
				m_DownloadFileCommand.Dispose();
				m_DownloadFileCommand = null;
			}
			
			m_Data = null;
			
			Image = null;
			
			base.DisposeSelf();
		}		

		protected override void ExecuteActual()
		{
			if(!AppContent.Instance.AppData.Config.IsMainMenuDynamicImageEnabled)
			{
				CompleteCommand();
				return;
			}
			
			String url = AppContent.Instance.AppData.Config.MainMenuDynamicImageURL;
			
			var uri = new Uri(url);
			
			// The cache ID is the last segment of the URL path. A path of /a/menu.png gives
			// menu.png, and because the query string is left out, URLs that differ only in their
			// query share one entry.
			m_CacheID = Path.GetFileName(uri.AbsolutePath);
			
			if(AssetManager.Instance.CacheManager.IsFileInCache("CG_UIImages", m_CacheID))
			{
				AssetManager.Instance.CacheManager.LoadFileFromCache("CG_UIImages", m_CacheID, HandleOnLoadedFromCache);
			}else{
				m_DownloadFileCommand = new DownloadFileCommand(url);
				m_DownloadFileCommand.OnComplete += HandleDownloadFileCommandComplete;
				m_DownloadFileCommand.Execute();	
			}
		}
		
		private void HandleDownloadFileCommandComplete (object sender, EventArgs e)
		{
			bool success = m_DownloadFileCommand.WasDownloadedSuccessfully;
			
			m_Data = m_DownloadFileCommand.DownloadedBytes;
			
			if(success)
			{
				AssetManager.Instance.CacheManager.SaveFileToCache("CG_UIImages", m_CacheID, m_Data, HandleSavedToCache);
			}else{
				CompleteCommand();
			}
		}

		/// <summary>
		/// Decodes whether or not the save worked, since the downloaded bytes are already held in
		/// m_Data.
		/// </summary>
		private void HandleSavedToCache (bool wasSuccessful, string errorReason)
		{
			ConvertToTexture();
		}

		private void HandleOnLoadedFromCache (bool wasSuccessful, byte[] bytes, string errorReason)
		{
			if(wasSuccessful)
			{
				m_Data = bytes;			
				ConvertToTexture();
			}else{
				CompleteCommand();
			}
		}
		
		private void ConvertToTexture()
		{
			// The 4x4 size is only a starting size, because LoadImage resizes the texture to the
			// decoded image.
			Image = new Texture2D(4, 4);
			Image.LoadImage(m_Data);
			
			CompleteCommand();
		}
	}
}
