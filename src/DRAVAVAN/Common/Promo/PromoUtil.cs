/*
 * Keeps process-wide static promo state: a FIFO queue of keys waiting to be checked, and lists of
 * handled keys, gmt values and emails. It also keeps keys that failed because the user must
 * upgrade. ProcessPendingPromo checks the head of the queue with a CheckPromoService. Each result
 * handler marks that key handled and calls ProcessPendingPromo again with the saved arguments, so
 * keys are checked one at a time. When the queue is empty, the success callback receives the
 * collected valid responses and the upgrade flag, and the collection is cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Altetia.Net;
using Altetia.Util;
using UnityEngine;

namespace DRAVAVAN.Common.Promo
{
	public static class PromoUtil
	{
		private static Action<IEnumerator<PromoResponseVO>, bool> sz_CheckPromoCallbackSuccess;
		private static Action sz_CheckPromoCallbackFailure;
		
		/// <summary>
		/// AddPotentialPromoKey rejects keys found here; MarkPromoForRetry removes upgrade-errored
		/// keys so they can be queued again.
		/// </summary>
		private static List<string> sz_HandledPromos = new List<string>();
		private static List<string> sz_HandledGMTs = new List<string>();
		private static List<string> sz_HandledEmails = new List<string>();
		private static Queue<string> sz_PendingPromo = new Queue<string>();
		private static List<string> sz_ErroredPromos = new List<string>();
		
		private static List<PromoResponseVO> sz_promoResponses = new List<PromoResponseVO>();

		/// <summary>
		/// Checks a potential promo key.
		/// </summary>
		/// <returns>true if the url had a promo key in it that is new and was added to the pending check queue, false otherwise.</returns>
		/// <param name="_url">the potential gmt url with a promo key in it</param>
		public static bool AddPotentialPromoKeyViaURL(string _url)
		{
			if(string.IsNullOrEmpty(_url))
			{
				return false;
			}
			
			// Only the promo-key query parameter is used; a URL without it returns false.
			Dictionary<string, string> parameters = URLUtil.GetQueryParamsFromURL(_url);
			
			bool addedPromo = false;

			if (parameters.ContainsKey("promo-key"))
			{
				addedPromo = AddPotentialPromoKey(parameters["promo-key"]);
			}
			
			return addedPromo;
		}
		
		/// <summary>
		/// Checks a potential promo key.
		/// </summary>
		/// <returns>true if the promo key is new and was added to the pending check queue, false otherwise.</returns>
		/// <param name="_promoKey">the potential promo key</param>
		public static bool AddPotentialPromoKey(string _promoKey)
		{
			if(string.IsNullOrEmpty(_promoKey))
			{
				return false;
			}

			while (_promoKey.EndsWith(Environment.NewLine))
			{
				_promoKey = _promoKey.TrimEnd(Environment.NewLine.ToCharArray()); // For iOS Devices
			}

			// A key is accepted only if it is neither handled nor already queued; duplicates
			// return false.
			if (sz_HandledPromos.Contains(_promoKey) || sz_PendingPromo.Contains(_promoKey))
			{
				return false;
			}
			
			sz_PendingPromo.Enqueue(_promoKey);
			
			return true;
		}
		
		public static bool IsPromoKeyPending()
		{
			return sz_PendingPromo.Count > 0;
		}
		
		public static void GetGMTandEmailFromPayload(string payload, out string gmt, out string email)
		{
			Dictionary<string, string> payloadParams = URLUtil.GetQueryParamsFromURL(payload);
			GetGMTandEmailFromPayload(payloadParams, out gmt, out email);
		}
		
		/// <summary>
		/// gmt comes from the gmt parameter, else from e; email comes from email, else from em. A
		/// value already marked by MarkGMTandEmailAsHandled comes back as null, so a null result
		/// means either missing or already handled.
		/// </summary>
		public static void GetGMTandEmailFromPayload(Dictionary<string, string> payloadParams, out string gmt, out string email)
		{
			gmt = null;
			email = null;
			
			if (payloadParams.ContainsKey("gmt"))
			{
				gmt = payloadParams["gmt"];
			}
			else if (payloadParams.ContainsKey("e"))
			{
				gmt = payloadParams["e"];
			}
			
			if (payloadParams.ContainsKey("email"))
			{
				email = payloadParams["email"];
			}
			else if (payloadParams.ContainsKey("em"))
			{
			    email = payloadParams["em"];
			}
			
			if (!string.IsNullOrEmpty(gmt) && sz_HandledGMTs.Contains(gmt))
			{
				gmt = null;
			}
			
			if (!string.IsNullOrEmpty(email) && sz_HandledEmails.Contains(email))
			{
				email = null;
			}
		}
		
		public static void MarkGMTandEmailAsHandled(string gmt, string email)
		{
			if (!string.IsNullOrEmpty(gmt) && !sz_HandledGMTs.Contains(gmt))
			{
				sz_HandledGMTs.Add(gmt);
			}
			
			if (!string.IsNullOrEmpty(email) && !sz_HandledEmails.Contains(email))
			{
				sz_HandledEmails.Add(email);
			}
		}

		/// <summary>
		/// Set by HandleUpgradeUser and passed to the success callback; cleared by
		/// ClearErrorPromos, or by MarkPromoForRetry when there were errored keys.
		/// </summary>
		private static bool m_userNeedsUpgrade;
		private static string m_gmt;
		private static int m_businessUnitId;
		private static string m_deeplink;
		
		public static void ProcessPendingPromo(string _gmt, int _businessUnitId, string _deeplink, Action<IEnumerator<PromoResponseVO>, bool> _onCompleteSuccess)
		{
			// save off off initial values to access later
			m_gmt = _gmt;
			m_businessUnitId = _businessUnitId;
			m_deeplink = _deeplink;
			
			sz_CheckPromoCallbackSuccess = _onCompleteSuccess;

			// The head is only peeked here and is dequeued in the handlers, so it stays queued
			// during the call and AddPotentialPromoKey will not enqueue it twice.
			if (IsPromoKeyPending()) 
			{
				CheckPromoService check = new CheckPromoService(sz_PendingPromo.Peek(), _businessUnitId, _gmt, _deeplink);
				check.OnSuccess += HandleCheckPromoServiceSuccess;
				check.OnFailure += HandleCheckPromoServiceFailure;
				check.Call(null, null, null, true);
			}		
			else if (sz_CheckPromoCallbackSuccess != null)
			{
				sz_CheckPromoCallbackSuccess(sz_promoResponses.GetEnumerator(), m_userNeedsUpgrade);
				sz_promoResponses.Clear();
			}
		}
		
		private static void HandleCheckPromoServiceSuccess(object sender, RESTServiceEventArgs e)
		{
			// Dequeue removes the key peeked in ProcessPendingPromo, since keys are checked one at
			// a time.
			sz_HandledPromos.Add(sz_PendingPromo.Dequeue());
			CheckPromoService check = e.CastService<CheckPromoService>();
			check.OnSuccess -= HandleCheckPromoServiceSuccess;
			check.OnFailure -= HandleCheckPromoServiceFailure;
			HandleUpgradeUser(check.PromoResponse.ErrorCode, check.PromoResponse.PromoKey);
			
			// Only parseable replies with ErrorCode 0 are collected; a 201 or 202 reply is not
			// added.
			if (check.IsValidResponse)
			{
				sz_promoResponses.Add(check.PromoResponse);
			}
			
			check.Dispose();
			
			ProcessPendingPromo(m_gmt, m_businessUnitId, m_deeplink, sz_CheckPromoCallbackSuccess);
		}
		
		private static void HandleCheckPromoServiceFailure(object sender, RESTServiceEventArgs e)
		{
			// A failed key is still marked handled and is not queued again unless
			// MarkPromoForRetry releases it.
			sz_HandledPromos.Add(sz_PendingPromo.Dequeue());
			CheckPromoService check = e.CastService<CheckPromoService>();
			check.OnSuccess -= HandleCheckPromoServiceSuccess;
			check.OnFailure -= HandleCheckPromoServiceFailure;
			HandleUpgradeUser(check.PromoResponse.ErrorCode, check.PromoResponse.PromoKey);
			check.Dispose();
			ProcessPendingPromo(m_gmt, m_businessUnitId, m_deeplink, sz_CheckPromoCallbackSuccess);
		}
		
		/// <summary>
		/// Codes 206 and 207 record the key and set the upgrade flag; other codes, including 0,
		/// change nothing.
		/// </summary>
		private static void HandleUpgradeUser(int errorCode, string promoKey)
		{
			// if error occured, we need to upgrade the user 
			// and retry the promo key after the upgrade
			if (errorCode == CheckPromoService.USER_GUEST_ERROR || 
				errorCode == CheckPromoService.USER_MINIREG_ERROR )
			{
				sz_ErroredPromos.Add(promoKey);
				
				m_userNeedsUpgrade = true;
			}				
		}
		
		// Marks all promos that errored out for retry	
		public static void MarkPromoForRetry()
		{
			// Each key is removed from the handled list first, because AddPotentialPromoKey
			// rejects handled keys.
			for (int i = 0; i < sz_ErroredPromos.Count; i++) 
			{
				sz_HandledPromos.Remove(sz_ErroredPromos[i]);
				AddPotentialPromoKey(sz_ErroredPromos[i]);
			}
			
			if (sz_ErroredPromos.Count > 0)
			{
				m_userNeedsUpgrade = false;
			}
			
			sz_ErroredPromos.Clear();
		
		}	
			
		/// <summary>
		/// Drops errored keys without retrying them; they stay in the handled list.
		/// </summary>
		public static void ClearErrorPromos()
		{
			m_userNeedsUpgrade = false;
			sz_ErroredPromos.Clear();
		}
	}
}
