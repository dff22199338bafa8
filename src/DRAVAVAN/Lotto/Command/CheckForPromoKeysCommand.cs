/*
 * Collects promo keys from the AppsFlyer manager and from every queued "promo" push notification,
 * registers each one with PromoUtil, and then completes the command. While there is no connection,
 * it re-runs itself every 5 seconds through the connection manager's update handle instead of
 * completing. Each push key is also parsed for a GMT value and an email, which are handed to
 * AppContent with the "push_notification" source.
 */
using Altetia.AssetManagement;
using Altetia.Util;
using DRAVAVAN.Common;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Lotto.Data;
using System.Collections.Generic;
using UnityEngine;
using Altetia.Command;
using DRAVAVAN.Lotto.Net;

namespace DRAVAVAN.Lotto.Command
{
    public class CheckForPromoKeysCommand : AbstractCommand
    {
        public CheckForPromoKeysCommand()
            : base()
        {

        }

        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }

        protected override void ExecuteActual()
        {
            // While offline, ExecuteActual is scheduled again in 5 seconds and nothing else runs,
            // so the command stays incomplete until a connected pass gets through.
            if (!InternetConnectionManager.Instance.IsConnectedToInternet)
            {
                InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5f, ExecuteActual);
                return;
            }

            string promoKey = string.Empty;

            string promoGmt = string.Empty;
            string promoEmail = string.Empty;           

            if (!string.IsNullOrEmpty(AppContent.Instance.AppsFlyerManager.PromoKey))
                PromoUtil.AddPotentialPromoKey(AppContent.Instance.AppsFlyerManager.PromoKey);
            // Each RemoveNotification call takes one entry off the "promo" queue, so the loop ends
            // once the queue is drained.
            while (AppContent.Instance.PushNotificationManager.HasNext("promo"))
            {                
                promoKey = AppContent.Instance.PushNotificationManager.RemoveNotification("promo");

                // Only non-empty keys raise the Push_Notification tracking event, but the steps
                // after this block run for empty keys as well.
                if (!string.IsNullOrEmpty(promoKey))
                {
                    Dictionary<string, object> properties = new Dictionary<string, object>();
                    properties.Add("promo-key", promoKey);
                    AppContent.Instance.TrackingManager.TrackEvent("Push_Notification", properties, TrackingConstants.SDK_LOTTO_AF_SET);
                }

                // promoGmt and promoEmail are overwritten on every pass, so each key's values go
                // to HandleGMTEmail on their own.
                PromoUtil.GetGMTandEmailFromPayload(promoKey, out promoGmt, out promoEmail);

                PromoUtil.AddPotentialPromoKey(promoKey);
                AppContent.Instance.HandleGMTEmail(promoGmt, promoEmail, "push_notification");
            }

            CompleteCommand();
        }
    }
}
