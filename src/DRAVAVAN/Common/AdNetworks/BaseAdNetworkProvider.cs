/*
 * Base for ad providers driven by the manager: it keeps the provider's settings and the context of
 * the ad being shown, and raises result and experience events for subclasses. Each result dispatch
 * first raises a pending resume if the provider is still marked as out of the experience. It then
 * runs the matching pre-callback from the settings with the active context, and finally raises the
 * result event.
 */
using Altetia.Core;
using UnityEngine;
using System;

// BASE

namespace DRAVAVAN.Common.AdNetworks
{
    public class BaseAdNetworkProvider : KAbstractDisposable
    {		
        /////////////////////////////////////////////////////////
        // Events
        /////////////////////////////////////////////////////////	    
        public event EventHandler OnFailure;
	    public event EventHandler OnSuccess;
	    public event EventHandler OnExitExperience;
	    public event EventHandler OnResumeExperience;
	    public event EventHandler OnUnknownError;

	    private BaseAdNetworkProviderVO m_ProviderVO;
	    protected AdNetworkContextVO m_ActiveContextVO;
	    private bool m_IsEnabled;
	    /// <summary>
	    /// DispatchExitExperience sets this and DispatchResumeExperience clears it; a result
	    /// dispatch checks it to close an open exit with a resume before reporting.
	    /// </summary>
	    private bool m_IsOutOfExperience;

	    public BaseAdNetworkProvider()
	    {        
	    }

	    public BaseAdNetworkProviderVO ProviderVO
	    {
		    get { return m_ProviderVO; }
	    }

	    public bool IsEnabled
	    {
		    get { return m_IsEnabled; }
		    set { m_IsEnabled = value; }
	    }

	    internal virtual void InitializeProvider(BaseAdNetworkProviderVO _vo)
	    {
		    m_ProviderVO = _vo;
		    // The enabled flag starts from the settings, but subclasses may change it later
		    // through IsEnabled.
		    IsEnabled = m_ProviderVO.IsEnabled;
	    }

	    /// <summary>
	    /// The base reports no ad, so the manager always skips a provider that does not override
	    /// this.
	    /// </summary>
	    internal virtual bool IsAdAvailable(AdNetworkContextVO _context)
	    {
		    return false;
	    }

	    /// <summary>
	    /// Overrides call this first so the pre-callbacks receive the context of the ad being
	    /// shown.
	    /// </summary>
	    internal virtual void ShowAd(AdNetworkContextVO _context)
	    {
		    m_ActiveContextVO = _context;
	    }

	    protected void DispatchFailure()
	    {
		    if (m_IsOutOfExperience)
		    {
			    DispatchResumeExperience();
		    }

		    // The pre-callback runs before OnFailure, so it sees the result before the manager
		    // starts the next fallback.
		    if (m_ProviderVO.CallbackPreOnFailure != null)
		    {
			    m_ProviderVO.CallbackPreOnFailure(m_ActiveContextVO);
		    }
		    OnFailure.Dispatch(this);
	    }

	    protected void DispatchSuccess()
	    {
		    if (m_IsOutOfExperience)
		    {
			    DispatchResumeExperience();
		    }

		    if (m_ProviderVO.CallbackPreOnSuccess != null)
		    {
			    m_ProviderVO.CallbackPreOnSuccess(m_ActiveContextVO);
		    }
		    OnSuccess.Dispatch(this);
	    }

	    protected void DispatchExitExperience()
	    {
		    m_IsOutOfExperience = true;
		    OnExitExperience.Dispatch(this);
	    }

	    protected void DispatchResumeExperience()
	    {
		    m_IsOutOfExperience = false;
		    OnResumeExperience.Dispatch(this);
	    }

	    protected void DispatchUnknownError()
	    {
		    if (m_IsOutOfExperience)
		    {
			    DispatchResumeExperience();
		    }

		    OnUnknownError.Dispatch(this);
	    }

        /////////////////////////////////////////////////////////
        // Dispose
        /////////////////////////////////////////////////////////
        protected override void DisposeSelf()
        {
            OnFailure = null;
            OnSuccess = null;
		    OnExitExperience = null;
		    OnResumeExperience = null;
		    OnUnknownError = null;
            base.DisposeSelf();
        }
    }
}
