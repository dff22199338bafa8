/*
 * Loads a prefab from Resources asynchronously and gives the caller a component of type T from an
 * instantiated copy. Load registers with the AssetManager singleton under the asset key, starts
 * Resources.LoadAsync for a GameObject at RelativePath and polls on each manager update. On
 * completion the prefab is instantiated, the copy is renamed through AssetManagerUtil, and the
 * callback receives its T component.
 */
using System;
using UnityEngine;
using Altetia;
using Altetia.Core;

namespace Altetia.AssetManagement
{
	internal class AsyncResourceRequestComponentLoader<T> : KAbstractDisposable, IAsyncAssetLoader where T : Component
	{
		private AssetVO          m_AssetVO;
		private ResourceRequest m_ResourceRequest;
		private Action<T>        m_CompleteCallback;
		private Action<float>    m_ProgressCallback;
		private AssetManager     m_AssetManager;
		private T                  m_Component;
		
		public AsyncResourceRequestComponentLoader(AssetVO _assetVO, Action<T> _completeCallback, Action<float> _progressCallback)
		{
			m_AssetVO = _assetVO;
			m_CompleteCallback = _completeCallback;
			m_ProgressCallback = _progressCallback;
			m_AssetManager = AssetManager.Instance;
		}
		
		public void Load()
		{
			AssetManager.Instance.AddAsyncAssetLoader( m_AssetVO.Key, this );
			
			// RelativePath is read as a path under a Resources folder, without file extension, as
			// Resources.LoadAsync expects.
			m_ResourceRequest = Resources.LoadAsync<GameObject>(m_AssetVO.RelativePath);
			
			m_AssetManager.UpdateHandle.OnUpdate += HandleOnUpdate;
		}
		
		private void HandleOnUpdate( object sender, EventArgs e )
		{
			if( m_ProgressCallback != null )
			{
				m_ProgressCallback.Invoke( m_ResourceRequest.progress );
			}
			
			if( m_ResourceRequest.isDone )
			{
				HandleLoadComplete();
			}
		}
		
		private void HandleLoadComplete()
		{
			// Removed first so completion cannot repeat on a later update.
			m_AssetManager.UpdateHandle.OnUpdate -= HandleOnUpdate;
			
			UnityEngine.Object tLoadedObject = m_ResourceRequest.asset;
			if( tLoadedObject != null )
			{
				GameObject tGameObject = (GameObject)GameObject.Instantiate( tLoadedObject );
				tGameObject.name = AssetManagerUtil.SanitizeLoadedGameObjectName( tGameObject.name );
				// GetComponent returns null if the copy lacks T, and the callback then receives
				// null.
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
			m_ResourceRequest = null;
			m_CompleteCallback = null;
			m_ProgressCallback = null;
			m_AssetManager = null;
			
			base.DisposeSelf();
		}
	}
}
