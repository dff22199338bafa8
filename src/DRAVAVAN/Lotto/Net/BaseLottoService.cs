/*
 * Base for the user-scoped REST services. The constructor sets GET, cache busting, a 10-second
 * timeout, a server version header, a running request id, the stored load-balancer cookie and,
 * when there is a user id, the uuid, email and an optional MD5 verifier. DeserializeVO optionally
 * decrypts and parses the reply, treats status "ok" as success, and otherwise stores each server
 * error by name for HasInvalidMessageKey and GetInvalidMessage. The success hook captures the
 * cookie that later requests send back. The failure hook shows fatal errors for 404 and unknown
 * host, and otherwise reports to the debug log endpoint.
 */
using UnityEngine;
using Altetia.Net;
using DRAVAVAN.Lotto.Data;
using System;
using System.Collections.Generic;
using System.Text;

namespace DRAVAVAN.Lotto.Net
{
	/// <summary>
	/// Base lottoservice.
	/// </summary>
	public class BaseLottoService : RESTService
	{

        /// <summary>
        /// Numbers every request made through this base class, starting at 0; the number is also
        /// part of the verifier hash.
        /// </summary>
        private static long REQUEST_ID = 0;
        private long m_RequestID;
		public bool IsValidResponse;
		/// <summary>
		/// Null until a reply that is not "ok" arrives, so HasInvalidMessageKey returns false
		/// before then.
		/// </summary>
		private Dictionary<string, string> m_InvalidMessageKeys;
		protected string m_DecryptedResponse;
		public BaseLottoService(string _uuid, string _email)
		{
			this.RequestMethod = RESTRequestMethod.GET;
			this.ShouldUseCacheBusting = true;
			this.TimeoutSeconds = 10f;
            this.AddRequestHeader("serverVersion", "1.5");
            m_RequestID = REQUEST_ID;
            REQUEST_ID++;
            this.AddParam("requestId", m_RequestID);
			//Wonderful Hanndling for Cookees in req response cycle
			if (AppContent.Instance.SetCookieResponseHeader != null)
			{
				// Sends back the cookie that PreDispatchSuccessHook stored from an earlier
				// response, so each request after the first reply carries it.
				this.AddRequestHeader("COOKIE",AppContent.Instance.SetCookieResponseHeader);
			}
			
			if (_uuid == null)
			{
				_uuid = string.Empty;
			}

			if (_email == null)
			{
				_email = string.Empty;
			}

            // uuid and email are sent only when a uuid is present. The email may then be sent as
            // an empty string.
            if (_uuid != string.Empty)
            {
                this.AddParam("uuid", _uuid);
                this.AddParam("email", _email);
            }

            // The verifier is added only when the launch data requires request encryption, and it
            // can then be sent without a uuid.
            if (AppContent.Instance.AppData != null && AppContent.Instance.AppData.Launch != null && AppContent.Instance.AppData.Launch.RequestEncryption)
            {
                // The hash input joins email, uuid, request id and a fixed suffix with colons.
                // Because the request id is included, every request gets a different verifier.
                string verifier = CalculateMD5Hash(_email + ":" + _uuid + ":" + m_RequestID + ":VERIFIER_SALT_PLACEHOLDER");
                this.AddParam("verifier", verifier);
            }
            
		}

