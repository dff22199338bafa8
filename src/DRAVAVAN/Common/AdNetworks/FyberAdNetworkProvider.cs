/*
 * Drives the Fyber SDK as an ad provider for rewarded video, interstitial and offer wall ads.
 * Initialization subscribes to Fyber's static callbacks and starts the SDK. It keeps the provider
 * disabled until a 10-second timer fires, then requests a first fill of each format. Availability
 * callbacks cache one Ad per format; IsAdAvailable reports on that cache and requests a new fill
 * when it is empty, and ShowAd starts the cached ad. OnAdStarted and OnAdFinished turn the SDK's
 * lifecycle into the base class's exit, resume, success and failure events, which the manager
 * listens to.
 */
using FyberPlugin;
using System;
using Altetia.DelayedExecution;
using UnityEngine;
using Altetia.Core;

namespace DRAVAVAN.Common.AdNetworks
{
    public class FyberAdNetworkProvider : BaseAdNetworkProvider
    {
        /////////////////////////////////////////////////////////
        // Constants
        /////////////////////////////////////////////////////////    
        public const string REASON_USER_CLOSED_FINISHED_VIDEO_AD = "CLOSE_FINISHED";
        public const string REASON_USER_CLOSED_ABORTED_VIDEO_AD = "CLOSE_ABORTED";
        public const string REASON_USER_CLOSED_ERROR_VIDEO_AD = "ERROR";
        public const string REASON_USER_CLICKED_INTERSTITIAL_AD = "ReasonUserClickedOnAd";
        public const string REASON_USER_CLOSED_INTERSTITIAL_AD = "ReasonUserClosedAd";
        public const string REASON_UNKNOWN_INTERSTITIAL_AD = "ReasonUnknown";
        public const string REASON_ERROR_INTERSTITIAL_AD = "ReasonError";

        /// <summary>
        /// One cached Ad per format. It is set when Fyber reports a fill and cleared when it
        /// reports none or the ad starts, so a started ad is not reused.
        /// </summary>
        private Ad m_FyberRewardedVideoAd;
        private Ad m_FyberInterstitialAd;
        private Ad m_FyberOfferWallAd;
        private Settings m_FyberSettings;
        private FyberAdNetworkProviderVO m_DataVO;
        /// <summary>
        /// Holds the delayed initialization call; it is disposed when that call fires, or here in
        /// DisposeSelf if the provider is disposed first.
        /// </summary>
        private UpdateHandle m_UpdateHandle;

        public FyberAdNetworkProvider()
	    {
        }

	    protected override void DisposeSelf()
	    {
            Debug.Log("[AD NETWORK PROVIDER - FYBER] - DisposeSelf");

            // FyberCallback events are static, so the handlers must be removed here or they would
            // keep calling into this disposed instance.
            FyberCallback.AdAvailable -= OnAdAvailable;
            FyberCallback.AdNotAvailable -= OnAdNotAvailable;
            FyberCallback.RequestFail -= OnRequestFail;
            FyberCallback.AdStarted -= OnAdStarted;
            FyberCallback.AdFinished -= OnAdFinished;
            FyberCallback.NativeError -= HandleOnNativeExceptionReceived;

            m_FyberRewardedVideoAd = null;
            m_FyberInterstitialAd = null;
            m_FyberOfferWallAd = null;

            if (m_UpdateHandle != null)
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }	

            m_DataVO = null;

		    base.DisposeSelf ();
	    }

        internal override void InitializeProvider(BaseAdNetworkProviderVO _vo)
	    {
		    base.InitializeProvider(_vo);
            Debug.Log("[AD NETWORK PROVIDER - FYBER] - Initialize");
            // The settings must be a FyberAdNetworkProviderVO; any other type makes this cast
            // throw InvalidCastException.
            m_DataVO = (FyberAdNetworkProviderVO)_vo;

		    // A provider disabled in its settings never subscribes or starts the SDK, so
		    // IsAdAvailable keeps returning false.
		    if (!IsEnabled)
		    {
			    return;
		    }

	        m_FyberRewardedVideoAd = null;
	        m_FyberInterstitialAd = null;
	        m_FyberOfferWallAd = null;

            FyberCallback.AdAvailable += OnAdAvailable;
            FyberCallback.AdNotAvailable += OnAdNotAvailable;
            FyberCallback.RequestFail += OnRequestFail;
            FyberCallback.AdStarted += OnAdStarted;
            FyberCallback.AdFinished += OnAdFinished;
            FyberCallback.NativeError += HandleOnNativeExceptionReceived;

        // set this to false to have the ad provider reinitialize, 
        // if ads are shown before provider is initialized and ready, CRASH
        IsEnabled = false;
        m_FyberSettings = Fyber.With (m_DataVO.AppID)
                .WithUserId (m_DataVO.UserID)
                .WithSecurityToken (m_DataVO.SecurityToken)
                .Start ();

        // After 10 seconds, HandleFyberInitComplete re-enables the provider; until then
        // IsAdAvailable returns false and the manager falls back to other entries.
        m_UpdateHandle = UpdateHandle.Create("Fyber Init");
        m_UpdateHandle.CallLaterSeconds(10f, HandleFyberInitComplete);
    }

