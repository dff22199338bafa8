/*
 * A Unity component that treats a group of libraries as one unit and moves the packages behind
 * them through download to disk, load into memory, unload and delete. The Create overloads build
 * one GameObject per handle under a shared persistent parent and register it with AssetManager.
 * Package handles are built lazily from the libraries on the first operation, through
 * UpdatePackagesState. Each operation subscribes to every package's completion and failure events,
 * counts completions, and raises its own event once all have reported, while progress is averaged
 * over the packages on each update tick. Download, delete and load refuse to start while any of
 * the four busy flags is set, and DisposeSelf cancels, unloads, unsubscribes and releases the
 * reference count taken on each package.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Altetia.Core;

namespace Altetia.AssetManagement
{
	public class LibraryHandle : KMonoBehaviour
	{
		/// <summary>
		/// These values are written to m_ErrorCode by the failure handlers; ERROR_CODE_NONE matches
		/// the field's default of 0.
		/// </summary>
		public const int ERROR_CODE_NONE				= 0;
		public const int ERROR_CODE_DOWNLOAD_TO_DISK	= 1;
		public const int ERROR_CODE_LOAD_INTO_MEMORY	= 2;
		public const int ERROR_CODE_DELETE_FROM_DISK	= 3;

		/// <summary>
		/// Parent transform shared by every handle's GameObject; Create makes it once and marks it
		/// DontDestroyOnLoad, so handles survive scene loads.
		/// </summary>
		static Transform sz_LibraryHandleCollectionTransform;

		/// <summary>
		/// Holds the caller's list reference as given to Init or AddLibraries, not a copy, so
		/// AddRange later appends to that same list.
		/// </summary>
		private List<LibraryVO> m_LibraryVOs;

		private AssetManager m_AssetManager;
		/// <summary>
		/// Stays null until the first operation calls CreateInitialPackageHandles; every entry
		/// carries one reference count taken in UpdatePackageHandles and released in DisposeSelf.
		/// </summary>
		private List<PackageHandle> m_PackageHandles;
		/// <summary>
		/// Cached minimum and maximum of the package states, recomputed by UpdatePackagesState and
		/// read by the operations to decide whether any package work is needed.
		/// </summary>
		private AssetPackageStateEnum m_PackagesLowestState;
		private AssetPackageStateEnum m_PackagesHighestState;

		/// <summary>
		/// ID of the pending one-frame-delayed completion call, kept so a new schedule or
		/// DisposeSelf can cancel the previous one.
		/// </summary>
		private uint m_CallFrameDelayID;
		private bool m_IsLoading;
		private bool m_IsUnloading;
		private bool m_IsDownloading;
		private bool m_IsDeleting;
		/// <summary>
		/// m_DDCount is shared by download and delete: downloads count it up from 0, deletes count
		/// it down from the package count.
		/// </summary>
		private int m_LMCount;
		private float m_LMProgress;
		private int m_DDCount;
		/// <summary>
		/// Averaged download progress; forced to 1 on download completion and at load start, and
		/// reset to 0 after a delete.
		/// </summary>
		private float m_DDProgress;

		private string m_Identifier;
		private int m_ErrorCode;
		private string m_ErrorReason;

	
		public LibraryHandle()
		{

		}


		// EVENTS
		// ==========================================================================================
		public event EventHandler OnDownloadToDiskComplete;
		public event EventHandler OnDownloadToDiskProgress;
		public event EventHandler OnLoadIntoMemoryComplete;
		public event EventHandler OnLoadIntoMemoryProgress;
		public event EventHandler OnDeleteFromDiskComplete;
		public event EventHandler OnError;


		// PUBLIC STATIC FUNCTIONS
		// ==========================================================================================
		public static LibraryHandle Create(string _identifier, List<string> _libraryKeys)
		{
			// Resolves each key in order through AssetManager.GetLibraryVO and passes the
			// resulting list to the list overload.
			int libraryCount = _libraryKeys.Count;
			List<LibraryVO> libraryVOs = new List<LibraryVO>();
			AssetManager assetManager = AssetManager.Instance;

			for (int i = 0; i < libraryCount; i++)
			{
				libraryVOs.Add(assetManager.GetLibraryVO(_libraryKeys[i]));
			}

			return Create(_identifier, libraryVOs);
		}

		/// <summary>
		/// Same as the List&lt;string&gt; overload, for keys passed as separate arguments or an
		/// array.
		/// </summary>
		public static LibraryHandle Create(string _identifier, params string[] _libraryKeys)
		{
			int libraryCount = _libraryKeys.Length;
			List<LibraryVO> libraryVOs = new List<LibraryVO>();
			AssetManager assetManager = AssetManager.Instance;

			for (int i = 0; i < libraryCount; i++)
			{
				libraryVOs.Add(assetManager.GetLibraryVO(_libraryKeys[i]));
			}

			return Create(_identifier, libraryVOs);
		}

		/// <summary>
		/// Copies the array into a new list, so later AddLibraries calls never write into the
		/// caller's array.
		/// </summary>
		public static LibraryHandle Create(string _identifier, params LibraryVO[] _libraryVOs)
		{
			int libraryCount = _libraryVOs.Length;
			List<LibraryVO> libraryVOs = new List<LibraryVO>();

			for (int i = 0; i < libraryCount; i++)
			{
				libraryVOs.Add(_libraryVOs[i]);
			}

			return Create(_identifier, libraryVOs);
		}

		/// <summary>
		/// The list is stored as given, so a caller of this overload shares it with the handle.
		/// Init runs right after AddComponent so the fields are set before AssetManager receives
		/// the handle.
		/// </summary>
		public static LibraryHandle Create(string _identifier, List<LibraryVO> _libraryVOs)
		{
			if (sz_LibraryHandleCollectionTransform == null)
			{
				GameObject goLibraryHandleCollection = new GameObject("[Library Handles]");
				GameObject.DontDestroyOnLoad(goLibraryHandleCollection);
				sz_LibraryHandleCollectionTransform = goLibraryHandleCollection.transform;
			}

			GameObject goLibraryHandle = new GameObject("[LH] - " + _identifier);
			LibraryHandle component = goLibraryHandle.AddComponent<LibraryHandle>();
			goLibraryHandle.transform.parent = sz_LibraryHandleCollectionTransform;
			component.Init(_identifier, _libraryVOs);
			AssetManager.Instance.RegisterLibraryHandle(component);

			return component;
		}



		// GETTERS & SETTERS
		// ==========================================================================================
		public float ProgressDownloadToDisk { get { return m_DDProgress; } }
		public float ProgressLoadIntoMemory { get { return m_LMProgress; } }
		public int ErrorCode 				{ get { return m_ErrorCode; } }
		public string ErrorReason 			{ get { return m_ErrorReason; } }


		// INH: KObject
		// ==========================================================================================
		private void Init(string _identifier, List<LibraryVO> _libraryVOs)
		{
			m_Identifier = _identifier;
			m_LibraryVOs = _libraryVOs;
			m_AssetManager = AssetManager.Instance;
			// Seeded inverted (lowest at IN_MEMORY, highest at NONE), the same pair
			// UpdatePackagesState leaves for an empty package list.
			m_PackagesLowestState = AssetPackageStateEnum.IN_MEMORY;
			m_PackagesHighestState = AssetPackageStateEnum.NONE;
		}

		protected override void DisposeSelf()
		{
			// CancelDownloadingToDisk must run first because it clears m_IsDownloading; otherwise
			// UnloadFromMemory would log a warning and return without unloading.
			CancelDownloadingToDisk();
			UnloadFromMemory();

			m_LibraryVOs = null;
			
			if (m_AssetManager != null)
			{
				if (m_AssetManager.UpdateHandle != null)
				{
					m_AssetManager.UpdateHandle.OnUpdate -= HandleCheckDownloadToDiskProgress;
					m_AssetManager.UpdateHandle.OnUpdate -= HandleCheckLoadIntoMemoryProgress;
					// Cancels any pending delayed completion so it cannot fire on this disposed
					// handle.
					m_AssetManager.UpdateHandle.CancelCall(m_CallFrameDelayID);
				}

				m_AssetManager = null;
			}

			if (m_PackageHandles != null)
			{
				int packageCount = m_PackageHandles.Count;

				for (int i = 0; i < packageCount; i++)
				{
					PackageHandle packageHandle = m_PackageHandles[i];
					// We should no longer need this loaded into memory or saved to disk
					packageHandle.DecrementReferenceCount();		
					// Package handles come from GetOrCreatePackageHandle and are reference
					// counted, so they can outlive this handle; detaching all six handlers keeps
					// them from calling back into it.
					packageHandle.OnDownloadToDiskComplete -= HandlePackageDownloadToDiskComplete;
					packageHandle.OnDownloadToDiskFailure -= HandlePackageDownloadToDiskFailure;
					packageHandle.OnLoadIntoMemoryComplete -= HandlePackageLoadIntoMemoryComplete;
					packageHandle.OnLoadIntoMemoryFailure -= HandlePackageLoadIntoMemoryFailure;
					packageHandle.OnDeleteFromDiskComplete -= HandlePackageDeleteFromDiskComplete;
					packageHandle.OnDeleteFromDiskFailure -= HandlePackageDeleteFromDiskFailure;
				}

				m_PackageHandles = null;
			}

			// Clearing the events drops every listener reference held by this handle.
			OnDownloadToDiskComplete = null;
			OnDownloadToDiskProgress = null;
			OnLoadIntoMemoryComplete = null;
			OnLoadIntoMemoryProgress = null;
			OnDeleteFromDiskComplete = null;
			OnError = null;

			base.DisposeSelf();
		}



		// PUBLIC FUNCTIONS
		// ==========================================================================================
		public void DownloadToDisk(LibraryDownloadStrategyEnum _downloadStrategy = LibraryDownloadStrategyEnum.IN_PARALLEL)
		{
			// Each refusal only logs a warning; no event is raised, so a caller waiting on
			// completion gets no callback.
			if (m_IsLoading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to download packages to Disk but we're already Loading into Memory!");
				return;
			}

			if (m_IsUnloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to download packages to Disk but we're already Unloading from Memory!");
				return;
			}

			if (m_IsDownloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to download packages to Disk but we're already downloading!");
				return;
			}

			if (m_IsDeleting == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to download packages to Disk but we're already deleting!");
				return;
			}

			// Also creates the package handles on first use, so m_PackageHandles is non-null from
			// here on.
			UpdatePackagesState();

			int packageCount = m_PackageHandles.Count;
			m_IsDownloading = true;
			m_DDCount = 0;

			// When the lowest state is anything other than NONE, or there are no packages, no
			// package download is started. Completion is scheduled one frame later instead, so
			// OnDownloadToDiskComplete still arrives after this method returns.
			if (m_PackagesLowestState != AssetPackageStateEnum.NONE || packageCount == 0)
			{
				m_AssetManager.UpdateHandle.CancelCall(m_CallFrameDelayID);
				// Cancelling before rescheduling keeps at most one delayed completion pending per
				// handle.
				m_CallFrameDelayID = m_AssetManager.UpdateHandle.CallLaterFrames(1, HandleLibrariesDownloadToDiskComplete);
				return;
			}

			for (int i = 0; i < packageCount; i++)
			{
				PackageHandle packageHandle = m_PackageHandles[i];
				// Handlers are attached before DownloadToDisk is called so an event raised during
				// that call is still counted.
				packageHandle.OnDownloadToDiskComplete += HandlePackageDownloadToDiskComplete;
				packageHandle.OnDownloadToDiskFailure += HandlePackageDownloadToDiskFailure;
				packageHandle.DownloadToDisk();
			}

			// Polling starts only on this path, where packageCount is above zero, so the average
			// below never divides by zero.
			m_AssetManager.UpdateHandle.OnUpdate += HandleCheckDownloadToDiskProgress;
		}

		/// <summary>
		/// Runs every update tick while subscribed and averages the per-package progress; for
		/// example, three packages at 1, 0.5 and 0 give 0.5.
		/// </summary>
		private void HandleCheckDownloadToDiskProgress(object sender, System.EventArgs e)
		{
			if (m_IsDownloading == false)
			{
				return;
			}

			m_DDProgress = 0;
			int packageCount = m_PackageHandles.Count;

			for (int i = 0; i < packageCount; i++)
			{
				PackageHandle packageHandle = m_PackageHandles[i];
				m_DDProgress += packageHandle.ProgressDownloadToDisk;
			}

			m_DDProgress /= packageCount;
			OnDownloadToDiskProgress.Dispatch(this);
		}

		/// <summary>
		/// Each package detaches its own handlers as it finishes. With three packages, the third
		/// completion makes m_DDCount equal 3 and completes the library.
		/// </summary>
		private void HandlePackageDownloadToDiskComplete(object sender, System.EventArgs e)
		{
			PackageHandle packageHandle = (PackageHandle)sender;
			packageHandle.OnDownloadToDiskComplete -= HandlePackageDownloadToDiskComplete;
			packageHandle.OnDownloadToDiskFailure -= HandlePackageDownloadToDiskFailure;

			m_DDCount++;

			if (m_DDCount == m_PackageHandles.Count)
			{
				HandleLibrariesDownloadToDiskComplete();
			}
		}

		/// <summary>
		/// A single package failure aborts the whole download. Code and reason are recorded, every
		/// other package is cancelled and detached, and OnError is raised with m_IsDownloading
		/// already false, so a new download may be started from the error handler.
		/// </summary>
		private void HandlePackageDownloadToDiskFailure(object sender, System.EventArgs e)
		{
			PackageHandle packageHandle = (PackageHandle)sender;
			packageHandle.OnDownloadToDiskComplete -= HandlePackageDownloadToDiskComplete;
			packageHandle.OnDownloadToDiskFailure -= HandlePackageDownloadToDiskFailure;
			m_ErrorCode = ERROR_CODE_DOWNLOAD_TO_DISK;
			m_ErrorReason = packageHandle.ErrorReason;
			CancelDownloadingToDisk();
			OnError.Dispatch(this);			
		}

		/// <summary>
		/// Shared by the counted path and the delayed empty or already-present path. It stops
		/// polling, forces progress to 1 and refreshes the cached states before notifying.
		/// </summary>
		private void HandleLibrariesDownloadToDiskComplete()
		{
			m_IsDownloading = false;
			m_AssetManager.UpdateHandle.OnUpdate -= HandleCheckDownloadToDiskProgress;
			m_DDProgress = 1;
			UpdatePackagesState();
			OnDownloadToDiskComplete.Dispatch(this);
		}

		private void CancelDownloadingToDisk()
		{
			// A no-op when idle, which lets DisposeSelf call it unconditionally.
			if (m_IsDownloading == false)
			{
				return;
			}

			m_IsDownloading = false;
			m_AssetManager.UpdateHandle.OnUpdate -= HandleCheckDownloadToDiskProgress;

			int packageCount = m_PackageHandles.Count;

			for (int i = 0; i < packageCount; i++)
			{
				PackageHandle packageHandle = m_PackageHandles[i];
				packageHandle.OnDownloadToDiskComplete -= HandlePackageDownloadToDiskComplete;
				packageHandle.OnDownloadToDiskFailure -= HandlePackageDownloadToDiskFailure;
				packageHandle.CancelDownloadToDisk();
			}
		}


		// -----------------------------------
		
		public void DeleteFromDisk()
		{
			// Delete uses the same four guards as download, so it cannot overlap any other
			// operation started through this handle.
			if (m_IsLoading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to delete packages from Disk but we're already Loading into Memory!");
				return;
			}

			if (m_IsUnloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to delete packages from Disk but we're already Unloading from Memory!");
				return;
			}

			if (m_IsDownloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to delete packages from Disk but we're already downloading!");
				return;
			}

			if (m_IsDeleting == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to delete packages from Disk but we're already deleting!");
				return;
			}

			UpdatePackagesState();

			int packageCount = m_PackageHandles.Count;
			m_IsDeleting = true;
			// Here m_DDCount is a countdown: with two packages it goes 2, 1, 0, and completion
			// fires at zero.
			m_DDCount = m_PackageHandles.Count;

			// A highest state still equal to NONE, which is also what an empty package list
			// leaves, means no package delete is issued and completion is delivered one frame
			// later. Delete has no progress polling.
			if (m_PackagesHighestState == AssetPackageStateEnum.NONE || packageCount == 0)
			{
				m_AssetManager.UpdateHandle.CancelCall(m_CallFrameDelayID);
				m_CallFrameDelayID = m_AssetManager.UpdateHandle.CallLaterFrames(1, HandleLibrariesDeletedFromDiskComplete);
				return;
			}

			for (int i = 0; i < packageCount; i++)
			{
				PackageHandle packageHandle = m_PackageHandles[i];
				packageHandle.OnDeleteFromDiskComplete += HandlePackageDeleteFromDiskComplete;
				packageHandle.OnDeleteFromDiskFailure += HandlePackageDeleteFromDiskFailure;
				packageHandle.DeleteFromDisk();
			}
		}

		private void HandlePackageDeleteFromDiskComplete(object sender, System.EventArgs e)
		{
			PackageHandle packageHandle = (PackageHandle)sender;
			packageHandle.OnDeleteFromDiskComplete -= HandlePackageDeleteFromDiskComplete;
			packageHandle.OnDeleteFromDiskFailure -= HandlePackageDeleteFromDiskFailure;

			m_DDCount--;

			if (m_DDCount == 0)
			{
				HandleLibrariesDeletedFromDiskComplete();
			}
		}

		/// <summary>
		/// Detaches delete handlers from every package, not only the sender, so late results from
		/// the others cannot move m_DDCount. No cancel is sent to packages already deleting, and
		/// m_DDCount is left as it is until the next DeleteFromDisk resets it.
		/// </summary>
		private void HandlePackageDeleteFromDiskFailure(object sender, System.EventArgs e)
		{
			PackageHandle packageHandle = (PackageHandle)sender;
			packageHandle.OnDeleteFromDiskComplete -= HandlePackageDeleteFromDiskComplete;
			packageHandle.OnDeleteFromDiskFailure -= HandlePackageDeleteFromDiskFailure;
			m_ErrorCode = ERROR_CODE_DELETE_FROM_DISK;
			m_ErrorReason = packageHandle.ErrorReason;
			m_IsDeleting = false;

			int packageCount = m_PackageHandles.Count;

			for (int i = 0; i < packageCount; i++)
			{
				m_PackageHandles[i].OnDeleteFromDiskComplete -= HandlePackageDeleteFromDiskComplete;
				m_PackageHandles[i].OnDeleteFromDiskFailure -= HandlePackageDeleteFromDiskFailure;
			}

			OnError.Dispatch(this);
		}

		/// <summary>
		/// Download progress drops to 0 because the packages are expected to be off disk now.
		/// </summary>
		private void HandleLibrariesDeletedFromDiskComplete()
		{
			m_IsDeleting = false;
			m_DDProgress = 0;
			UpdatePackagesState();
			OnDeleteFromDiskComplete.Dispatch(this);
		}


		// -----------------------------------

		public void LoadIntoMemory(GlobalAssetLookupMergeRuleEnum _mergeRule = GlobalAssetLookupMergeRuleEnum.OVERWRITE_EXISTING)
		{
			// Unlike download and delete, this method also throws when the precondition below
			// fails, rather than only warning.
			if (m_IsLoading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to load packages into Memory but we're already loading!");
				return;
			}

			if (m_IsUnloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to load packages into Memory but we're already unloading!");
				return;
			}

			if (m_IsDownloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to load packages into Memory but we're still downloading!");
				return;
			}

			if (m_IsDeleting == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to load packages into Memory but we're deleting!");
				return;
			}

			UpdatePackagesState();

			// An empty package list leaves the lowest state at IN_MEMORY, so it never throws here
			// and falls through to the delayed completion.
			if (m_PackagesLowestState == AssetPackageStateEnum.NONE)
			{
				throw new System.Exception("[Library Handle " + m_Identifier + "] - Trying to load packages into Memory but one or more of them are not on disk! Did you call DownloadToDisk first?");
			}

			m_IsLoading = true;
			m_DDProgress = 1; // We're forcing it to 1 because we should only call this function if we have downloaded the packages to the Disk first.
			m_LMCount = 0;

			int packageCount = m_PackageHandles.Count;

			// Nothing to load, so completion is delivered one frame later, matching the
			// asynchronous timing of the other operations.
			if (packageCount == 0)
			{
				m_AssetManager.UpdateHandle.CancelCall(m_CallFrameDelayID);
				m_CallFrameDelayID = m_AssetManager.UpdateHandle.CallLaterFrames(1, HandleLibrariesLoadIntoMemoryComplete);
				return;
			}

			for (int i = 0; i < packageCount; i++)
			{
				PackageHandle packageHandle = m_PackageHandles[i];
				packageHandle.OnLoadIntoMemoryComplete += HandlePackageLoadIntoMemoryComplete;
				packageHandle.OnLoadIntoMemoryFailure += HandlePackageLoadIntoMemoryFailure;
				// The merge rule is passed unchanged to each package.
				packageHandle.LoadIntoMemory(_mergeRule);
			}

			m_AssetManager.UpdateHandle.OnUpdate += HandleCheckLoadIntoMemoryProgress;
		}

		/// <summary>
		/// Has no busy-flag check, unlike the download poller; it relies on being unsubscribed on
		/// completion, on failure and in UnloadFromMemory. It is only subscribed when packageCount
		/// is above zero.
		/// </summary>
		private void HandleCheckLoadIntoMemoryProgress(object sender, System.EventArgs e)
		{
			m_LMProgress = 0;
			int packageCount = m_PackageHandles.Count;

			for (int i = 0; i < packageCount; i++)
			{
				PackageHandle packageHandle = m_PackageHandles[i];
				m_LMProgress += packageHandle.ProgressLoadIntoMemory;
			}

			m_LMProgress /= packageCount;
			OnLoadIntoMemoryProgress.Dispatch(this);
		}

		private void HandlePackageLoadIntoMemoryComplete(object sender, System.EventArgs e)
		{
			PackageHandle packageHandle = (PackageHandle)sender;
			packageHandle.OnLoadIntoMemoryComplete -= HandlePackageLoadIntoMemoryComplete;
			packageHandle.OnLoadIntoMemoryFailure -= HandlePackageLoadIntoMemoryFailure;
			
			m_LMCount++;

			// Counts upward like downloads; the final package to report triggers the library-level
			// completion.
			if (m_LMCount == m_PackageHandles.Count)
			{
				HandleLibrariesLoadIntoMemoryComplete();
			}
		}

		/// <summary>
		/// Clears m_IsLoading, then unloads every package, which also detaches the remaining load
		/// handlers and stops progress polling, before raising OnError with the recorded code and
		/// reason.
		/// </summary>
		private void HandlePackageLoadIntoMemoryFailure(object sender, System.EventArgs e)
		{
			PackageHandle packageHandle = (PackageHandle)sender;
			packageHandle.OnLoadIntoMemoryComplete -= HandlePackageLoadIntoMemoryComplete;
			packageHandle.OnLoadIntoMemoryFailure -= HandlePackageLoadIntoMemoryFailure;
			m_ErrorCode = ERROR_CODE_LOAD_INTO_MEMORY;
			m_ErrorReason = packageHandle.ErrorReason;
			m_IsLoading = false;
			UnloadFromMemory();
			OnError.Dispatch(this);
		}

		/// <summary>
		/// Progress is forced to 1 and the states refreshed before listeners are told the load is
		/// finished.
		/// </summary>
		private void HandleLibrariesLoadIntoMemoryComplete()
		{
			m_IsLoading = false;
			m_AssetManager.UpdateHandle.OnUpdate -= HandleCheckLoadIntoMemoryProgress;
			m_LMProgress = 1;
			UpdatePackagesState();
			OnLoadIntoMemoryComplete.Dispatch(this);
		}

		/// <summary>
		/// Does not check m_IsLoading, so it can run mid-load; it is also the cleanup step used by
		/// DisposeSelf and by the load-failure handler.
		/// </summary>
		public void UnloadFromMemory()
		{
			if (m_IsUnloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to unload packages from Memory but we're already unloading!");
				return;
			}

			if (m_IsDownloading == true)
			{
				Debug.LogWarning("[Library Handle " + m_Identifier + "] - Trying to unload packages from Memory but we're still downloading!");
				return;
			}

			// Checked because this also runs during disposal, when the update handle may already
			// be gone.
			if (m_AssetManager.UpdateHandle != null)
			{
				m_AssetManager.UpdateHandle.OnUpdate -= HandleCheckLoadIntoMemoryProgress;
			}

			// Handles that never ran an operation have no packages to unload, so it returns
			// quietly.
			if (m_PackageHandles == null)
			{
				return;
			}

			int packageCount = m_PackageHandles.Count;

			for (int i = 0; i < packageCount; i++)
			{
				PackageHandle packageHandle = m_PackageHandles[i];
				packageHandle.OnLoadIntoMemoryComplete -= HandlePackageLoadIntoMemoryComplete;
				packageHandle.OnLoadIntoMemoryFailure -= HandlePackageLoadIntoMemoryFailure;
				packageHandle.UnloadFromMemory();
			}
		}



		// PRIVATE FUNCTIONS
		// ==========================================================================================
		private void UpdatePackagesState()
		{
			// Gives lowest = min(IN_MEMORY, every package state) and highest = max(NONE, every
			// package state), comparing the states as ints. The seeds win whenever no package
			// state lies beyond them.
			CreateInitialPackageHandles();

			int handleCount = m_PackageHandles.Count;
			PackageHandle sPackageHandle;
			AssetPackageStateEnum lowestState = AssetPackageStateEnum.IN_MEMORY;
			AssetPackageStateEnum highestState = AssetPackageStateEnum.NONE;
			int sState;
			int lowestStateInt	= (int)lowestState;
			int highestStateInt	= (int)highestState;

			for (int i = 0; i < handleCount; i++)
			{
				sPackageHandle = m_PackageHandles[i];
				sState = (int)sPackageHandle.State;

				if (sState < lowestStateInt)
				{
					lowestState = sPackageHandle.State;
					lowestStateInt = sState;
				}

				if (sState > highestStateInt)
				{
					highestState = sPackageHandle.State;
					highestStateInt = sState;
				}
			}

			m_PackagesLowestState = lowestState;
			m_PackagesHighestState = highestState;
		}

		private void CreateInitialPackageHandles()
		{
			// Built only once; libraries added later are merged in by AddLibraries instead of
			// rebuilding the list.
			if (m_PackageHandles != null)
			{
				return;
			}

			m_PackageHandles = new List<PackageHandle>();
			UpdatePackageHandles(m_LibraryVOs);
		}

		private void UpdatePackageHandles(List<LibraryVO> _libraryVOs)
		{
			// Passes the whole given library list, with null as the second argument, and adds
			// every returned package to m_PackageHandles. The same package reached through two
			// calls is added and reference counted twice, once per entry, to match the per-entry
			// decrement in DisposeSelf.
			List<PackageVO> packageVOs = AssetManagerUtil.GetRelevantPackageVOs(_libraryVOs, null);
			int packageCount = packageVOs.Count;

			for (int i = 0; i < packageCount; i++)
			{
				PackageVO packageVO = packageVOs[i];
				// Handles are shared through AssetManager, so several library handles can drive
				// the same package.
				PackageHandle packageHandle = m_AssetManager.GetOrCreatePackageHandle(packageVO);
				packageHandle.IncrementReferenceCount();
				m_PackageHandles.Add(packageHandle);
			}
		}




		// PUBLIC FUNCTIONS
		// ==========================================================================================
		public void AddLibraries(List<string> _libraryKeys)
		{
			// Resolves keys through AssetManager.GetLibraryVO just like the matching Create
			// overload, then merges them.
			int libraryCount = _libraryKeys.Count;
			List<LibraryVO> libraryVOs = new List<LibraryVO>();
			AssetManager assetManager = AssetManager.Instance;

			for (int i = 0; i < libraryCount; i++)
			{
				libraryVOs.Add(assetManager.GetLibraryVO(_libraryKeys[i]));
			}

			AddLibraries(libraryVOs);
		}

		public void AddLibraries(params string[] _libraryKeys)
		{
			int libraryCount = _libraryKeys.Length;
			List<LibraryVO> libraryVOs = new List<LibraryVO>();
			AssetManager assetManager = AssetManager.Instance;

			for (int i = 0; i < libraryCount; i++)
			{
				libraryVOs.Add(assetManager.GetLibraryVO(_libraryKeys[i]));
			}

			AddLibraries(libraryVOs);
		}

		/// <summary>
		/// Copies into a fresh list so the stored library list never aliases the caller's array.
		/// </summary>
		public void AddLibraries(params LibraryVO[] _libraryVOs)
		{
			int libraryCount = _libraryVOs.Length;
			List<LibraryVO> libraryVOs = new List<LibraryVO>();
			
			for (int i = 0; i < libraryCount; i++)
			{
				libraryVOs.Add(_libraryVOs[i]);
			}

			AddLibraries(libraryVOs);
		}

		/// <summary>
		/// Only extends the package list if it already exists; otherwise the first operation builds
		/// it from the full library list. No state refresh or operation is started, so the new
		/// packages take part from the next call onward.
		/// </summary>
		public void AddLibraries(List<LibraryVO> _libraryVOs)
		{
			if (m_LibraryVOs == null)
			{
				// Stores the caller's list itself when no list is held yet, so later appends also
				// change that list.
				m_LibraryVOs = _libraryVOs;
			}
			else
			{
				m_LibraryVOs.AddRange(_libraryVOs);
			}

			if (m_PackageHandles != null)
			{
				UpdatePackageHandles(_libraryVOs);
			}
		}
	}
}
