/*
 * Checks one promo key against the promo server, sending the key, business unit id and deeplink
 * along with the base parameters. The reply is parsed into a PromoResponseVO created up front with
 * that key. A reply that is not a clean success sends a PROMO_FAIL tracking event, and codes 201
 * and 202 are still accepted.
 */
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto;
using UnityEngine;
using Altetia.Net;
using Altetia.Data;
using Altetia.DeepLink;

namespace DRAVAVAN.Common.Promo
{
	public class CheckPromoService : BasePromoService 
	{
		/// <summary>
		/// PromoUtil treats these codes as needing a user upgrade before the key is retried.
		/// </summary>
		public static readonly int USER_GUEST_ERROR = 206;
		public static readonly int USER_MINIREG_ERROR = 207;

		private readonly PromoResponseVO m_promoResponse;
		
		public PromoResponseVO PromoResponse
		{
			get { return m_promoResponse; }
		}
		
		public CheckPromoService(string _promoKey, int _businessUnitId, string _gmt, string _deeplink) : base(_gmt)
		{
			this.URL = "https://promo-service.example/api/1.0/app/check-promo";
			
			this.AddParam("promo-key", _promoKey);
			this.AddParam("businessUnitId", _businessUnitId);
			this.AddParam("deeplink", _deeplink);
			
			m_promoResponse = new PromoResponseVO(_promoKey);
		}
		
		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
		
		protected override bool ValidateResponseData(RESTResponseData _data)
		{
			if (DeserializeVO(m_promoResponse, _data))
			{
				return true;
			}
			
			// tracking
			var trackingParams = new Dictionary<string, object>();
			string url = LaunchURLUtil.GetLaunchURL();

			// Without a launch URL, the promo key itself is reported as the Url.
			if (string.IsNullOrEmpty(url))
			{
				url = m_promoResponse.PromoKey;
			}

			trackingParams.Add("Url", url);
			trackingParams.Add("promo-key", m_promoResponse.PromoKey);
			trackingParams.Add("errorCode", m_promoResponse.ErrorCode);
			trackingParams.Add("errorDescription", m_promoResponse.ErrorDescription);
			trackingParams.Add("UserState", AppContent.Instance.UserData.UserType == LottoUserType.UnrecognizedPlayer ? "Unrecognized" : "Recognized");

			AppContent.Instance.TrackingManager.TrackEvent("PROMO_FAIL", trackingParams, TrackingConstants.SDK_LOTTO_SET);
			
			// Returning true here still leaves IsValidResponse false, so PromoUtil does not
			// collect this response.
			if (m_promoResponse.ErrorCode == 202 || m_promoResponse.ErrorCode == 201)
			{
				return true;
			}
			
			return false;
		}
		
	}
	
}
