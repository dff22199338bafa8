/*
 * Sends a GET request with cache busting turned off and keeps the raw response bytes once
 * validation accepts them. It exposes those bytes through DownloadedBytes and releases them on
 * dispose.
 */
namespace Altetia.AssetManagement {
	using UnityEngine;
	using Altetia.Net;

	public class DownloadFileRESTService : RESTService {
		private  byte[] m_DownloadedBytes;

		public DownloadFileRESTService(string _url) {
			URL = _url;
			RequestMethod = RESTRequestMethod.GET;
			ShouldUseCacheBusting = false;
		}
		
		public byte[] DownloadedBytes { get { return m_DownloadedBytes; } }

		protected override void DisposeSelf() {
			m_DownloadedBytes = null;
			
			base.DisposeSelf();
		}

		protected override bool ValidateResponseData(RESTResponseData _data) {
			// A response without bytes fails validation and leaves DownloadedBytes null.
			if (_data.bytes == null) {
				return false;
			}
			
			// Store the bytes since we'll need them for Asset Bundle Requests
			m_DownloadedBytes = _data.bytes;
			
			return true;
		}
	}
}
