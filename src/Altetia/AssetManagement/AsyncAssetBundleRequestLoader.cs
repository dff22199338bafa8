/*
 * Loads an asset of type T from an already loaded AssetBundle without instantiating it. Load
 * registers the loader under the asset key with the AssetManager singleton, starts LoadAssetAsync
 * and polls the request on each update of the manager. When it is done the handler unsubscribes,
 * renames a non-null asset through AssetManagerUtil, invokes the callback, deregisters the key and
 * disposes itself.
 */
using System;
using UnityEngine;
using Altetia;
using Altetia.Core;
using Altetia.Caching;
using Altetia.AssetManagement;

namespace Altetia.AssetManagement
{
	internal class AsyncAssetBundleRequestLoader<T> : KAbstractDisposable, IAsyncAssetLoader where T : UnityEngine.Object
	{
		private AssetVO          m_AssetVO;
		private AssetBundleRequest m_AssetBundleRequest;
		private Action<T>        m_CompleteCallback;
		private Action<float>    m_ProgressCallback;
		private AssetManager     m_AssetManager;
		private AssetBundle      m_AssetBundle;
		private T                  m_Asset;

		public AsyncAssetBundleRequestLoader(AssetVO _assetVO, AssetBundle _assetBundle, Action<T> _completeCallback, Action<float> _progressCallback)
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
            
			m_AssetBundleRequest = m_AssetBundle.LoadAssetAsync<T>(m_AssetVO.RelativePath);
            
			m_AssetManager.UpdateHandle.OnUpdate += HandleOnUpdate;
		}

		private void HandleOnUpdate( object sender, EventArgs e )
		{
			if( m_ProgressCallback != null )
			{
				// Progress goes out before the done check, so the finishing update still reports
				// once.
				m_ProgressCallback.Invoke( m_AssetBundleRequest.progress );
			}
            
			if( m_AssetBundleRequest.isDone )
			{
				HandleLoadComplete();
			}
		}

		private void HandleLoadComplete()
		{
			m_AssetManager.UpdateHandle.OnUpdate -= HandleOnUpdate;

			// The cast throws if the asset at that path is not a T; a missing asset gives null.
			m_Asset = (T)m_AssetBundleRequest.asset;
			if( m_Asset != null )
			{
				// The loaded asset itself is renamed, not a copy, so the change applies to the
				// object the bundle returned.
				m_Asset.name = AssetManagerUtil.SanitizeLoadedGameObjectName (m_Asset.name);
			}
			if( m_CompleteCallback != null )
			{
				// The callback runs before the key is removed, so the loader is still registered
				// while it executes.
				m_CompleteCallback.Invoke( m_Asset );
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
			m_AssetBundle = null;
                
			base.DisposeSelf();
		}
	}
}
