/*
 * Loads a prefab from an already loaded AssetBundle asynchronously, instantiates it and hands the
 * caller a component of type T from the copy. Load registers the loader with the AssetManager
 * singleton under the asset key, starts the request and subscribes to the manager's update event.
 * Each update reports progress and, once the request is done, HandleLoadComplete unsubscribes,
 * instantiates, invokes the callback, deregisters the key and disposes the loader.
 */
using System;
using UnityEngine;
using Altetia;
using Altetia.Core;
using Altetia.Caching;
using Altetia.AssetManagement;

namespace Altetia.AssetManagement
{
    internal class AsyncAssetBundleRequestComponentLoader<T> : KAbstractDisposable, IAsyncAssetLoader where T : Component
    {
        private AssetVO          m_AssetVO;
        private AssetBundleRequest m_AssetBundleRequest;
        private Action<T>        m_CompleteCallback;
        private Action<float>    m_ProgressCallback;
        private AssetManager     m_AssetManager;
        private AssetBundle      m_AssetBundle;
        private T                  m_Component;

		public AsyncAssetBundleRequestComponentLoader(AssetVO _assetVO, AssetBundle _assetBundle, Action<T> _completeCallback, Action<float> _progressCallback)
        {
            m_AssetVO = _assetVO;
			m_AssetBundle = _assetBundle;
            m_CompleteCallback = _completeCallback;
            m_ProgressCallback = _progressCallback;
            m_AssetManager = AssetManager.Instance;
        }

        public void Load()
        {
            AssetManager.Instance.AddAsyncAssetLoader( m_AssetVO.Key, this );
            
			// The request always asks for a GameObject at RelativePath, whatever T is; T is used
			// only later with GetComponent.
			m_AssetBundleRequest = m_AssetBundle.LoadAssetAsync<GameObject>(m_AssetVO.RelativePath);
            
            m_AssetManager.UpdateHandle.OnUpdate += HandleOnUpdate;
        }

        private void HandleOnUpdate( object sender, EventArgs e )
        {
            // Progress goes out before the done check, so it is reported on every update,
            // including the one on which the request finishes.
            if( m_ProgressCallback != null )
            {
                m_ProgressCallback.Invoke( m_AssetBundleRequest.progress );
            }
            
            if( m_AssetBundleRequest.isDone )
            {
                HandleLoadComplete();
            }
        }

        private void HandleLoadComplete()
        {
            // Unsubscribing first keeps a later update from running completion a second time.
            m_AssetManager.UpdateHandle.OnUpdate -= HandleOnUpdate;

            UnityEngine.Object tLoadedObject = m_AssetBundleRequest.asset;
            if( tLoadedObject != null )
            {
                // Instantiate creates a scene copy of the prefab; the callback receives null when
                // nothing loaded or when the copy has no T component.
                GameObject tGameObject = (GameObject)GameObject.Instantiate( tLoadedObject );
                tGameObject.name = AssetManagerUtil.SanitizeLoadedGameObjectName( tGameObject.name );
                m_Component = tGameObject.GetComponent<T>();
            }

            if( m_CompleteCallback != null )
            {
                m_CompleteCallback.Invoke( m_Component );
            }

            AssetManager.Instance.RemoveAsyncAssetLoader( m_AssetVO.Key );

            Dispose();
        }
        
        protected override void DisposeSelf()
        {
            m_AssetVO = null;
            m_AssetBundleRequest = null;
            m_CompleteCallback = null;
            m_ProgressCallback = null;
            m_AssetManager = null;
	        m_AssetBundle = null;
                
            base.DisposeSelf();
        }
    }
}