    private void HandleFyberInitComplete()
    {
		    Debug.Log("[AD NETWORK PROVIDER - FYBER] - Fyber Init Complete, Requesting Ads");
		    if (m_UpdateHandle != null) 
		    {
			    m_UpdateHandle.Dispose ();
			    m_UpdateHandle = null;
		    }
            
        // Re-enabling lets IsAdAvailable consult the cache; the three requests that follow ask for
        // the first fill of rewarded video, interstitial and offer wall.
        IsEnabled = true;
			
        // Request the first rewarded video fill
		    RewardedVideoRequester.Create ().Request ();

        // Request the first interstitial fill
        InterstitialRequester.Create ().Request ();

        // Request the first offer wall fill
        OfferWallRequester.Create ().Request ();	 
    }

	    private void HandleOnNativeExceptionReceived(String _message)
	    {
		    Debug.Log("[AD NETWORK PROVIDER - FYBER] - Native Exception: " + _message);
		    // A native error is reported as an unknown error, which the manager handles as a
		    // failure and falls back from.
		    DispatchUnknownError();
	    }

	    // This callback function will be called when an ad becomes available.
	    private void OnAdAvailable(Ad ad)
	    {
		    var adTypeString = string.Empty;
		    // Only the three known formats are cached; any other format is only logged.
		    switch (ad.AdFormat)
		    {
		    case AdFormat.REWARDED_VIDEO:
			    m_FyberRewardedVideoAd = ad;
			    adTypeString = "REWARDED_VIDEO";
			    break;
		    case AdFormat.INTERSTITIAL:
			    m_FyberInterstitialAd = ad;
			    adTypeString = "INTERSTITIAL";
			    break;
		    case AdFormat.OFFER_WALL:
			    m_FyberOfferWallAd = ad;
			    adTypeString = "OFFER_WALL";
			    break;
		    default:
			    break;
		    }

		    Debug.Log("[AD NETWORK PROVIDER - FYBER] - OnAdAvailable adType: " + adTypeString);
	    }

	    // This callback function will be called when the plugin is unable to find available ads
	    private void OnAdNotAvailable(AdFormat adFormat)
	    {
		    var adTypeString = string.Empty;
		    switch (adFormat)
		    {
		    case AdFormat.REWARDED_VIDEO:
			    m_FyberRewardedVideoAd = null;
			    adTypeString = "REWARDED_VIDEO";
			    break;
		    case AdFormat.INTERSTITIAL:
			    m_FyberInterstitialAd = null;
			    adTypeString = "INTERSTITIAL";
			    break;
		    case AdFormat.OFFER_WALL:
			    m_FyberOfferWallAd = null;
			    adTypeString = "OFFER_WALL";
			    break;
		    default:
			    break;
		    }

		    Debug.Log("[AD NETWORK PROVIDER - FYBER] - OnAdNotAvailable adType: " + adTypeString);
	    }

	    /// <summary>
	    /// A failed request is only logged; the cache keeps whatever ad it held.
	    /// </summary>
	    private void OnRequestFail(RequestError error)
	    {
		    Debug.Log("[AD NETWORK PROVIDER - FYBER] - OnRequestFail error: " + error.Description);
	    }

	    /// <summary>
	    /// Starting an ad marks the provider as out of the experience and drops the cached ad for
	    /// its format, so the next IsAdAvailable call requests a fresh fill.
	    /// </summary>
	    private void OnAdStarted(Ad ad)
	    {
            DispatchExitExperience();

		    var adTypeString = string.Empty;
		    switch (ad.AdFormat)
		    {
		    case AdFormat.REWARDED_VIDEO:
			    m_FyberRewardedVideoAd = null;
			    adTypeString = "REWARDED_VIDEO";
			    break;            
		    case AdFormat.INTERSTITIAL:
			    m_FyberInterstitialAd = null;
			    adTypeString = "INTERSTITIAL";
			    break;
		    case AdFormat.OFFER_WALL:
			    m_FyberOfferWallAd = null;
			    adTypeString = "OFFER_WALL";
			    break;
		    default:
			    break;
		    }

		    Debug.Log("[AD NETWORK PROVIDER - FYBER] - OnAdStarted adType: " + adTypeString);
	    }

