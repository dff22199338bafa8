/*
 * A free-chips cell offering a rewarded video: SetData shows the configured video reward, and
 * pressing Go tracks the press, then builds one fallback ad-network entry per child incentive pack
 * and hands the list to the ad manager with the app's global failure handler.
 */
using System;
using System.Collections.Generic;
using Altetia.Core;
using Altetia.TK2D.Interaction;
using Altetia.Util;
using DRAVAVAN.Common.AdNetworks;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class GroupStoreIncentivizedCell : IncentivizedCell
	{
		public override void Awake()
		{
			base.Awake();
		}

		public override void SetData(IncentivePackVO _incentivePack)
		{
			base.SetData(_incentivePack);

			ChipIcon.SetActive(true);
			TokenIcon.SetActive(false);

			TitleLbl.text = "Watch a Video!";
			DescriptionLbl.text = "Watch a short video to earn:";
			TypeIcon.SetSprite("video");
			AmountLbl.text = AppContent.Instance.AppData.Config.TapjoyDirectVideoReward.ToString("N0");
		}

		protected override void HandleGoBtnPressed(object sender, InteractionEventArgs e)
		{
			base.HandleGoBtnPressed(sender, e);

			AppContent.Instance.TrackingManager.TrackEvent("FreeChips_WatchVideo", null,
														   TrackingConstants.SDK_LOTTO_SET);

			// With no children, no ad is requested and watch_video_pressed is not issued; only the
			// tracking event fires.
			if (m_IncentivePackVO.Children != null)
			{
				foreach (IncentivePackVO p in m_IncentivePackVO.Children)
				{
					Debug.LogWarning("p: " + p.Name + " type: " + p.Type);
				}

				List<AdNetworkVO> adNetworks = new List<AdNetworkVO>();

				// The list keeps the order of Children, and every entry carries the same referer
				// string.
				for (int i = 0; i < m_IncentivePackVO.Children.Count; i++)
				{
					IncentivePackVO child = m_IncentivePackVO.Children[i];
					AdNetworkVO AdNetworkVO = AdNetworkConstants.CreateFallback(child.Type, "referer_free_chips");
					adNetworks.Add(AdNetworkVO);
				}

				AppContent.Instance.AdNetworkManager.ShowAd(adNetworks, null, AppContent.Instance.HandleAdNetworkGlobalFailure);
				Subscriber.Instance.Issue("watch_video_pressed");
			}
		}
	}
}
