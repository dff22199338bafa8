/*
 * Shared setup for promo REST calls: each instance is a GET request with cache busting, a
 * 10-second timeout and a requestId from a static counter. A gmt parameter is added only when one
 * is given. DeserializeVO parses the reply JSON into a server VO and sets IsValidResponse.
 */
using System;
using UnityEngine;
using Altetia.Net;
using Altetia.Data;
using Altetia.DeepLink;

namespace DRAVAVAN.Common.Promo
{
	public class BasePromoService : RESTService 
	{
		private static long REQUEST_ID = 0;
		
		private long m_RequestID;
		public bool IsValidResponse;

		public BasePromoService (string _gmt) : base()
		{
			this.RequestMethod = RESTRequestMethod.GET;	
			this.ShouldUseCacheBusting = true;
			this.TimeoutSeconds = 10;
			
			// Post-increment, so the first service gets id 0 and the next gets 1; the counter is
			// shared by every instance of every subclass.
			m_RequestID = REQUEST_ID++;
			
			this.AddParam("requestId", m_RequestID);
			
			// Null and empty gmt both mean no gmt parameter is sent.
			if (_gmt == null)
			{
				_gmt = string.Empty;
			}
			
			if (_gmt != string.Empty)
			{
				this.AddParam("gmt", _gmt);
			}
		}
		
		/// <summary>
		/// Returns true only when parsing succeeds and ErrorCode is 0; a reply with ErrorCode 206,
		/// for example, parses but returns false and leaves IsValidResponse false.
		/// </summary>
		protected bool DeserializeVO(BasePromoServerDataVO _vo, RESTResponseData _data)
		{
			try
			{
				// A parse exception is logged and the response is treated as invalid.
				_vo.Serialization.DeserializeFromJSONString(_data.text);
			}
			catch (Exception e)
			{
				this.PopulateJSONError(_vo, e);
				IsValidResponse = false;
				return false;
			}
			
			if (_vo.ErrorCode == 0)
			{
				IsValidResponse = true;
				return true;
			}
			else
			{
				IsValidResponse = false;
			}
			
			return false;
		}
		 
		protected override void PreDispatchFailureHook(RESTResponseData _data)
		{
			if (this.StatusCode == 404)
			{
			}
			else if (_data.error != null && _data.error.IndexOf("java.net.UnknownHostException") != -1)
			{
				return;
			}
		}
		
		protected void PopulateJSONError(BasePromoServerDataVO _vo, Exception _e)
		{
			Debug.LogError("JSON PARSE ERROR. Exception is: " + _e.ToString());
		}
	}
	
}
