/*
 * Runs one ad request across an ordered list of networks, trying each entry's provider in turn
 * until one shows an ad or the list runs out. AddProvider creates and initializes providers up
 * front, and each list entry looks its provider up by ProviderKey. ShowInternalAd subscribes to
 * the chosen provider's events, and its handlers either finish the request or call Fallback to
 * advance the shared index. Interaction is blocked when a request starts and allowed again when a
 * provider reports a result or the list is exhausted. The outcome is raised on the list entry at
 * the current index, then every entry is disposed and the list dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Altetia.Core;

// BASE

namespace DRAVAVAN.Common.AdNetworks
{
    public class AdNetworkManager : KAbstractDisposable
    {		
        /////////////////////////////////////////////////////////
        // Events
        /////////////////////////////////////////////////////////	    
        public event EventHandler OnBlockInteraction;
        public event EventHandler OnAllowInteraction;

        public event EventHandler OnExitExperience;
        public event EventHandler OnResumeExperience;

	    /// <summary>
	    /// Providers by lookup key; one provider instance may sit under several keys, since
	    /// CreateProvider registers it once per key.
	    /// </summary>
	    private Dictionary<string, BaseAdNetworkProvider> m_ProvidersByKey;
	    /// <summary>
	    /// This is the caller's own list, not a copy, so CleanFallbackList later disposes its
	    /// entries and empties it.
	    /// </summary>
	    private List<AdNetworkVO> m_NetworkFallbackList;
	    /// <summary>
	    /// Position of the entry being tried; Fallback advances it, and DispatchSuccess and
	    /// DispatchFailure read it to pick which entry reports the result.
	    /// </summary>
	    private int m_NetworkFallbackIndex;
	    /// <summary>
	    /// Provider whose events are currently subscribed; RemoveActiveProviderListeners relies on
	    /// it still pointing at that provider.
	    /// </summary>
	    private BaseAdNetworkProvider m_ActiveProvider;

	    public AdNetworkManager()
	    {
		    m_ProvidersByKey = new Dictionary<string, BaseAdNetworkProvider>();
	    }

        /// <summary>
        /// Builds the provider with its parameterless constructor and initializes it before
        /// registering it, so lookups by key only find initialized providers.
        /// </summary>
        public void AddProvider<T>(BaseAdNetworkProviderVO _providerVO, params string[] _providerLookupKeys) where T : BaseAdNetworkProvider, new()
	    {
		    var id = new T();
		    CreateProvider(id, _providerVO, _providerLookupKeys);
	    }

	    private void CreateProvider(BaseAdNetworkProvider _provider, BaseAdNetworkProviderVO _providerVO, string[] _keys)
	    {        
		    _provider.InitializeProvider(_providerVO);
		    var len = _keys.Length;
		    for (int i = 0; i < len; ++i)
		    {
			    var providerKey = _keys[i];
			    Debug.Log("[AD NETWORK MANAGER] - Adding new provider with key " + providerKey + " and type " + _provider);
			    // Dictionary.Add throws ArgumentException for a key already registered, so each
			    // key maps to exactly one provider.
			    m_ProvidersByKey.Add(providerKey, _provider);
            }
        }

	    /// <summary>
	    /// Wraps the single entry in a one-element list, so if it fails, Fallback goes straight to
	    /// the exhausted-list path.
	    /// </summary>
	    public void ShowAd(AdNetworkVO _network, EventHandler _onSuccess, EventHandler _onFailure)
	    {
		    var list = new List<AdNetworkVO>();
		    list.Add(_network);
		    ShowAd(list, _onSuccess, _onFailure);
	    }

	    public void ShowAd(List<AdNetworkVO> _networkFallbackList, EventHandler _onSuccess, EventHandler _onFailure)
	    {
            m_NetworkFallbackList = _networkFallbackList;
		    m_NetworkFallbackIndex = 0;

		    // The caller's handlers go on every entry, but only the entry at the final index
		    // dispatches, so each handler fires once per request. Example: two entries that both
		    // fail leave the index at 1, and entry 1 raises OnFailure.
		    var len = m_NetworkFallbackList.Count;
		    for (int i = 0; i < len; ++i)
		    {
			    var network = m_NetworkFallbackList[i];
			    network.OnSuccess += _onSuccess;
			    network.OnFailure += _onFailure;
		    }

		    // Interaction is blocked before the first attempt because a provider can answer
		    // synchronously from inside ShowInternalAd.
		    DispatchBlockInteraction();
		    ShowInternalAd();
	    }

	    /// <summary>
	    /// Tries the entry at the current index. A missing provider, or one reporting no ad, moves
	    /// straight to Fallback, which re-enters this method for the next entry.
	    /// </summary>
	    private void ShowInternalAd()
	    {
		    var network = m_NetworkFallbackList[m_NetworkFallbackIndex];

		    m_ActiveProvider = null;
		    string providerKey = network.ProviderKey;
		    if (m_ProvidersByKey.ContainsKey(providerKey))
		    {
			    m_ActiveProvider = m_ProvidersByKey[providerKey];
		    }

		    if (m_ActiveProvider == null)
		    {
			    Debug.Log("[AD NETWORK MANAGER] - No provider for ProviderKey " + providerKey + ", trying to fallback.");
			    Fallback();
		    }
		    else
            {
			    Debug.Log("[AD NETWORK MANAGER] - Checking if ad is available for provider " + providerKey);
                var isAdAvailable = m_ActiveProvider.IsAdAvailable(network.ContextVO);

                if (isAdAvailable)
                {
                    // Handlers are attached before ShowAd because a provider can report failure
                    // synchronously from inside ShowAd, as the Fyber provider does when it has no
                    // cached ad.
                    m_ActiveProvider.OnExitExperience += HandleProviderOnExitExperience;
                    m_ActiveProvider.OnResumeExperience += HandleProviderOnResumeExperience;
                    m_ActiveProvider.OnFailure += HandleProviderOnFailure;
                    m_ActiveProvider.OnSuccess += HandleProviderOnSuccess;
                    m_ActiveProvider.OnUnknownError += HandleProviderOnUnknownError;

                    Debug.Log("[AD NETWORK MANAGER] - Showing Ad for provider " + m_ActiveProvider);
                    m_ActiveProvider.ShowAd(network.ContextVO);
                }
                else
                {
                    Debug.Log("[AD NETWORK MANAGER] - Ad for provider " + m_ActiveProvider + " is not available, trying to fallback.");
                    Fallback();
                }
            }
	    }

	    /// <summary>
	    /// Listeners come off before Fallback so that a later entry mapping to the same provider
	    /// does not attach its handlers twice.
	    /// </summary>
	    private void HandleProviderOnFailure(object _sender, EventArgs _args)
	    {
		    RemoveActiveProviderListeners();
		    DispatchAllowInteraction();
		    Debug.Log("[AD NETWORK MANAGER] - Ad failed with provider " + m_ActiveProvider + " trying to fallback.");
		    Fallback();
	    }

	    private void HandleProviderOnSuccess(object _sender, EventArgs _args)
	    {
		    RemoveActiveProviderListeners();
		    DispatchAllowInteraction();
		    Debug.Log("[AD NETWORK MANAGER] - Ad successful with provider " + m_ActiveProvider);
		    DispatchSuccess();
	    }

        /// <summary>
        /// Unknown errors take the failure path, so they also fall back to the next entry.
        /// </summary>
        private void HandleProviderOnUnknownError(object _sender, EventArgs _args)
        {
            HandleProviderOnFailure(_sender, _args);
        }

        private void HandleProviderOnExitExperience(object _sender, EventArgs _args)
        {
            DispatchExitExperience();
        }

        private void HandleProviderOnResumeExperience(object _sender, EventArgs _args)
        {
            DispatchResumeExperience();
        }

	    private void RemoveActiveProviderListeners()
	    {
            m_ActiveProvider.OnExitExperience -= HandleProviderOnExitExperience;
            m_ActiveProvider.OnResumeExperience -= HandleProviderOnResumeExperience;
            m_ActiveProvider.OnFailure -= HandleProviderOnFailure;
            m_ActiveProvider.OnSuccess -= HandleProviderOnSuccess;
            m_ActiveProvider.OnUnknownError -= HandleProviderOnUnknownError;
	    }

	    /// <summary>
	    /// When the index passes the end, it is stepped back to the last entry, which
	    /// DispatchFailure needs to be in range. Example: with three entries, the index reaches 3,
	    /// returns to 2, and entry 2 reports failure.
	    /// </summary>
	    private void Fallback()
	    {
		    m_NetworkFallbackIndex++;
		    Debug.Log("[AD NETWORK MANAGER] - Falling back with index " + m_NetworkFallbackIndex);

		    if (m_NetworkFallbackIndex >= m_NetworkFallbackList.Count)
		    {
			    Debug.Log("[AD NETWORK MANAGER] - Ran out of Video Providers with index " + m_NetworkFallbackIndex + " and provider count " + m_NetworkFallbackList.Count);
			    m_NetworkFallbackIndex--;
                DispatchAllowInteraction();
                DispatchFailure();
		    }
		    else
		    {
			    Debug.Log("[AD NETWORK MANAGER] - Playing the next fallback ad");
			    ShowInternalAd();
		    }
	    }

	    /// <summary>
	    /// Raises success on the current entry, then disposes all entries; after cleanup the list
	    /// is null, so the guard turns a repeated call into a no-op.
	    /// </summary>
	    private void DispatchSuccess()
	    {
		    if (m_NetworkFallbackList != null && m_NetworkFallbackList.Count > m_NetworkFallbackIndex)
		    {
			    var network = m_NetworkFallbackList[m_NetworkFallbackIndex];
			    Debug.Log("[AD NETWORK MANAGER] - Dispatching OnSuccess Event");
			    network.DispatchSuccess();
			    CleanFallbackList();
		    }        
	    }

	    private void DispatchFailure()
	    {
		    if (m_NetworkFallbackList != null && m_NetworkFallbackList.Count > m_NetworkFallbackIndex)
		    {
			    var network = m_NetworkFallbackList[m_NetworkFallbackIndex];
			    Debug.Log("[AD NETWORK MANAGER] - Dispatching OnFailure Event");
			    network.DispatchFailure();
			    CleanFallbackList();
		    }        
	    }

        private void DispatchBlockInteraction()
        {
            if (OnBlockInteraction != null)
	        {
                Debug.Log("[AD NETWORK MANAGER] - Dispatching OnBlockInteraction Event");
                OnBlockInteraction.Dispatch(this);
	        }
        }

        private void DispatchAllowInteraction()
        {
            if (OnAllowInteraction != null)
	        {
                Debug.Log("[AD NETWORK MANAGER] - Dispatching OnAllowInteraction Event");
                OnAllowInteraction.Dispatch(this);
	        }
        }

	    private void DispatchExitExperience()
	    {
		    if (OnExitExperience != null)
		    {
			    Debug.Log("[AD NETWORK MANAGER] - Dispatching OnExitExperience Event");
			    OnExitExperience.Dispatch(this);
		    }
	    }

	    private void DispatchResumeExperience()
	    {
		    if (OnResumeExperience != null)
		    {
			    Debug.Log("[AD NETWORK MANAGER] - Dispatching OnResumeExperience Event");
			    OnResumeExperience.Dispatch(this);
		    }
	    }

	    /// <summary>
	    /// Disposing each entry clears its OnSuccess and OnFailure handlers. The list is then
	    /// emptied and the reference dropped, which leaves the caller's list object empty.
	    /// </summary>
	    private void CleanFallbackList()
	    {
		    if (m_NetworkFallbackList != null)
		    {
			    var len = m_NetworkFallbackList.Count;
			    for (int i = 0; i < len; ++i)
			    {
				    var network = m_NetworkFallbackList[i];
				    network.Dispose();
			    }

			    m_NetworkFallbackList.Clear();
			    m_NetworkFallbackList = null;
		    }
	    }
        
        /////////////////////////////////////////////////////////
        // Dispose
        /////////////////////////////////////////////////////////
        protected override void DisposeSelf()
        {
            // Interaction is released before the events are nulled, so a listener still blocked by
            // a pending request gets unblocked.
            DispatchAllowInteraction();
            CleanFallbackList();

            OnAllowInteraction = null;
            OnBlockInteraction = null;
            OnExitExperience = null;
            OnResumeExperience = null;

		    m_ActiveProvider = null;
		    if (m_ProvidersByKey != null)
		    {
			    // A provider registered under several keys appears once per key; the IsDisposed
			    // check stops it from being disposed more than once.
			    foreach (var provider in m_ProvidersByKey)
			    {
				    if (provider.Value != null && !provider.Value.IsDisposed)
				    {
					    provider.Value.Dispose();
				    }
			    }
			    m_ProvidersByKey.Clear();
			    m_ProvidersByKey = null;
		    }

            base.DisposeSelf();
        }
    }
}
