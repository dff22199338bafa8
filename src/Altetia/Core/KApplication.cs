/*
 * Boots the application. On Awake it marks itself and the KeepAliveGameObjects to survive scene
 * loads, sets the asset manager's resolution mode, and loads a persistent set of asset libraries;
 * it calls the virtual Init once they are in memory. Because Awake is sealed, subclasses customise
 * startup through ConfigureAssetMode, ConfigureRequiredLibraries and Init. Unity's focus, pause
 * and quit messages are rebroadcast as static events, which are cleared on dispose.
 */
using System;
using System.Collections.Generic;
using Altetia.AssetManagement;
using UnityEngine;

namespace Altetia.Core
{
	public class KApplication: KMonoBehaviour
	{
		[SerializeField]
		public GameObject[] KeepAliveGameObjects;

		private LibraryHandle m_PersistentLibraryHandle;
		private List<String> m_RequiredLibraries;

		public static event EventHandler OnAppPaused;
		public static event EventHandler OnAppResumed;
		public static event EventHandler OnAppGainedFocus;
		public static event EventHandler OnAppLostFocus;
		public static event EventHandler OnAppQuitting;

		public sealed override void Awake()
		{
			base.Awake();
			InternalInit();
		}

		protected override void DisposeSelf()
		{
			if( m_PersistentLibraryHandle != null )
			{
				m_PersistentLibraryHandle.Dispose();
				m_PersistentLibraryHandle = null;
			}
			AssetManager.Instance.Dispose();

			// Clearing the static events drops every subscriber, so none are held or called after
			// the application is disposed.
			OnAppPaused = null;
			OnAppResumed = null;
			OnAppGainedFocus = null;
			OnAppLostFocus = null;
			OnAppQuitting = null;

			base.DisposeSelf();
		}

		private void InternalInit()
		{
			// Always starts with one library; subclasses may add more in
			// ConfigureRequiredLibraries before the handle is created.
			m_RequiredLibraries = new List<String>();
			m_RequiredLibraries.Add( "LibraryProcessedPrefabs" );

			InitKeepAliveObjects();

			Debug.Log( "[APP STARTUP] - Internal Init" );

			InitAssetManager();
		}

		private void InitKeepAliveObjects()
		{
			GameObject.DontDestroyOnLoad( gameObject );

			Int32 oLen = KeepAliveGameObjects.Length;
			for( Int32 o = 0; o < oLen; o++ )
			{
				GameObject.DontDestroyOnLoad( KeepAliveGameObjects[ o ] );
			}
		}

		private void InitAssetManager()
		{
			Debug.Log( "[APP STARTUP] - Init Asset Manager" );

			AssetManager am = AssetManager.Instance;
			AssetModeVO assetMode = new AssetModeVO();
			// The asset mode is filled in before the manager receives it, so overrides of
			// ConfigureAssetMode decide its values.
			ConfigureAssetMode( assetMode );
			am.InitAssetMode( assetMode );

			Debug.Log( "[APP STARTUP] - Current Asset Mode is " + assetMode );

			ConfigureRequiredLibraries( m_RequiredLibraries );

			m_PersistentLibraryHandle = LibraryHandle.Create( name, m_RequiredLibraries );
			m_PersistentLibraryHandle.OnLoadIntoMemoryComplete += HandlePersistentLibrariesOnComplete;
			// Init runs only after this load completes, so subclass startup can rely on these
			// libraries being in memory.
			m_PersistentLibraryHandle.LoadIntoMemory( GlobalAssetLookupMergeRuleEnum.OVERWRITE_EXISTING );
		}

		private void HandlePersistentLibrariesOnComplete( object sender, EventArgs e )
		{
			m_PersistentLibraryHandle.OnLoadIntoMemoryComplete -= HandlePersistentLibrariesOnComplete;

			Init();
		}

		protected virtual void ConfigureAssetMode( AssetModeVO _assetMode )
		{
			Int32 maxSizeForNoHighRes = 1440;
			// Chooses by the longer screen side: 1920x1080 gives 1920, at least 1440, so 2x
			// assets; 1280x720 gives 1280, so 1x. Exactly 1440 counts as high resolution.
			Int32 maxSize = ( Screen.width >= Screen.height ) ? Screen.width : Screen.height;

			if( maxSize < maxSizeForNoHighRes )
			{
				_assetMode.AssetMultiplier = 1f;
				_assetMode.PackageFallbackOrder = AssetModeVO.DEFAULT_PACKAGE_FALLBACK_ORDER_1X;
			}
			else
			{
				_assetMode.AssetMultiplier = 2f;
				_assetMode.PackageFallbackOrder = AssetModeVO.DEFAULT_PACKAGE_FALLBACK_ORDER_2X;
			}
		}

		protected virtual void ConfigureRequiredLibraries( List<String> _requiredLibraries )
		{
		}

		protected virtual void Init()
		{
			Debug.Log( "[APP STARTUP] - Init" );
		}

		public void OnApplicationFocus( Boolean hasFocus )
		{
			if( hasFocus )
			{
				OnAppGainedFocus.Dispatch( this );
			}
			else
			{
				OnAppLostFocus.Dispatch( this );
			}
		}

		public void OnApplicationPause( Boolean isPaused )
		{
			if( isPaused )
			{
				OnAppPaused.Dispatch( this );
			}
			else
			{
				OnAppResumed.Dispatch( this );
			}
		}

		public void OnApplicationQuit()
		{
			OnAppQuitting.Dispatch( this );
		}
	}
}
