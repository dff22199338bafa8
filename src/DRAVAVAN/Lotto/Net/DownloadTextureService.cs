/*
 * Fetches an image from a caller-given URL and exposes the resulting Texture2D; the base is given
 * null for both identity arguments.
 */
using UnityEngine;
using Altetia.Core;
using Altetia.Net;
using DRAVAVAN.Lotto;

namespace DRAVAVAN.Lotto.Net
{
	public class DownloadTextureService : BaseLottoService
	{
		private Texture2D m_Texture;
		
		public DownloadTextureService(string _imgUrl) : base(null, null)
		{
			URL = _imgUrl;
		}
		
		public Texture2D Texture
		{
			get{ return m_Texture; }
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			// Success depends only on the response carrying a texture.
			if( _data.texture != null )
			{
				m_Texture = _data.texture;
				return true;
			}
			
			return false;
		}
		
		protected override void DisposeSelf()
		{
			m_Texture = null;
			
			base.DisposeSelf();
		}
	}
}