		/// <summary>
		/// Determines whether this instance has invalid message key the specified _key.
		/// </summary>
		/// <returns><c>true</c> if this instance has invalid message key the specified _key; otherwise, <c>false</c>.</returns>
		/// <param name="_key">Key.</param>
		public bool HasInvalidMessageKey(string _key)
		{
			// Error names come straight from the server, so the key must match exactly, case
			// included.
			if (this.m_InvalidMessageKeys != null && this.m_InvalidMessageKeys.ContainsKey(_key))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The server's message for an invalid message key, or null when the reply has no such key.
		/// </summary>
		public string GetInvalidMessage(string _key)
		{
			return HasInvalidMessageKey(_key) ? this.m_InvalidMessageKeys[_key] : null;
		}
		/// <summary>
		/// Gives the MD5 digest of the ASCII bytes of the input as 32 uppercase hex characters, two
		/// for each of the 16 bytes. Non-ASCII characters in the email are encoded as '?' before
		/// hashing.
		/// </summary>
		private string CalculateMD5Hash(string _input)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(_input);
            byte[] hash = md5.ComputeHash(inputBytes);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
		/// <summary>
		/// Deserialize the specified _vo.
		/// </summary>
		/// <param name="_vo">Vo.</param>
		/// <param name="_data">Data.</param>
		protected bool DeserializeVO(BaseServerDataVO _vo, RESTResponseData _data, bool _forceDecrypt = false, bool _requiresDecrypt = true)
		{
			bool isParsed = true;
			try
			{
				this.m_DecryptedResponse = _data.text;
				if (_requiresDecrypt)
				{
					if (_forceDecrypt || (AppContent.Instance.AppData != null && AppContent.Instance.AppData.Launch != null && AppContent.Instance.AppData.Launch.ResponseEncryption))
					{
						// Unlike BaseLotto20Service, the raw response text goes straight to the
						// string overload of the decryptor, with no Base64 padding step here.
						this.m_DecryptedResponse = ServerConstants.RESPONSE_DECRYPT.Decrypt_ECB(_data.text);
					}
				}
				_vo.Serialization.DeserializeFromJSONString (m_DecryptedResponse);
			}
			catch (Exception e)
			{
				PopulateJSONError(_vo, e);
				isParsed = false;
			}
			
            // An "ok" reply returns before the error keys are rebuilt, so keys from an earlier
            // reply on the same instance remain readable.
            if (_vo.Status == "ok")
            {
                IsValidResponse = true; 
                return true;
            }

			// Replaced on every reply that is not "ok", so only the latest reply's errors can be
			// looked up.
			this.m_InvalidMessageKeys = new System.Collections.Generic.Dictionary<string, string>();

			if (_vo.Errors != null)
			{
				for (int i = 0; i < _vo.Errors.Count; i++)
				{
					DRAVAVAN.Lotto.Data.ServerErrorVO err = _vo.Errors[i];
					// When two errors share a name, the later message replaces the earlier one.
					this.m_InvalidMessageKeys[err.Name] = err.Message;
					IsValidResponse = false;
				}
				this.DumpErrors(_vo.Errors);
				// A reply that lists the server's errors returns true with IsValidResponse false, so
				// callers read the errors with HasInvalidMessageKey; one that did not parse fails.
				return isParsed && _vo.Errors.Count > 0;
			}


			return false;
			
        }

		/// <summary>
		/// Pres the dispatch success hook to set cookies for AWS
		/// </summary>
		/// <param name="_data">Data.</param>
		protected override void PreDispatchSuccessHook (RESTResponseData _data)
		{
			//Wonderful Set Cookie Handling for cookies in response  Response View for Netowrk
			foreach (System.Collections.Generic.KeyValuePair<string, string> value in _data.responseHeaders) 
			{
				// The header name is compared without regard to case. Only a cookie whose value
				// contains this marker is stored, and it is shared by every later service through
				// AppContent.
				if (value.Key.ToLower() == "set-cookie" && value.Value.Contains("AWSELB")){
					AppContent.Instance.SetCookieResponseHeader = value.Value;
				}
			}
		}

        /// <summary>
        /// Pres the dispatch failure hook.
        /// </summary>
        /// <param name="_data">Data.</param>
        protected override void PreDispatchFailureHook(RESTResponseData _data)
        {
			// A 404 shows the localized error and still goes on to report the failure to the debug
			// log endpoint.
			if (this.StatusCode == 404)
			{
	        	string error404Head = AppContent.Instance.LocaleManager.GetCopy ("CP_404ErrorHeader", null);
	        	string error404Body = AppContent.Instance.LocaleManager.GetCopy ("CP_404ErrorBody", null);
        		AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddMessage<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddHeader<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create(), error404Head, false), error404Body, false), this.DebugLog, this.CalledURL, "404 Error", true, false);
			}
			else if (!string.IsNullOrEmpty(_data.error) && _data.error.IndexOf ("java.net.UnknownHostException") != -1)
			{
        		AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddMessage<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddHeader<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create(), "ERROR", false), "Unable to establish connection. Please check your internet settings and try again.", false), this.DebugLog, this.CalledURL, "System Level No Connection", true, false);
				return;
			}
			// Fire-and-forget: the log request is given no handlers.
			DRAVAVAN.Lotto.Net.DebugLogErrorService deService = new DRAVAVAN.Lotto.Net.DebugLogErrorService(this.CalledURL);
			deService.Call(null, null, null, true);

        }

		/// <summary>
		/// Dumps the errors.
		/// </summary>
		/// <param name="_errors">Errors.</param>
		protected void DumpErrors(System.Collections.Generic.List<ServerErrorVO> _errors)
		{
			// Only an error named "serverOnlineStatus" leads to the maintenance screen; other
			// errors are only built into the text below.
			bool isMaintenanceMode = false;
			string eString = "\nERRORS:\n";
			if (_errors != null)
			{
				for (int i = 0, l = _errors.Count; i < l; i++)
				{
					eString += Convert.ToString(i) + ":\nName: " + _errors[i].Name + "\nMessage: " + _errors[i].Message + "\n" ;
					if (_errors[i].Name == "serverOnlineStatus")
					{
						isMaintenanceMode = true;
					}
				}
			}
			
			string fullString = this.DebugLog;
			fullString += eString;

			// The fatal error gets the service's debug log with every listed error appended, so
			// the report shows all errors, not only the maintenance one.
			if (isMaintenanceMode)
			{
				string maintHeader = AppContent.Instance.LocaleManager.GetCopy ("CP_ErrorServerMaintenanceHeader", null);
				string maintBody = AppContent.Instance.LocaleManager.GetCopy ("CP_ErrorServerMaintenanceBody", null);
				AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddMessage<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddHeader<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create(), maintHeader, false), maintBody, false), fullString, this.CalledURL, "Server Errors", true, false);
			}
		}
		/// <summary>
		/// Populates the JSO n_ error.
		/// </summary>
		/// <param name="_vo">Vo.</param>
		/// <param name="_e">E.</param>
		protected void PopulateJSONError(BaseServerDataVO _vo, Exception _e)
		{
			
			Debug.LogError ("JSON PARSE ERROR. Exception is: " + _e.ToString ());
			// A single synthetic error replaces any errors that were parsed before the exception,
			// so DeserializeVO stores exactly one key, "JSON Parse Error".
			_vo.Status = "bad";
			_vo.Errors = new System.Collections.Generic.List<ServerErrorVO> ();
			DRAVAVAN.Lotto.Data.ServerErrorVO err = new DRAVAVAN.Lotto.Data.ServerErrorVO ();
			err.Name = "JSON Parse Error";
			err.Message = "JSON threw an error while parsing.\nException: " + _e.ToString ();
			_vo.Errors.Add (err);
		}
	}
}
