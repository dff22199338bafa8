/*
 * Deletes cached asset bundles named in the launch data. CacheClearMainBundles and
 * CacheClearPathBundles are comma-separated lists. Each trimmed, non-empty entry is primed as a
 * LibraryVO for deletion, registered with the AssetManager and collected into one LibraryHandle
 * that deletes them from disk. Start and completion are recorded as tracking events. The command
 * waits while offline, rechecking every 5 seconds, and always finishes through
 * HandleCacheClearingComplete, even when nothing was listed.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Util;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
    public class WipeCachedBundlesCommand : AbstractCommand
    {
        /// <summary>
        /// Lives from the start of deletion until its completion event and is released through
        /// DisposeHandle.
        /// </summary>
        private LibraryHandle m_LibraryHandle;

        // CONSTRUCTOR
		public WipeCachedBundlesCommand() : base()
		{
		}

        // DISPOSE
        protected override void DisposeSelf()
        {
            DisposeHandle();
            base.DisposeSelf();
        }

        private void DisposeHandle()
        {
            Janitor.SafeDispose(m_LibraryHandle);
        }

        // COMMAND
        protected override void ExecuteActual()
        {
            if (!InternetConnectionManager.Instance.IsConnectedToInternet)
            {
                InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
                return;
            }

            AppContent.Instance.TrackingManager.TrackEvent("CACHE_CLEARING_START", null, DRAVAVAN.Lotto.Data.TrackingConstants.SDK_LOTTO_SET);

            string mainBundlesToClear = AppContent.Instance.AppData.Launch.CacheClearMainBundles;
            if (string.IsNullOrEmpty(mainBundlesToClear))
            {
                // Normalizes null to empty so Split below needs no null check. Splitting an empty
                // string yields one empty entry, which the loop skips.
                mainBundlesToClear = string.Empty;
            }

            string pathBundlesToClear = AppContent.Instance.AppData.Launch.CacheClearPathBundles;
            if (string.IsNullOrEmpty(pathBundlesToClear))
            {
                pathBundlesToClear = string.Empty;
            }

            // Example: " a, ,b" splits into " a", " " and "b". Trimming gives "a", "" and "b", so
            // only "a" and "b" are queued.
            string[] mainBundles = mainBundlesToClear.Split(',');
            string[] pathBundles = pathBundlesToClear.Split(',');

            List<LibraryVO> libraryVosToDeleteFromDisk = new List<LibraryVO>();

            int i;
            int len = mainBundles.Length;
            for (i=0; i<len; ++i)
            {
                string bundleToClear = mainBundles[i].Trim();
                if (!string.IsNullOrEmpty(bundleToClear))
                {
                    LibraryVO libraryVO = AssetManagerUtil.PrimeLibraryVOForDeletion(bundleToClear);
                    libraryVosToDeleteFromDisk.Add(libraryVO);
                    // Each entry is registered before deletion starts. A name present in both
                    // lists is primed and added twice.
                    AssetManager.Instance.AddLibraryVO(libraryVO);
                }
            }

            len = pathBundles.Length;
            for (i=0; i<len; ++i)
            {
                string bundleToClear = pathBundles[i].Trim();
                if (!string.IsNullOrEmpty(bundleToClear))
                {
                    LibraryVO libraryVO = AssetManagerUtil.PrimeLibraryVOForDeletion(bundleToClear);
                    libraryVosToDeleteFromDisk.Add(libraryVO);
                    AssetManager.Instance.AddLibraryVO(libraryVO);
                }
            }

            if (libraryVosToDeleteFromDisk.Count > 0)
            {
                m_LibraryHandle = LibraryHandle.Create("Cache Clear", libraryVosToDeleteFromDisk);
                m_LibraryHandle.OnDeleteFromDiskComplete += HandleCacheClearingComplete;
                m_LibraryHandle.DeleteFromDisk();
            }
            else
            {
                // Called directly with nulls when both lists are empty, so the tracking and
                // completion path is the same either way.
                HandleCacheClearingComplete(null, null);
            }
        }

        // HANDLERS
        private void HandleCacheClearingComplete(object sender, EventArgs e)
        {
            AppContent.Instance.TrackingManager.TrackEvent("CACHE_CLEARING_COMPLETE", null, DRAVAVAN.Lotto.Data.TrackingConstants.SDK_LOTTO_SET);
            DisposeHandle();
            CompleteCommand();
        }
    }
}
