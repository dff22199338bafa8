/*
 * Loads an asset of type T from Resources asynchronously and passes it, uninstantiated, to a
 * completion callback. Load registers the loader with the AssetManager singleton under the asset
 * key, starts Resources.LoadAsync<T> and subscribes to the manager's update event. Each update
 * reports progress; once the request is done, the handler unsubscribes, renames a non-null asset
 * through AssetManagerUtil, calls back with the asset or null, removes the key and disposes the
 * loader.
 */
using System;
using UnityEngine;
using Altetia;
using Altetia.Core;

namespace Altetia.AssetManagement
{
    internal class AsyncResourceRequestLoader<T> : KAbstractDisposable, IAsyncAssetLoader where T : UnityEngine.Object
    {
        private AssetVO          m_AssetVO;
        private ResourceRequest  m_ResourceRequest;
        private Action<T>        m_CompleteCallback;
        private Action<float>    m_ProgressCallback;
        private AssetManager     m_AssetManager;
		private T                  m_Asset;

        public AsyncResourceRequestLoader(AssetVO _assetVO, Action<T> _completeCallback, Action<float> _progressCallback)
        {
            m_AssetVO = _assetVO;
            m_CompleteCallback = _completeCallback;
            m_ProgressCallback = _progressCallback;
            m_AssetManager = AssetManager.Instance;
        }

        public void Load()
        {
            // Registration happens before the request starts, so the key is present for the whole
            // load.
            AssetManager.Instance.AddAsyncAssetLoader( m_AssetVO.Key, this );
			m_ResourceRequest = Resources.LoadAsync<T>(m_AssetVO.RelativePath);
            
            m_AssetManager.UpdateHandle.OnUpdate += HandleOnUpdate;
        }

        private void HandleOnUpdate( object sender, EventArgs e )
        {
            if( m_ProgressCallback != null )
            {
                // Progress is sent on each update, including the one where isDone turns true.
                m_ProgressCallback.Invoke( m_ResourceRequest.progress );
            }
            
            if( m_ResourceRequest.isDone )
            {
                HandleLoadComplete();
            }
        }

        private void HandleLoadComplete()
        {
            m_AssetManager.UpdateHandle.OnUpdate -= HandleOnUpdate;

			// The cast throws if the asset at the relative path is not a T; a missing asset gives
			// null.
			m_Asset = (T)m_ResourceRequest.asset;
			if( m_Asset != null )
			{
				m_Asset.name = AssetManagerUtil.SanitizeLoadedGameObjectName (m_Asset.name);
			}
			
			if( m_CompleteCallback != null )
            {
				m_CompleteCallback.Invoke( m_Asset );
            }

            AssetManager.Instance.RemoveAsyncAssetLoader( m_AssetVO.Key );

            // Dispose nulls the fields Load reads, so the loader cannot be reused for another
            // Load.
            Dispose();
        }
        
        protected override void DisposeSelf()
        {
            m_AssetVO = null;
            m_ResourceRequest = null;
            m_CompleteCallback = null;
            m_ProgressCallback = null;
                
            base.DisposeSelf();
        }
    }
}