	    private void OnAdFinished(AdResult result)
	    {
		    Debug.Log("[AD NETWORK PROVIDER - FYBER] - FyberAdNetworkProvider::OnAdFinished Ad " + result.AdFormat + " finished with status: " + result.Status + " and message: " + result.Message);

            // Resume is raised before the result, which clears the out-of-experience flag, so
            // DispatchSuccess or DispatchFailure do not raise a second resume.
            DispatchResumeExperience();

		    switch (result.AdFormat) 
		    {
			    case AdFormat.REWARDED_VIDEO:
				    Debug.Log("[AD NETWORK PROVIDER - FYBER] - Rewarded Video closed with result: " + result.Status + "and message: " + result.Message);
				    // A new fill is requested for the finished format before reporting, because
				    // OnAdStarted emptied its cache.
				    RewardedVideoRequester.Create().Request();

				    if(result.Message == REASON_USER_CLOSED_FINISHED_VIDEO_AD)
				    {
					    DispatchSuccess();
				    }
				    else
				    {
					    DispatchFailure();
				    }
				    break;
			    case AdFormat.INTERSTITIAL:
				    Debug.Log("[AD NETWORK PROVIDER - FYBER] - Interstitial closed with result: " + result.Status + " and message: " + result.Message);
				    InterstitialRequester.Create().Request();

				    if(result.Message == REASON_USER_CLICKED_INTERSTITIAL_AD || result.Message == REASON_USER_CLOSED_INTERSTITIAL_AD)
				    {
					    DispatchSuccess();
				    }
				    else
				    {
					    DispatchFailure();
				    }
				    break;
			    case AdFormat.OFFER_WALL:
				    Debug.Log("[AD NETWORK PROVIDER - FYBER] - Offer wall closed with result: " + result.Status + " and message: " + result.Message);
				    OfferWallRequester.Create().Request();
				    // Closing the offer wall counts as success whatever the message.
				    DispatchSuccess();
				    break;
			    default:
				    // An unrecognized format is reported as a failure.
				    DispatchFailure();
				    break;
		    }
	    }

	    /// <summary>
	    /// An empty cache both returns false and triggers a fill request, so a later call for the
	    /// same format may succeed. Example: the first rewarded video check after a show returns
	    /// false and requests a fill; once OnAdAvailable caches an ad, the next check returns true.
	    /// </summary>
	    internal override bool IsAdAvailable(AdNetworkContextVO _context)
	    {
		    if (!IsEnabled)
		    {
			    return false;
		    }

		    // The context must be a FyberAdNetworkContextVO, or the cast throws
		    // InvalidCastException.
		    var context = (FyberAdNetworkContextVO)_context;
		    if (context.AdType == AdTypeEnum.REWARDED_VIDEO)
		    {
			    if (m_FyberRewardedVideoAd == null)
			    {
				    RewardedVideoRequester.Create().Request();
				    return false;			
			    }
			    return true;
		    }
		    else if (context.AdType == AdTypeEnum.INTERSTITIAL)
		    {
			    if (m_FyberInterstitialAd == null)
			    {
				    InterstitialRequester.Create().Request();
				    return false;
			    }
			    return true;
		    }
		    else if (context.AdType == AdTypeEnum.OFFER_WALL)
		    {
			    if (m_FyberOfferWallAd == null)
			    {
				    OfferWallRequester.Create().Request();
				    return false;
			    }
			    return true;
		    }

		    return false;
	    }

	    /// <summary>
	    /// Starting an ad returns at once, and the result arrives later through OnAdStarted and
	    /// OnAdFinished. With no cached ad or an unknown type, failure is dispatched synchronously,
	    /// inside the manager's ShowInternalAd call.
	    /// </summary>
	    internal override void ShowAd(AdNetworkContextVO _context)
	    {
		    base.ShowAd(_context);

		    var context = (FyberAdNetworkContextVO)_context;
            if (context.AdType == AdTypeEnum.REWARDED_VIDEO)
		    {
			    if (m_FyberRewardedVideoAd != null)
			    {
				    m_FyberRewardedVideoAd.Start ();
			    }
			    else
			    {
				    DispatchFailure();
			    }
		    }
		    else if (context.AdType == AdTypeEnum.INTERSTITIAL)
		    {
			    if (m_FyberInterstitialAd != null)
			    {
				    m_FyberInterstitialAd.Start ();
			    }
			    else
			    {
				    DispatchFailure();
			    }
		    }
		    else if (context.AdType == AdTypeEnum.OFFER_WALL)
		    {
			    if (m_FyberOfferWallAd != null)
			    {
				    m_FyberOfferWallAd.Start ();
			    }
			    else
			    {
				    DispatchFailure();
			    }
		    }
		    else
		    {
			    DispatchFailure();
		    }
	    }
    }
}
