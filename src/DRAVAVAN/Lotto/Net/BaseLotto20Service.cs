/*
 * Base for the newer config-style REST services, whose replies carry a numeric error code instead
 * of a status string. The constructor sets GET, cache busting, a 10-second timeout, a per-class
 * running request id and an optional gmt parameter. DeserializeVO optionally Base64-decodes and
 * decrypts the body, parses it into the value object and sets IsValidResponse from ErrorCode. The
 * failure hook turns 404 and unknown-host errors into fatal error screens and reports other
 * failures to the debug log endpoint.
 */
using UnityEngine;
using Altetia.Net;
using DRAVAVAN.Lotto.Data;
using System;
using System.Text;

namespace DRAVAVAN.Lotto.Net
{
	/// <summary>
	/// Base lottoservice.
	/// </summary>
	public class BaseLotto20Service : RESTService
	{

        /// <summary>
        /// This static counter is separate from the one in BaseLottoService, so both service
        /// families number their requests from zero.
        /// </summary>
        private static long REQUEST_ID = 0;
        private long m_RequestID;
		public bool IsValidResponse;
		protected string m_DecryptedResponse;
		public BaseLotto20Service(string _gmt)
		{
			this.RequestMethod = RESTRequestMethod.GET;
			this.ShouldUseCacheBusting = true;
			this.TimeoutSeconds = 10f;
            // The first instance gets requestId 0, the next 1, and so on, for the life of the
            // process.
            m_RequestID = REQUEST_ID;
            REQUEST_ID++;
            this.AddParam("requestId", m_RequestID);

			if (_gmt == null)
			{
				_gmt = string.Empty;
			}

            // A null gmt is first turned into an empty string, so both null and empty leave the
            // gmt parameter out.
            if (_gmt != string.Empty)
            {
                this.AddParam("gmt", _gmt);
            }
		}

		
		/// <summary>
		/// Deserialize the specified _vo.
		/// </summary>
		/// <param name="_vo">Vo.</param>
		/// <param name="_data">Data.</param>
		protected bool DeserializeVO(BaseServer20DataVO _vo, RESTResponseData _data, bool _forceDecrypt = false, bool _requiresDecrypt = true)
		{

			
			try
			{
				this.m_DecryptedResponse = _data.text;
				if (_requiresDecrypt)
				{
					// Decryption runs when forced or when the loaded launch data asks for
					// encrypted responses. Before launch data exists, only forced decryption
					// applies.
					if (_forceDecrypt || (AppContent.Instance.AppData != null && AppContent.Instance.AppData.Launch != null && AppContent.Instance.AppData.Launch.ResponseEncryption))
					{
						// Base64 input must be a multiple of 4 characters long. For example, a
						// 10-character body gets 2 '=' characters and becomes 12.
						if (m_DecryptedResponse.Length % 4 != 0)
						{
							m_DecryptedResponse = m_DecryptedResponse.PadRight(m_DecryptedResponse.Length + (4 - m_DecryptedResponse.Length % 4),  '=');
						}
						// The decoded bytes are decrypted and then read as UTF-8 to give the JSON
						// text that is parsed below.
						byte[] decodedStringBytes = System.Convert.FromBase64String(m_DecryptedResponse);
						byte[] decryptedByte = ServerConstants.RESPONSE_DECRYPT.Decrypt_ECB(decodedStringBytes);
						string decryptedString = System.Text.Encoding.UTF8.GetString(decryptedByte);
						
						m_DecryptedResponse = decryptedString;
					}
					
				}
				_vo.Serialization.DeserializeFromJSONString (m_DecryptedResponse);
			}
			catch (Exception e)
			{
				// Any decode, decrypt or parse exception is recorded on the value object as
				// ErrorCode -1, so this method returns false instead of throwing.
				PopulateJSONError(_vo, e);
			}
			
 	    	// Maintenance mode is read from the shared app data after parsing. It shows a fatal
 	    	// error but does not change the return value.
 	    	if (AppContent.Instance.AppData.IsMaintenanceMode)
			{
				
				string maintHeader = AppContent.Instance.LocaleManager.GetCopy("CP_ErrorServerMaintenanceHeader", null);
				string maintBody = AppContent.Instance.LocaleManager.GetCopy("CP_ErrorServerMaintenanceBody", null);
				AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddMessage<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddHeader<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create(), maintHeader, false), maintBody, false), this.DebugLog, this.CalledURL, "MaintenanceMode", true, false);
			}


			// Only ErrorCode 0 counts as success; a parse failure gives -1 and any code sent by
			// the server other than 0 gives false.
			if (_vo.ErrorCode == 0)
			{
				IsValidResponse = true;
				return true;
			}

			IsValidResponse = false;

			return false;
			
        }

		/// <summary>
        /// Pres the dispatch failure hook.
        /// </summary>
        /// <param name="_data">Data.</param>
        protected override void PreDispatchFailureHook(RESTResponseData _data)
        {
			// A 404 shows the localized error screen and then still goes on to report the failure
			// to the debug log endpoint.
			if (this.StatusCode == 404)
			{
	        	string error404Head = AppContent.Instance.LocaleManager.GetCopy ("CP_404ErrorHeader", null);
	        	string error404Body = AppContent.Instance.LocaleManager.GetCopy ("CP_404ErrorBody", null);
        		AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddMessage<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddHeader<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create(), error404Head, false), error404Body, false), this.DebugLog, this.CalledURL, "404 Error", true, false);
			}
			else if (!string.IsNullOrEmpty(_data.error) && _data.error.IndexOf ("java.net.UnknownHostException") != -1)
			{
        		// A missing host on the device shows a connection error and returns early, so no
        		// debug log request is tried without a network.
        		AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddMessage<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddHeader<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create(), "ERROR", false), "Unable to establish connection. Please check your internet settings and try again.", false), this.DebugLog, this.CalledURL, "System Level No Connection", true, false);
				return;
			}
			// Sent with no handlers, so the result of the log request is ignored.
			DRAVAVAN.Lotto.Net.DebugLogErrorService deService = new DRAVAVAN.Lotto.Net.DebugLogErrorService(this.CalledURL);
			deService.Call(null, null, null, true);

        }
		
		/// <summary>
		/// Populates the JSO n_ error.
		/// </summary>
		/// <param name="_vo">Vo.</param>
		/// <param name="_e">E.</param>
		protected void PopulateJSONError(BaseServer20DataVO _vo, Exception _e)
		{
			
			// Logs the full exception and marks the object as failed with ErrorCode -1 and the
			// exception text as its description.
			Debug.LogError ("JSON PARSE ERROR. Exception is: " + _e.ToString ());
			_vo.ErrorCode = -1;
			_vo.ErrorDescription = _e.ToString();
		}
	}
}
