/*
 * Keeps one shared registry of library, package and asset descriptions, and resolves asset keys to
 * the package handles that create or return the assets. Libraries are registered through
 * AddLibraryVO, starting with those read from Resources by InitAssetMode. Package handles are made
 * on demand, one per PackageLookupID. When a handle reports that it has loaded into memory, its
 * assets are merged into the global asset lookup, and they are removed again when it unloads, so
 * key-based asset calls only work for packages that are currently loaded. The manager also tracks
 * live AssetBundles, resolves bundle URLs per library, and batches requests for
 * Resources.UnloadUnusedAssets.
 */
namespace Altetia.AssetManagement
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using UnityEngine;
	using Altetia.Core;
	using Altetia.DelayedExecution;
	using Altetia.Caching;

	public class AssetManager : KAbstractDisposable
	{
		public event EventHandler<LibraryHandleErrorEventArgs> OnLibraryError;

		private static AssetManager sz_instance;

		/// <summary>
		/// Shared lock that the disk load and delete commands hold while they run on background
		/// threads, so their file work never overlaps.
		/// </summary>
		internal static readonly object sz_FileSystemLock = new object();

		private string m_CurrentAssetPlatform;
		private AssetModeVO m_CurrentAssetMode;
		private bool m_IsInitialized = false;
		private bool m_ShouldLoadExternalBundlesLocally = false;

		private uint m_UnloadUnusedResourcesCallbackID = 0;

		/// <summary>
		/// Library key to LibraryVO; entries are added or merged by AddLibraryVO and are never
		/// removed here.
		/// </summary>
		private Dictionary<string, LibraryVO> m_GlobalLibraryVOLookup;
		/// <summary>
		/// Asset key to AssetVO, covering only assets from packages that are currently loaded into
		/// memory; each entry's RuntimePackageLookupID names the package that supplied it.
		/// </summary>
		private Dictionary<string, AssetVO> m_GlobalAssetVOLookup;
		private Dictionary<string, IAsyncAssetLoader> m_GlobalAsyncAssetLoaders;
		/// <summary>
		/// PackageLookupID to the single handle for that package; an entry is removed when its
		/// handle asks to be disposed.
		/// </summary>
		private Dictionary<string, PackageHandle> m_GlobalPackageHandles;
		private Dictionary<string, string> m_GlobalLibraryAssetBundlesURL;
		/// <summary>
		/// Bundle key to the AssetBundle it names; the key is owned by RegisterAssetBundle and
		/// UnloadAssetBundle.
		/// </summary>
		private Dictionary<string, AssetBundle> m_GlobalLiveAssetBundles;

		private string m_DefaultLibraryAssetBundlesURL;

		private Transform m_PackageHandleTransform;
		private UpdateHandle m_AssetManagerUpdateHandle;

		private CacheManager m_CacheManager;

		/// <summary>
		/// Creates the manager on first access; the private constructor can throw, and Dispose
		/// clears the instance so the next access builds a new one.
		/// </summary>
		public static AssetManager Instance
		{
			get
			{
				if (sz_instance == null)
				{
					sz_instance = new AssetManager();
				}
				return sz_instance;
			}
		}

		public string CurrentAssetPlatform
		{
			get { return m_CurrentAssetPlatform; }
		}

		public AssetModeVO CurrentAssetMode
		{
			get { return m_CurrentAssetMode; }
		}

		internal UpdateHandle UpdateHandle
		{
			get { return m_AssetManagerUpdateHandle; }
		}

		public bool ShouldLoadExternalBundlesLocally
		{
			get { return m_ShouldLoadExternalBundlesLocally; }
		}

		public CacheManager CacheManager
		{
			get { return m_CacheManager; }
		}

		#region Constructor & Destructor

		private AssetManager()
		{
			// Set before the rest of construction so that any code reached from this constructor
			// that reads Instance gets this object instead of starting a second build.
			sz_instance = this;

			m_GlobalLibraryVOLookup = new Dictionary<string, LibraryVO>();
			m_GlobalAssetVOLookup = new Dictionary<string, AssetVO>();
			m_GlobalAsyncAssetLoaders = new Dictionary<string, IAsyncAssetLoader>();
			m_GlobalPackageHandles = new Dictionary<string, PackageHandle>();
			m_GlobalLibraryAssetBundlesURL = new Dictionary<string, string>();
			m_GlobalLiveAssetBundles = new Dictionary<string, AssetBundle>();
			
			// Package handles are parented under this object, and DontDestroyOnLoad keeps them
			// alive across scene loads.
			GameObject packageHandleObject = new GameObject("[Package Handles]");
			GameObject.DontDestroyOnLoad(packageHandleObject);
			m_PackageHandleTransform = packageHandleObject.transform;

			m_AssetManagerUpdateHandle = UpdateHandle.Create("Asset Manager");

			DetermineAssetPlatform();
			if (m_CurrentAssetPlatform == "NOT_IMPLEMENTED")
			{
				throw new Exception("[Asset Manager] - Runtime Platform is " + Application.platform + " but no corresponding AssetPlatform exists.");
			}
			
			InitCaching();
		}

		protected override void DisposeSelf()
		{
			OnLibraryError = null;

			sz_instance = null;

			// Unload(true) also destroys the objects already loaded from each bundle, unlike
			// UnloadAssetBundle, which keeps them.
			if (m_GlobalLiveAssetBundles != null)
			{
				foreach (KeyValuePair<string, AssetBundle> entry in m_GlobalLiveAssetBundles)
				{
					entry.Value.Unload(true);
				}
				m_GlobalLiveAssetBundles.Clear();
			}

			if (m_CacheManager != null)
			{
				m_CacheManager.Dispose();
				m_CacheManager = null;
			}
			
			if (m_AssetManagerUpdateHandle != null)
			{
				m_AssetManagerUpdateHandle.Dispose();
				m_AssetManagerUpdateHandle = null;
			}

			base.DisposeSelf();
		}

		#endregion

		private void InitCaching()
		{
			m_CacheManager = new CacheManager();

			// Registers the CG_AssetBundles cache group with no expiry.
			m_CacheManager.InitCacheGroup("CG_AssetBundles", -1, CachingConstants.NO_EXPIRY, true);
		}

		/// <summary>
		/// Can only be called once: the flag is set only at the end of InitInitialLibraries, so a
		/// call that throws part way leaves it unset, but any libraries already added stay
		/// registered.
		/// </summary>
		public void InitAssetMode(AssetModeVO _assetMode)
		{
			if (m_IsInitialized == true)
			{
				throw new Exception("[Asset Manager] - Asset Manager is already initialized. You can override the Asset Mode in your Application class by overriding the ConfigureAssetMode method.");
			}
			m_CurrentAssetMode = _assetMode;

			// Changes the caller's AssetModeVO in place so that PackageKInternal, the package key
			// of the processed-prefabs library built in InitInitialLibraries, is always in the
			// fallback order, appended last if it was missing.
			if (!m_CurrentAssetMode.PackageFallbackOrder.Contains("PackageKInternal"))
			{
				m_CurrentAssetMode.PackageFallbackOrder.Add("PackageKInternal");
			}

			InitInitialLibraries();
		}

		private void InitInitialLibraries()
		{
			// The manifest path depends on the platform; with ANDROID it is
			// InitialAssetLibraries/ANDROID/KIAssetManagerVO.
			TextAsset assetManagerVOAsset = Resources.Load<TextAsset>("InitialAssetLibraries/" + m_CurrentAssetPlatform + "/KIAssetManagerVO");

			AssetManagerVO assetManagerVO = new AssetManagerVO();
			assetManagerVO.Serialization.DeserializeFromJSONString(assetManagerVOAsset.text);

			List<string> initialAssetLibraries = assetManagerVO.InitialAssetLibraries;
			int initialAssetLibrariesCount = initialAssetLibraries.Count;
			for (int i = 0; i < initialAssetLibrariesCount; ++i)
			{
				string curLibraryPath = initialAssetLibraries[i];
				LibraryVO curLibrary;

				TextAsset libraryAsset = Resources.Load<TextAsset>(curLibraryPath);
				if (libraryAsset != null)
				{
					curLibrary = new LibraryVO();
					curLibrary.Serialization.DeserializeFromJSONString(libraryAsset.text);

					AddLibraryVO(curLibrary);
				}
				else
				{
					// Every listed library must load; the first missing one stops the loop, and
					// the libraries added before it remain registered.
					throw new Exception("[Asset Manager] - Couldn't load " + curLibraryPath + " from Resources. Did you run the Altetia > Assets > Update Asset Libraries?");
				}
			}

			// If no loaded library supplied LibraryProcessedPrefabs, an empty one is built with a
			// single internal package whose lookup ID is LibraryProcessedPrefabs_PackageKInternal.
			if (m_GlobalLibraryVOLookup.ContainsKey("LibraryProcessedPrefabs") == false)
			{
				LibraryVO processedPrefabsLibrary = new LibraryVO();
				processedPrefabsLibrary.Key = "LibraryProcessedPrefabs";
				processedPrefabsLibrary.Packages = new Dictionary<string, PackageVO>();

				PackageVO internalPackage = new PackageVO();
				internalPackage.Key = "PackageKInternal";
				internalPackage.Type = AssetPackageTypeEnum.INTERNAL;
				internalPackage.Assets = new Dictionary<string, AssetVO>();
				internalPackage.PackageLookupID = processedPrefabsLibrary.Key + "_" + internalPackage.Key;

				processedPrefabsLibrary.Packages.Add(internalPackage.Key, internalPackage);

				AddLibraryVO(processedPrefabsLibrary);
			}

			m_IsInitialized = true;
		}

		public void AddAggregateLibrariesVO(AggregateLibrariesVO _vo)
		{
			int libCount = _vo.Libraries.Count;
			for (int i = 0; i < libCount; ++i)
			{
				AddLibraryVO(_vo.Libraries[i]);
			}
		}

		/// <summary>
		/// A new key stores the VO itself. For a key that already exists, the incoming VO is not
		/// stored: each of its packages replaces the package with the same key in the stored VO,
		/// packages found only in the stored VO are kept, and other fields of the incoming VO are
		/// dropped. If the incoming VO is primed for deletion, nothing changes.
		/// </summary>
		public void AddLibraryVO(LibraryVO _vo)
		{
			if (m_GlobalLibraryVOLookup.ContainsKey(_vo.Key))
			{
				if (_vo.IsPrimedForDeletion == false)
				{
					Dictionary<string, PackageVO> packages = _vo.Packages;
					LibraryVO currentVO = m_GlobalLibraryVOLookup[_vo.Key];

					foreach (KeyValuePair<string, PackageVO> entry in packages)
					{
						// Replace the old package info so editor changes are immediately refreshed
						// without having to purge the cache
						currentVO.Packages[entry.Key] = entry.Value;
					}
				}
			}
			else
			{
				m_GlobalLibraryVOLookup[_vo.Key] = _vo;
			}
		}

		public LibraryVO GetLibraryVO(string _key)
		{
			if (m_GlobalLibraryVOLookup.ContainsKey(_key))
			{
				return m_GlobalLibraryVOLookup[_key];
			}
			throw new Exception("[Asset Manager] - No LibraryVO exists for key " + _key + ". Are you the sure you added the LibraryVO?");
		}

		public bool HasLibraryVO(string _key)
		{
			return m_GlobalLibraryVOLookup.ContainsKey(_key);
		}

		/// <summary>
		/// Only finds assets whose package is loaded into memory, because the lookup is filled by
		/// HandlePackageHandleOnLoadIntoMemoryComplete.
		/// </summary>
		private AssetVO GetAssetVO(string _key)
		{
			if (m_GlobalAssetVOLookup.ContainsKey(_key))
			{
				return m_GlobalAssetVOLookup[_key];
			}
			throw new Exception("[Asset Manager] - No AssetVO exists for key " + _key + ". Are you the sure the Library has been loaded and that this asset is contained in the Library?");
		}

		/// <summary>
		/// Returns the existing handle for this package's lookup ID, or creates one and subscribes
		/// to its load and dispose events. Before loading, a new handle is subscribed only to the
		/// load event; the load and unload handlers then swap these subscriptions back and forth.
		/// </summary>
		internal PackageHandle GetOrCreatePackageHandle(PackageVO _packageVO)
		{
			PackageHandle handle = null;

			if (m_GlobalPackageHandles.ContainsKey(_packageVO.PackageLookupID))
			{
				handle = m_GlobalPackageHandles[_packageVO.PackageLookupID];
			}
			else
			{
				handle = new PackageHandle(_packageVO, m_PackageHandleTransform);

				handle.OnLoadIntoMemoryComplete += HandlePackageHandleOnLoadIntoMemoryComplete;
				handle.OnRequestDispose += HandlePackageOnRequestDispose;

				m_GlobalPackageHandles.Add(_packageVO.PackageLookupID, handle);
			}

			return handle;
		}

		internal PackageHandle GetLoadedPackageHandle(string _packageLookupID)
		{
			if (m_GlobalPackageHandles.ContainsKey(_packageLookupID))
			{
				return m_GlobalPackageHandles[_packageLookupID];
			}
			throw new Exception("[Asset Manager] - No PackageHandle exists for Package Lookup ID " + _packageLookupID + ". Are you the sure the Library has been loaded?");
		}

		public void SetDefaultLibraryAssetBundlesURL(string _url)
		{
			m_DefaultLibraryAssetBundlesURL = _url;
		}

		public void SetLibraryAssetBundlesURL(string _libraryKey, string _url)
		{
			m_GlobalLibraryAssetBundlesURL[_libraryKey] = _url;
		}

		/// <summary>
		/// A library-specific URL takes priority over the default. A null or empty default with no
		/// specific entry throws.
		/// </summary>
		public string GetLibraryAssetBundlesURL(string _libraryKey)
		{
			if (m_GlobalLibraryAssetBundlesURL.ContainsKey(_libraryKey))
			{
				return m_GlobalLibraryAssetBundlesURL[_libraryKey];
			}

			if (String.IsNullOrEmpty(m_DefaultLibraryAssetBundlesURL))
			{
				throw new Exception("[Asset Manager] - No Asset Bundle URL was found for Library with key " + _libraryKey + " and no default was set. Did you call SetDefaultLibraryAssetBundlesURL or SetLibraryAssetBundlesURL?");
			}

			return m_DefaultLibraryAssetBundlesURL;
		}

		/// <summary>
		/// Unload(false) frees the bundle but keeps objects already loaded from it. A null entry is
		/// still removed, and an unknown key throws.
		/// </summary>
		internal void UnloadAssetBundle(string _key)
		{
			if (m_GlobalLiveAssetBundles.ContainsKey(_key))
			{
				AssetBundle assetBundle = m_GlobalLiveAssetBundles[_key];
				if (assetBundle != null)
				{
					assetBundle.Unload(false);
				}

				m_GlobalLiveAssetBundles.Remove(_key);
			}
			else
			{
				throw new Exception("Tried to unload an asset bundle that doesn't exist in the global lookup with key " + _key + ". This is a temp error in order to track down this behaviour.");
			}
		}

		/// <summary>
		/// A key can only be registered again after UnloadAssetBundle has removed it; otherwise
		/// this throws.
		/// </summary>
		internal void RegisterAssetBundle(string _key, AssetBundle _bundle)
		{
			if (m_GlobalLiveAssetBundles.ContainsKey(_key))
			{
				throw new Exception("Tried to add Asset Bundle with key " + _key + " but it already exists. This is a temporary exception to track this behviour down");
			}

			m_GlobalLiveAssetBundles.Add(_key, _bundle);
		}

		internal void RegisterLibraryHandle(LibraryHandle _libraryHandle)
		{
			_libraryHandle.OnError += HandleLibraryHandleOnError;
		}

		/// <summary>
		/// An error with no OnLibraryError subscriber throws here instead of being passed on.
		/// </summary>
		private void HandleLibraryHandleOnError(object sender, EventArgs e)
		{
			LibraryHandle erroredLibraryHandle = (LibraryHandle)sender;
			if (OnLibraryError == null)
			{
				throw new Exception("[Asset Manager] - Library Handle errored with " + erroredLibraryHandle.ErrorReason + " and the application wasn't trying to handle it. Please listen to OnLibraryError and handle accordingly.");
			}

			OnLibraryError.Dispatch(this, new LibraryHandleErrorEventArgs(erroredLibraryHandle));
		}

		/// <summary>
		/// Each create and get method resolves the key through the loaded-asset lookup to the
		/// package handle whose ID was stamped during merge, then delegates to that handle. An
		/// unknown key or a missing handle throws.
		/// </summary>
		public T CreateUnmanagedAsset<T>(string _key) where T : UnityEngine.Object
		{
			AssetVO assetVO = GetAssetVO(_key);
			PackageHandle packageHandle = GetLoadedPackageHandle(assetVO.RuntimePackageLookupID);

			T asset = packageHandle.CreateUnmanagedAsset<T>(assetVO);

			return asset;
		}

		public T CreateUnmanagedComponent<T>(string _key) where T : Component
		{
			AssetVO assetVO = GetAssetVO(_key);
			PackageHandle packageHandle = GetLoadedPackageHandle(assetVO.RuntimePackageLookupID);

			T component = packageHandle.CreateUnmanagedComponent<T>(assetVO);

			return component;
		}

		public void CreateUnmanagedAssetAsync<T>(string _key, Action<T> _completeCallback, Action<float> _progressCallback = null) where T : UnityEngine.Object
		{
			AssetVO assetVO = GetAssetVO(_key);
			PackageHandle packageHandle = GetLoadedPackageHandle(assetVO.RuntimePackageLookupID);

			packageHandle.CreateUnmanagedAssetAsync(assetVO, _completeCallback, _progressCallback);
		}

		public void CreateUnmanagedComponentAsync<T>(string _key, Action<T> _completeCallback, Action<float> _progressCallback = null) where T : Component
		{
			AssetVO assetVO = GetAssetVO(_key);
			PackageHandle packageHandle = GetLoadedPackageHandle(assetVO.RuntimePackageLookupID);

			packageHandle.CreateUnmanagedComponentAsync(assetVO, _completeCallback, _progressCallback);
		}

		public T GetManagedAsset<T>(string _key) where T : UnityEngine.Object
		{
			AssetVO assetVO = GetAssetVO(_key);
			PackageHandle packageHandle = GetLoadedPackageHandle(assetVO.RuntimePackageLookupID);

			T asset = packageHandle.GetManagedAsset<T>(assetVO);

			return asset;
		}

		public T GetManagedComponent<T>(string _key) where T : Component
		{
			AssetVO assetVO = GetAssetVO(_key);
			PackageHandle packageHandle = GetLoadedPackageHandle(assetVO.RuntimePackageLookupID);

			T component = packageHandle.GetManagedComponent<T>(assetVO);

			return component;
		}

		/// <summary>
		/// Dictionary.Add throws if a loader with this key is already registered; Remove does
		/// nothing for a missing key.
		/// </summary>
		internal void AddAsyncAssetLoader(string _key, IAsyncAssetLoader _loader)
		{
			m_GlobalAsyncAssetLoaders.Add(_key, _loader);
		}

		internal void RemoveAsyncAssetLoader(string _key)
		{
			m_GlobalAsyncAssetLoaders.Remove(_key);
		}

		private void HandlePackageHandleOnLoadIntoMemoryComplete(object sender, EventArgs e)
		{
			PackageHandle loadedPackageHandle = (PackageHandle)sender;
			// Switches from waiting for a load to waiting for an unload, so the same handle can go
			// through repeated load and unload cycles.
			loadedPackageHandle.OnLoadIntoMemoryComplete -= HandlePackageHandleOnLoadIntoMemoryComplete;
			loadedPackageHandle.OnUnloadFromMemoryComplete += HandlePackageHandleOnUnloadFromMemoryComplete;

			PackageVO loadedPackageHandleVO = loadedPackageHandle.PackageVO;
			GlobalAssetLookupMergeRuleEnum globalAssetLookupMergeRule = loadedPackageHandle.GlobalAssetLookupMergeRule;

			Dictionary<string, AssetVO> loadedPackageHandleAssets = loadedPackageHandleVO.Assets;
			foreach (KeyValuePair<string, AssetVO> entry in loadedPackageHandleAssets)
			{
				AssetVO vo = entry.Value;

				bool hasGlobalEntry = m_GlobalAssetVOLookup.ContainsKey(vo.Key);
				bool shouldMergeGlobalEntry = true;

				// For example, if package A already supplied the key Hero and package B loads with
				// a rule that is neither ignore nor error, B's Hero replaces A's and now points at
				// B.
				switch (globalAssetLookupMergeRule)
				{
					case GlobalAssetLookupMergeRuleEnum.IGNORE_DUPLICATES:
						{
							if (hasGlobalEntry == true)
							{
								// Duplicate asset entry exists, and since this is the ignore
								// policy, the new asset is not added to the lookup.
								shouldMergeGlobalEntry = false;
							}
						}
						break;
					case GlobalAssetLookupMergeRuleEnum.ERROR_ON_DUPLICATE:
						{
							if (hasGlobalEntry)
							{
								shouldMergeGlobalEntry = false;
								// The throw stops the loop, so assets from this package that were
								// merged before the duplicate stay in the lookup.
								throw new Exception("[Asset Manager] - Trying to add AssetVO with key " + vo.Key + " but it already exists in the lookup!");
							}
						}
						break;
					default:
						// Any other policy just falls through and overwrites.
						break;
				}

				if (shouldMergeGlobalEntry == true)
				{
					// Stamps the package's own AssetVO with its package ID, which the create and
					// get methods use to find the handle.
					vo.RuntimePackageLookupID = loadedPackageHandleVO.PackageLookupID;
					m_GlobalAssetVOLookup[vo.Key] = vo;
				}
			}
		}

		private void HandlePackageHandleOnUnloadFromMemoryComplete(object sender, EventArgs e)
		{
			PackageHandle unloadedPackageHandle = (PackageHandle)sender;
			unloadedPackageHandle.OnUnloadFromMemoryComplete -= HandlePackageHandleOnUnloadFromMemoryComplete;
			unloadedPackageHandle.OnLoadIntoMemoryComplete += HandlePackageHandleOnLoadIntoMemoryComplete;

			PackageVO unloadedPackageHandleVO = unloadedPackageHandle.PackageVO;

			Dictionary<string, AssetVO> unloadedPackageHandleAssets = unloadedPackageHandleVO.Assets;
			foreach (KeyValuePair<string, AssetVO> entry in unloadedPackageHandleAssets)
			{
				AssetVO vo = entry.Value;
				if (m_GlobalAssetVOLookup.ContainsKey(vo.Key) == false)
				{
					continue;
				}

				// Reads the global entry instead of the package's own VO, because another package
				// may have overwritten this key; in the Hero example, unloading A leaves B's entry
				// in place.
				vo = m_GlobalAssetVOLookup[vo.Key];
				if (vo.RuntimePackageLookupID == unloadedPackageHandleVO.PackageLookupID)
				{
					// Only remove the masterVO entry if this masterVO's package
					// was what put it in the master list
					m_GlobalAssetVOLookup.Remove(vo.Key);
				}
			}
		}

		private void HandlePackageOnRequestDispose(object sender, EventArgs e)
		{
			PackageHandle unloadedPackageHandle = (PackageHandle)sender;
			unloadedPackageHandle.OnRequestDispose -= HandlePackageOnRequestDispose;

			PackageVO unloadedPackageHandleVO = unloadedPackageHandle.PackageVO;
			// Removes the handle first, so a later GetOrCreatePackageHandle for this package
			// builds a new handle instead of returning the disposed one.
			if (m_GlobalPackageHandles.ContainsKey(unloadedPackageHandleVO.PackageLookupID))
			{
				m_GlobalPackageHandles.Remove(unloadedPackageHandleVO.PackageLookupID);
			}
			 unloadedPackageHandle.Dispose();
		}

		/// <summary>
		/// Combines requests made before the callback runs into a single UnloadUnusedAssets call
		/// one frame later; an ID of 0 means no call is pending. Does nothing after dispose, when
		/// the update handle is null.
		/// </summary>
		internal void RequestUnloadUnusedResources()
		{
			if (m_UnloadUnusedResourcesCallbackID == 0 && m_AssetManagerUpdateHandle != null)
			{
				m_UnloadUnusedResourcesCallbackID = m_AssetManagerUpdateHandle.CallLaterFrames(1, HandleUnloadUnusedResources);
			}
		}

		private void HandleUnloadUnusedResources()
		{
			m_UnloadUnusedResourcesCallbackID = 0;
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Sets the platform string that names the Resources folder read by InitInitialLibraries.
		/// </summary>
		private void DetermineAssetPlatform()
		{
			m_CurrentAssetPlatform = "ANDROID";
		}
	}
}
