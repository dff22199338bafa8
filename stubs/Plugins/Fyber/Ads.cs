// Stand-in for the Fyber SDK's ads, requesters and callbacks: every request is filled (unless LOTTO_AD_NO_FILL=1) and every ad is watched to the end.
using System;
using AdNetworks;
using UnityEngine;

namespace FyberPlugin
{
	public enum AdFormat
	{
		REWARDED_VIDEO,
		INTERSTITIAL,
		OFFER_WALL
	}

	public enum AdStatus
	{
		OK
	}

	/// <summary>
	/// The SDK's static events; requests and ads report through them before the call returns.
	/// </summary>
	public static class FyberCallback
	{
		public static event Action<Ad> AdAvailable;
		public static event Action<AdFormat> AdNotAvailable;
		public static event Action<RequestError> RequestFail;
		public static event Action<Ad> AdStarted;
		public static event Action<AdResult> AdFinished;
		public static event Action<string> NativeError;

		internal static void Request(AdFormat _format)
		{
			Debug.Log("[Fyber] Request " + _format);
			if (!Fyber.IsStarted)
			{
				if (RequestFail != null)
				{
					RequestFail(new RequestError("Fyber has not been started"));
				}
			}
			else if (AdRewardCallback.IsNoFill)
			{
				if (AdNotAvailable != null)
				{
					AdNotAvailable(_format);
				}
			}
			else if (AdAvailable != null)
			{
				AdAvailable(new Ad(_format));
			}
		}

		internal static void Play(Ad _ad, string _closeReason)
		{
			Debug.Log("[Fyber] Ad " + _ad.AdFormat + ": shown and watched to the end");
			if (AdStarted != null)
			{
				AdStarted(_ad);
			}
			if (_ad.AdFormat == AdFormat.REWARDED_VIDEO)
			{
				AdRewardCallback.Send("fyber", Fyber.UserID, "rewarded_video");
			}
			if (AdFinished != null)
			{
				AdFinished(new AdResult(_ad.AdFormat, AdStatus.OK, _closeReason));
			}
		}
	}

	/// <summary>
	/// A filled ad of one format; Start plays it through.
	/// </summary>
	public class Ad
	{
		private readonly AdFormat m_AdFormat;

		internal Ad(AdFormat _adFormat)
		{
			m_AdFormat = _adFormat;
		}

		public AdFormat AdFormat
		{
			get { return m_AdFormat; }
		}

		public void Start()
		{
			// No ad is shown. An interstitial always reports that the user closed it and the other
			// formats report a finished close, whereas the real SDK reports what the user actually
			// did.
			FyberCallback.Play(this, m_AdFormat == AdFormat.INTERSTITIAL ? "ReasonUserClosedAd" : "CLOSE_FINISHED");
		}
	}

	public class AdResult
	{
		internal AdResult(AdFormat _adFormat, AdStatus _status, string _message)
		{
			AdFormat = _adFormat;
			Status = _status;
			Message = _message;
		}

		public AdFormat AdFormat { get; private set; }

		public AdStatus Status { get; private set; }

		public string Message { get; private set; }
	}

	public class RequestError
	{
		internal RequestError(string _description)
		{
			Description = _description;
		}

		public string Description { get; private set; }
	}

	public class RewardedVideoRequester
	{
		public static RewardedVideoRequester Create()
		{
			return new RewardedVideoRequester();
		}

		public void Request()
		{
			FyberCallback.Request(AdFormat.REWARDED_VIDEO);
		}
	}

	public class InterstitialRequester
	{
		public static InterstitialRequester Create()
		{
			return new InterstitialRequester();
		}

		public void Request()
		{
			FyberCallback.Request(AdFormat.INTERSTITIAL);
		}
	}

	public class OfferWallRequester
	{
		public static OfferWallRequester Create()
		{
			return new OfferWallRequester();
		}

		public void Request()
		{
			FyberCallback.Request(AdFormat.OFFER_WALL);
		}
	}
}
