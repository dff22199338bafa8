/*
 * One entry in a fallback list: it names its provider by key, carries the context handed to that
 * provider, and raises the request's final success or failure to the caller's handlers.
 */
using System;
using Altetia.Data;
using UnityEngine;

// BASE

namespace DRAVAVAN.Common.AdNetworks
{
    public class AdNetworkVO : KAbstractDataVO
    {
        /////////////////////////////////////////////////////////
        // Events
        /////////////////////////////////////////////////////////	    
        public event EventHandler OnSuccess;
        public event EventHandler OnFailure;

        /////////////////////////////////////////////////////////
        // Public Variables
        /////////////////////////////////////////////////////////
        public string ProviderKey;
        public AdNetworkContextVO ContextVO;

        /////////////////////////////////////////////////////////
        // Dispose
        /////////////////////////////////////////////////////////
	    protected override void DisposeSelf()
	    {
            // Dropping the handlers here is how the caller's callbacks get detached once the
            // manager cleans up the list.
            OnSuccess = null;
	        OnFailure = null;
		    base.DisposeSelf();
	    }

		public void DispatchSuccess()
	    {
			OnSuccess.Dispatch(this);
        }

        public void DispatchFailure()
	    {
			OnFailure.Dispatch(this);
        }
	}
}
