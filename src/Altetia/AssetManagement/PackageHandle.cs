namespace Altetia.AssetManagement {
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using Altetia.Core;

	/// <summary>
	/// A handle to a specific reference of one Package. This has the main functionality of loading and downloading assets within a Package.
	/// </summary>
	public class PackageHandle : KAbstractDisposable {
		#region Delegates
			public event System.EventHandler OnLoadIntoMemoryComplete;
			
			public event System.EventHandler OnLoadIntoMemoryFailure;
			
			public event System.EventHandler OnUnloadFromMemoryComplete;
			
			public event System.EventHandler OnDownloadToDiskComplete;
			
			public event System.EventHandler OnDownloadToDiskFailure;
			
			public event System.EventHandler OnDeleteFromDiskComplete;
			
			public event System.EventHandler OnDeleteFromDiskFailure;
			
			public event System.EventHandler OnRequestDispose;
		#endregion

		#region Static and Constant Properties
			/// <summary>
			/// Seconds an unused package stays in memory after its last UnloadFromMemory before its
			/// bundle is unloaded; LoadIntoMemory within this window cancels the unload.
			/// </summary>
			public static float MEMORY_EXPIRATION_SECONDS = 2.0f;
			/// <summary>
			/// Seconds after the reference count reaches zero before OnRequestDispose fires;
			/// IncrementReferenceCount within this window cancels it.
			/// </summary>
			public static float REFERENCE_EXPIRATION_SECONDS = 2.0f;
		#endregion

		#region Property Backing Variables
			private PackageVO m_PackageVO;
			private Dictionary<string, UnityEngine.Object> m_AssetCache;
			private Dictionary<string, Component> m_ComponentCache;
			private Transform m_PackageHandleTransform;
			private int m_InMemoryCount;
			private int m_ReferenceCount;
			private uint m_MemoryExpirationUpdateCallID;
			private uint m_ReferenceExpirationUpdateCallID;
			private AssetPackageStateEnum m_State;
			private AssetManager m_AssetManager;
			private AssetBundleCreateRequest m_AssetBundleCreateRequest;
			private AssetBundle m_AssetBundle;
			private GlobalAssetLookupMergeRuleEnum m_GlobalAssetLookupMergeRule;
			private string m_AssetBundleFilePath;
			private bool m_IsMemoryExpiring;
			private bool m_IsReferenceExpiring;
			private bool m_IsDownloadingToDisk;
			private bool m_IsDeletingFromDisk;
			private bool m_IsLoadingIntoMemory;
			private float m_LMProgress;
			private float m_DDProgress;
			private DownloadFileCommand m_DownloadFileCommand;
			private string m_AssetBundleCachedFileName;
			private string m_AssetBundleServerFileName;
			private byte[] m_AssetBundleBytes;
			private string m_ErrorReason;
 		#endregion

		#region Getters and Setters
			/// <summary>
			/// The message of the last error, or an empty string after a successful cache operation
			/// </summary>
			/// <value>The Error Reason</value>
			public string ErrorReason { get { return m_ErrorReason; } }

			/// <summary>
			/// The current progress from 0-1 of the Package Handle Loading Into Memory
			/// The Load Into Memory Progress is critical to synchronizing a downloading screen
			/// </summary>
			/// <value>The Load Into Memory progress from 0-1</value>
			public float ProgressLoadIntoMemory { get { return m_LMProgress; } }
			
			/// <summary>
			/// The current progress from 0-1 of the Package Handle Downloading To Disk
			/// The Downloading progress is critical to synchronizing a downloading screen
			/// </summary>
			/// <value>The Downloading progress from 0-1</value>
			public float ProgressDownloadToDisk { get { return m_DDProgress; } }

			public PackageVO PackageVO { get { return m_PackageVO; } }

			/// <summary>
			/// Used to determine Asset priority if there are two equal Assets across two separate Packages
			/// </summary>
			public GlobalAssetLookupMergeRuleEnum GlobalAssetLookupMergeRule { get { return m_GlobalAssetLookupMergeRule; } }

			/// <summary>
			/// Describes if the Package is in memory, on disk, or neither
			/// </summary>
			/// <value>The state of the Package.</value>
			public AssetPackageStateEnum State { get { return m_State; } }
		#endregion
		
		#region Public and Internal API
			internal PackageHandle(PackageVO _packageVO, Transform _parentPackageHandleTransform) {				
				m_PackageVO = _packageVO;				
				m_AssetCache = new Dictionary<string, UnityEngine.Object>();
				m_ComponentCache = new Dictionary<string, Component>();
				m_AssetManager = AssetManager.Instance;
				m_InMemoryCount = 0;
				m_ReferenceCount = 0;

				// Built-in packages load through Resources, so they count as in memory from the
				// start and never need a download.
				m_State = (_packageVO.Type == AssetPackageTypeEnum.BUILT_IN) ? AssetPackageStateEnum.IN_MEMORY : AssetPackageStateEnum.NONE;

				// If the package is primed for deletion, force set the state to on disk, otherwise allow it to stay in whatever state it already is
				if (_packageVO.IsPrimedForDeletion) {
					m_State = AssetPackageStateEnum.ON_DISK;
				}

				// The cached name drops the version, so each package has one cache slot and a
				// newer download replaces the older file.
				m_AssetBundleCachedFileName = AssetManagerUtil.GetAssetBundleCachedFileName(m_PackageVO);

				// Only external packages have a server file; for other types the server name stays
				// null.
				if (_packageVO.Type == AssetPackageTypeEnum.EXTERNAL) {
					m_AssetBundleServerFileName = AssetManagerUtil.GetAssetBundleServerFileName(m_PackageVO);
				}
				
				// Parent object for cached component instances, so destroying it also destroys
				// every managed component.
				GameObject packageHandleGo = new GameObject("[Package Handle - " + m_PackageVO.PackageLookupID + "]");
				m_PackageHandleTransform = packageHandleGo.transform;
				m_PackageHandleTransform.SetParent(_parentPackageHandleTransform);
			}

			/// <summary>
			/// Call from AssetManager
			/// </summary>
			protected override void DisposeSelf() {
				// The bundle is unloaded through the AssetManager registry, which owns it, before
				// the local reference is cleared.
				if (m_AssetBundle != null && m_AssetManager != null) {
					m_AssetManager.UnloadAssetBundle(m_PackageVO.PackageLookupID);
					m_AssetBundle = null;
				}
				
				m_AssetBundleBytes = null;

				if (m_AssetBundleCreateRequest != null) {
					if (m_AssetManager != null && m_AssetManager.UpdateHandle != null) {
						m_AssetManager.UpdateHandle.OnUpdate -= HandleLoadAssetBundleFromFileOnUpdate;
					}
					m_AssetBundleCreateRequest = null;
				}

				ClearMemCache();

				m_AssetCache = null;
				m_ComponentCache = null;

				// Dispose of the Package Handle Transform
				// (This will destroy the PackageHandle's child instances in the process)
				if (m_PackageHandleTransform != null && m_PackageHandleTransform.gameObject != null) {
					GameObject.Destroy(m_PackageHandleTransform.gameObject);
				}

				// Subscribers are dropped so nothing left in the UpdateHandle queue can raise
				// events on a disposed handle.
				OnLoadIntoMemoryComplete = null;
				OnLoadIntoMemoryFailure = null;
				OnUnloadFromMemoryComplete = null;
				OnDownloadToDiskComplete = null;
				OnDownloadToDiskFailure = null;
				OnDeleteFromDiskComplete = null;
				OnDeleteFromDiskFailure = null;
				OnRequestDispose = null;

				m_PackageVO = null;

				base.DisposeSelf();
			}

			/// <summary>
			/// Returns whether or not this is the first time the InMemoryCount hits 1
			/// </summary>
			bool IncrementInMemoryCount() {
				// Every load adds one count, including calls that arrive while a load is already
				// running; each one needs a matching UnloadFromMemory.
				m_InMemoryCount++;
				
				// If we're in the middle of Garbage Collection, stop it
				if (m_IsMemoryExpiring) {
					CancelMemoryExpiration();
				}
				
				// True only on the 0 to 1 step, e.g. counts 0→1 report true and 1→2 report false.
				return (m_InMemoryCount == 1);
			}

			void DecrementInMemoryCount() {
				// Expiration starts only when the count steps from 1 to 0, so extra unload calls
				// at zero just clamp and never start a second timer.
				int newInMemoryCount = m_InMemoryCount - 1;
				
				if (newInMemoryCount == 0) {
					StartMemoryExpiration();
				}
				
				m_InMemoryCount = newInMemoryCount;
				
				if (m_InMemoryCount < 0) {
					m_InMemoryCount = 0;
				}
			}

			void StartMemoryExpiration() {
				m_IsMemoryExpiring = true;

				// Without an update loop there is no way to delay, so the unload happens at once.
				if (m_AssetManager == null || m_AssetManager.UpdateHandle == null) {
					HandleUnloadFromMemory();
					return;
				}

				m_MemoryExpirationUpdateCallID = m_AssetManager.UpdateHandle.CallLaterSeconds(MEMORY_EXPIRATION_SECONDS, HandleUnloadFromMemory);
			}

			void CancelMemoryExpiration() {
				m_IsMemoryExpiring = false;

				m_AssetManager.UpdateHandle.CancelCall(m_MemoryExpirationUpdateCallID);
			}

			void HandleUnloadFromMemory() {
				// A load that arrived during the delay cleared this flag, so a timer that still
				// fires does nothing.
				if (!m_IsMemoryExpiring) {
					return;
				}

				ClearMemCache();
				
				// Only unload asset bundles which were loaded from file (built-in package handles don't need to unload any assets)
				if (m_AssetBundle != null && m_AssetManager != null) {
					m_AssetManager.UnloadAssetBundle(m_PackageVO.PackageLookupID);
					m_AssetBundle = null;
				}
				
				m_AssetBundleBytes = null;

				// Runs after the bundle is unloaded so the assets it held can be collected.
				m_AssetManager.RequestUnloadUnusedResources();

				DispatchUnloadFromMemoryComplete();
			}

			void DispatchUnloadFromMemoryComplete() {
				// Unloading keeps the file in the cache, so the package returns to ON_DISK and not
				// to NONE.
				m_State = AssetPackageStateEnum.ON_DISK;
				m_IsMemoryExpiring = false;

				OnUnloadFromMemoryComplete.Dispatch( this );
			}

			
			/// <summary>
			/// Decreases the reference count and cleans up the Package Handle if there are any outstanding references (ex. GameObjects)
			/// </summary>
			public void UnloadFromMemory() {
				DecrementInMemoryCount();
			}

			/// <summary>
			/// Increases the reference count to avoid destroying and collecting the Package Handle and there are any outstanding references (ex. GameObjects)
			/// </summary>
			public void LoadIntoMemory(GlobalAssetLookupMergeRuleEnum _mergeRule) {
				bool isThisFirstLoad = IncrementInMemoryCount();

				// The count was raised first, so a second caller still holds a reference even
				// though it shares the running load.
				if (m_IsLoadingIntoMemory) {
					// Already loading, wait for completion or failure
					return;
				}

				m_IsLoadingIntoMemory = true;

				// If this is the first "load" call, OR we are already IN_MEMORY...
				if (isThisFirstLoad) {
					if (m_State == AssetPackageStateEnum.IN_MEMORY || m_PackageVO.Type == AssetPackageTypeEnum.BUILT_IN) {
						// Completion is sent one frame later so callers can subscribe to the
						// events after this call returns.
						m_AssetManager.UpdateHandle.CallLaterFrames(1, DispatchLoadIntoMemoryComplete);
					} else if (m_State == AssetPackageStateEnum.ON_DISK) {
						m_LMProgress = 0.0f;

						// External packages are always read from the cache path, never from the
						// local build folder.
						m_AssetBundleFilePath = GetAssetBundleCachedFilePath();

						m_AssetManager.UpdateHandle.OnUpdate += HandleLoadAssetBundleFromFileOnUpdate;
						m_AssetBundleCreateRequest = AssetBundle.LoadFromFileAsync( m_AssetBundleFilePath );
					} else {
						// The flag is reset before throwing so a later LoadIntoMemory call after a
						// download is not ignored.
						m_IsLoadingIntoMemory = false;
						m_InMemoryCount--;

						throw new Exception("[Altetia - Package Handle] - Package with Lookup ID " + m_PackageVO.PackageLookupID + " and State " + m_State + " is trying to load from disk into memory but it doesn't exist! Did you download the file?");
					}
				} else {
					// Repeat loads while the package is already loaded complete on the next frame
					// without reloading.
					m_AssetManager.UpdateHandle.CallLaterFrames(1, DispatchLoadIntoMemoryComplete);
				}
			}

			/// <summary>
			/// Polled every frame until the async bundle request is done; meanwhile it reports the
			/// request progress.
			/// </summary>
			void HandleLoadAssetBundleFromFileOnUpdate(System.Object sender, EventArgs e) {
				if (m_AssetBundleCreateRequest.isDone) {
					m_AssetManager.UpdateHandle.OnUpdate -= HandleLoadAssetBundleFromFileOnUpdate;

					// A null bundle means the file is missing or is not a valid asset bundle.
					m_AssetBundle = m_AssetBundleCreateRequest.assetBundle;
					m_AssetBundleCreateRequest = null;

					if (m_AssetBundle == null) {
						m_ErrorReason = "Package with Lookup ID " + m_PackageVO.PackageLookupID +
							" and State " + m_State +
							" tried to create an AssetBundle at file path " + m_AssetBundleFilePath +
							" but there was an error. You might have the wrong file path or the file is not actually an asset bundle.";
						DispatchLoadIntoMemoryFailure();

						m_IsLoadingIntoMemory = false;

						return;
					}
					
					// Registered before completion is reported so asset loads in completion
					// handlers can find the bundle.
					m_AssetManager.RegisterAssetBundle(m_PackageVO.PackageLookupID, m_AssetBundle);

					// If every caller unloaded while the bundle was loading, the count is already
					// zero and the bundle is released through the usual expiration path.
					if (m_InMemoryCount > 0) {
						HandleLoadIntoMemoryComplete();
					} else {
						// Bizarre edge case where the request was disposed while in the middle of loading the bundle into memory
						m_LMProgress = 1.0f;
						m_State = AssetPackageStateEnum.IN_MEMORY;
						if (!m_IsMemoryExpiring) {
							StartMemoryExpiration();
						}
					}

					m_IsLoadingIntoMemory = false;
				} else {
					m_LMProgress = m_AssetBundleCreateRequest.progress;
				}
			}

			void HandleLoadIntoMemoryComplete() {
				m_LMProgress = 1.0f;
				m_State = AssetPackageStateEnum.IN_MEMORY;

				DispatchLoadIntoMemoryComplete();
			}

			void DispatchLoadIntoMemoryComplete() {
				m_IsLoadingIntoMemory = false;

				OnLoadIntoMemoryComplete.Dispatch( this );
			}

			void DispatchLoadIntoMemoryFailure() {
				// Failure is reported only while a load is running.
				if (!m_IsLoadingIntoMemory) {
					return;
				}

				m_IsLoadingIntoMemory = false;

				OnLoadIntoMemoryFailure.Dispatch( this );
			}

			public void DownloadToDisk() {
				if (m_IsDownloadingToDisk) {
					// Already downloading, wait for Complete or Failure
					return;
				}

				m_IsDownloadingToDisk = true;

				// A bundle already on disk or in memory counts as downloaded; completion is still
				// sent a frame later.
				if (m_State == AssetPackageStateEnum.IN_MEMORY || m_State == AssetPackageStateEnum.ON_DISK) {
					// Already downloaded, just return complete
					m_AssetManager.UpdateHandle.CallLaterFrames(1, DispatchDownloadToDiskComplete);
				} else if (m_State == AssetPackageStateEnum.NONE) {
					// Check to see if the Asset Bundle is already in the file system
					if ( m_AssetManager.CacheManager.IsFileInCache("CG_AssetBundles", m_AssetBundleCachedFileName, true, m_PackageVO.AssetBundle.MD5) ) {
						// Already downloaded
						m_AssetManager.UpdateHandle.CallLaterFrames(1, HandleDownloadToDiskComplete);
					} else {
						// Server file names include the bundle version, so a new version is
						// requested from a new URL.
						string assetBundleServerUrl = m_AssetManager.GetLibraryAssetBundlesURL(m_PackageVO.LibraryVO.Key) + m_AssetBundleServerFileName;
						m_DownloadFileCommand = new DownloadFileCommand(assetBundleServerUrl);

						m_DownloadFileCommand.OnProgress += HandleDownloadAssetBundleFromServerProgress;
						m_DownloadFileCommand.OnComplete += HandleDownloadAssetBundleFromServerComplete;
						m_DownloadFileCommand.Execute();
					}
				} else {
					// Something went seriously wrong!
					m_AssetManager.UpdateHandle.CallLaterFrames(1, DispatchDownloadToDiskComplete);
				}
			}

			public void DeleteFromDisk() {
				if (m_IsDeletingFromDisk) {
					// Already deleting, wait for Complete or Failure
					return;
				}

				m_IsDeletingFromDisk = true;

				// Internal Package files are only stored in memory, so return immediately if there's nothing to do
				bool alwaysDeleteInternalCachedAssets = false;
				// Nothing is deleted unless the package is external and its file exists in the
				// cache; in every other case completion is reported at once.
				if (m_PackageVO.Type != AssetPackageTypeEnum.EXTERNAL || alwaysDeleteInternalCachedAssets || !m_AssetManager.CacheManager.IsFileInCache("CG_AssetBundles", m_AssetBundleCachedFileName, false, null) ) {
					m_AssetManager.UpdateHandle.CallLaterFrames(1, DispatchDeleteFromDiskComplete);
					return;
				}

				// Only packages which are downloaded to cache should be deleted
				m_AssetManager.CacheManager.DeleteFileFromCache("CG_AssetBundles", m_AssetBundleCachedFileName, HandleDeleteFileFromCacheComplete);
			}

			void HandleDeleteFileFromCacheComplete(bool wasSuccessful, string errorReason) {
				if (wasSuccessful) {
					m_ErrorReason = string.Empty;
					
					// Wait 1 frame to allow the Cache Manager to clean up the deleted file
					m_AssetManager.UpdateHandle.CallLaterFrames(1, HandleDeleteFromDiskComplete);
				} else {
					m_ErrorReason = "Delete File from Cache Failed: " + errorReason;
					
					// Wait 1 frame to make sure we don't have any race conditions, and just give everything a chance to return to the event queue
					m_AssetManager.UpdateHandle.CallLaterFrames(1, DispatchDeleteFromDiskFailure);
				}
			}

			void HandleDeleteFromDiskComplete() {
				m_DDProgress = 0.0f;
				// After deletion the package has no local copy and must be downloaded again before
				// it can load.
				m_State = AssetPackageStateEnum.NONE;
				
				DispatchDeleteFromDiskComplete();
			}

			void DispatchDeleteFromDiskComplete() {
				m_IsDeletingFromDisk = false;

				OnDeleteFromDiskComplete.Dispatch( this );
			}

			void DispatchDeleteFromDiskFailure() {
				m_IsDeletingFromDisk = false;

				OnDeleteFromDiskFailure.Dispatch( this );
			}

			void HandleDownloadAssetBundleFromServerProgress(System.Object sender, EventArgs e) {
				m_DDProgress = m_DownloadFileCommand.Progress;
			}

			void HandleDownloadAssetBundleFromServerComplete(System.Object sender, EventArgs e) {
				// Results are read before Dispose, which may release the downloaded bytes.
				bool wasSuccessful = m_DownloadFileCommand.WasDownloadedSuccessfully;
				byte[] downloadedBytes = m_DownloadFileCommand.DownloadedBytes;
				string errorReason = m_DownloadFileCommand.ErrorReason;

				// Dispose of the DownloadFileCommand due to its temporary usage (done hanging onto the file, and the Cache Manager has its own copy)
				m_DownloadFileCommand.Dispose();
				m_DownloadFileCommand = null;
				
				if (wasSuccessful) {
					m_AssetBundleBytes = downloadedBytes;
					// The bytes are kept until the cache save finishes or the package is unloaded
					// or disposed.
					m_AssetManager.CacheManager.SaveFileToCache("CG_AssetBundles", m_AssetBundleCachedFileName, m_AssetBundleBytes, HandleSaveFileToCacheComplete);
				} else {
					m_ErrorReason = "Download File Command Failed: " + errorReason;
					DispatchDownloadToDiskFailure();
				}
			}

			void HandleSaveFileToCacheComplete(bool wasSuccessful, string errorReason) {
				// A CancelDownloadToDisk during the save clears the flag, so a late save result is
				// ignored.
				if (! m_IsDownloadingToDisk) {
					return;
				}

				if (wasSuccessful) {
					m_ErrorReason = string.Empty;

					// Wait 1 frame to make sure we don't have any race conditions, and just give everything a chance to return to the event queue
					m_AssetManager.UpdateHandle.CallLaterFrames(1, HandleDownloadToDiskComplete);
				} else {
					m_ErrorReason = "Saving File to Cache Failed: " + errorReason;

					// Wait 1 frame to make sure we don't have any race conditions, and just give everything a chance to return to the event queue
					m_AssetManager.UpdateHandle.CallLaterFrames(1, DispatchDownloadToDiskFailure);
				}
			}
			
			void HandleDownloadToDiskComplete() {
				if (! m_IsDownloadingToDisk) {
					return;
				}

				m_DDProgress = 1.0f;
				m_State = AssetPackageStateEnum.ON_DISK;

				DispatchDownloadToDiskComplete();
			}

			void DispatchDownloadToDiskComplete() {
				if (! m_IsDownloadingToDisk) {
					return;
				}

				m_IsDownloadingToDisk = false;

				OnDownloadToDiskComplete.Dispatch( this );
			}

			void DispatchDownloadToDiskFailure() {
				if (! m_IsDownloadingToDisk) {
					return;
				}

				m_IsDownloadingToDisk = false;

				OnDownloadToDiskFailure.Dispatch( this );
			}

			public void CancelDownloadToDisk() {
				// Stop flags
				m_IsDownloadingToDisk = false;

				// Cancel any outstanding download
				if (m_DownloadFileCommand != null) {
					m_DownloadFileCommand.Dispose();
					m_DownloadFileCommand = null;
				}
			}

			public T CreateUnmanagedAsset<T>(AssetVO _vo) where T : UnityEngine.Object {
				T asset = null;

				if (m_PackageVO.Type == AssetPackageTypeEnum.BUILT_IN) {
					asset = Resources.Load<T>(_vo.RelativePath);
				} else {
					// External packages need the bundle loaded first, which means LoadIntoMemory
					// has completed; otherwise the bundle is null.
					asset = m_AssetBundle.LoadAsset<T>(_vo.RelativePath);
				}

				return asset;
			}
			
			public T CreateUnmanagedComponent<T>(AssetVO _vo) where T : Component {
				UnityEngine.Object genericAsset = CreateUnmanagedAsset<UnityEngine.Object>(_vo);
				
				// Instantiate, or Clone, always makes unmanaged copies of Components
				GameObject go = (GameObject)GameObject.Instantiate(genericAsset);
				// Instantiate appends a suffix to the clone's name, which is stripped here.
				go.name = AssetManagerUtil.SanitizeLoadedGameObjectName(go.name);
				T component = go.GetComponent<T>();

				return component;
			}

			public void CreateUnmanagedAssetAsync<T>(AssetVO _vo, Action<T> _completeCallback, Action<float> _progressCallback = null) where T : UnityEngine.Object {
				IAsyncAssetLoader asyncAssetLoader = null;

				if (m_PackageVO.Type == AssetPackageTypeEnum.BUILT_IN) {
					asyncAssetLoader = new AsyncResourceRequestLoader<T>(_vo, _completeCallback, _progressCallback);
				} else {
					asyncAssetLoader = new AsyncAssetBundleRequestLoader<T>(_vo, m_AssetBundle, _completeCallback, _progressCallback);
				}

				// This will throw an error if the loader never initializes correctly
				asyncAssetLoader.Load();
			}

			public void CreateUnmanagedComponentAsync<T>(AssetVO _vo, Action<T> _completeCallback, Action<float> _progressCallback = null) where T : Component {
				IAsyncAssetLoader asyncAssetLoader = null;

				if (m_PackageVO.Type == AssetPackageTypeEnum.BUILT_IN) {
					asyncAssetLoader = new AsyncResourceRequestComponentLoader<T>(_vo, _completeCallback, _progressCallback);
				} else {
					asyncAssetLoader = new AsyncAssetBundleRequestComponentLoader<T>(_vo, m_AssetBundle, _completeCallback, _progressCallback);
				}

				// This will throw an error if the loader never initializes correctly
				asyncAssetLoader.Load();
			}

			/// <summary>
			/// One asset per relative path is shared across callers and released when the memory
			/// cache is cleared.
			/// </summary>
			public T GetManagedAsset<T>(AssetVO _vo) where T : UnityEngine.Object {
				T asset = null;

				if (m_AssetCache.ContainsKey(_vo.RelativePath)) {
					// A cached entry loaded as a different T makes this cast throw.
					asset = (T)(object)m_AssetCache[_vo.RelativePath];
				} else {
					asset = CreateUnmanagedAsset<T>(_vo);
					m_AssetCache.Add(_vo.RelativePath, asset);
				}
				
				return asset;
			}

			public T GetManagedComponent<T>(AssetVO _vo) where T : Component {
				T component = null;
				
				if (m_ComponentCache.ContainsKey(_vo.RelativePath)) {
					component = (T)(object)m_ComponentCache[_vo.RelativePath];
				} else {
					component = CreateUnmanagedComponent<T>(_vo);
					// Managed instances sit under the handle object so they are destroyed along
					// with it.
					component.transform.SetParent(m_PackageHandleTransform);
					m_ComponentCache[_vo.RelativePath] = component;
				}

				return component;
			}

			string GetAssetBundleLocalFilePath() {
				return Application.dataPath + "/App/K0GeneratedAssetBundles/" + m_AssetManager.CurrentAssetPlatform + "/" + m_AssetBundleServerFileName;
			}

			string GetAssetBundleCachedFilePath() {
				return m_AssetManager.CacheManager.GetAbsolutePathToFileInCache("CG_AssetBundles", m_AssetBundleCachedFileName);
			}
			
			/// <summary>
			/// Cached assets are only forgotten, while cached component instances are destroyed
			/// because this handle created them.
			/// </summary>
			void ClearMemCache() {
				if (m_AssetCache != null) {
					m_AssetCache.Clear();
				}

				if (m_ComponentCache != null && m_ComponentCache.Count > 0) {
					foreach(KeyValuePair<string, Component> kvp in m_ComponentCache) {
						if(kvp.Value != null && kvp.Value.gameObject != null) {
							GameObject.Destroy(kvp.Value.gameObject);
						}
					}

					m_ComponentCache.Clear();
				}
			}
		#endregion
 	
	 	#region Core Handlers
		 	/// <summary>
		 	/// This count controls the handle's own disposal and is separate from the in-memory
		 	/// count.
		 	/// </summary>
		 	internal void IncrementReferenceCount() {
		 		m_ReferenceCount++;

		 		if (m_IsReferenceExpiring) {
					CancelReferenceExpiration();
				}
			}
			
			internal void DecrementReferenceCount() {
				// As with the memory count, disposal is scheduled only on the 1 to 0 step and
				// negative counts are clamped to zero.
				int newReferenceCount = m_ReferenceCount - 1;

				if (newReferenceCount == 0) {
					StartReferenceExpiration();
				}

				m_ReferenceCount = newReferenceCount;

				if (m_ReferenceCount < 0) {
					m_ReferenceCount = 0;
				}
			}
			
			void CancelReferenceExpiration() {
				m_IsReferenceExpiring = false;
				
				m_AssetManager.UpdateHandle.CancelCall(m_ReferenceExpirationUpdateCallID);
			}
			
			void StartReferenceExpiration() {
				m_IsReferenceExpiring = true;

				if (m_AssetManager == null || m_AssetManager.UpdateHandle == null) {
					HandleRequestDispose();
					return;
				}
				
				m_ReferenceExpirationUpdateCallID = m_AssetManager.UpdateHandle.CallLaterSeconds(REFERENCE_EXPIRATION_SECONDS, HandleRequestDispose);
			}

			void HandleRequestDispose() {
				// A reference taken during the delay cancels this disposal request.
				if (!m_IsReferenceExpiring) {
					return;
				}

				m_AssetManager.RequestUnloadUnusedResources();

				DispatchRequestDispose();
			}
			
			void DispatchRequestDispose() {
				m_IsReferenceExpiring = false;

				OnRequestDispose.Dispatch( this );
			}
		#endregion
	}
}
