/*
 * Keeps a disk cache of byte files split into named groups, each with its own size limit, default
 * expiry and optional MD5 check. Public calls only check arguments, update item records and queue
 * items. HandleOnUpdate, driven by the asset manager's update handle, turns each queue into one
 * disk command at a time, moving items from a pending list to a matching in-flight list. When a
 * command completes, its handler reports to each item's callbacks, marks the items' groups dirty
 * and writes each dirty group's JSON index to a .dat file next to the group's folder.
 * InitCacheGroup must be called for a group before any other call names it, or those calls throw.
 */
namespace Altetia.Caching {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using UnityEngine;
    using Altetia.Core;
    using Altetia.AssetManagement;
    using Altetia.Data;
    using Altetia.Util;
    using Altetia.DelayedExecution;

    public class CacheManager : KAbstractDisposable {

        /// <summary>
        /// Root folder under Application.persistentDataPath, set by the constructor.
        /// CacheGroupVO.AddItem also reads it to build item paths, so a manager must exist before
        /// any group gains items.
        /// </summary>
        internal static string sz_CacheFolder;
        private const string CACHE_FOLDER = "/AltetiaCache";
        private const string CACHE_GROUP_EXTENSION = ".dat";
        private const string ERROR_REASON_FILE_NOT_IN_CACHE_GROUP = "File not in cache group";
        private const string ERROR_REASON_FILE_MD5_DOESNT_MATCH   = "File MD5 doesn't match";
        private const string ERROR_REASON_FILE_HAS_NO_BYTES       = "File has no bytes";
        /// <summary>
        /// Registered groups by ID. Removing an entry here is what stops SaveDirtyGroupVOsToDisk
        /// from writing that group again.
        /// </summary>
        private Dictionary<string, CacheGroupVO> m_CacheGroupVOs;
        /// <summary>
        /// The pending lists gather requests between updates. The matching "being" lists hold the
        /// batch of the running command, so its completion handler knows which items to report to.
        /// </summary>
        private List<CacheItemVO> m_PendingItemsToLoad;
        private List<CacheItemVO> m_ItemsBeingLoaded;
        private List<CacheItemVO> m_PendingItemsToDelete;
        private List<CacheItemVO> m_ItemsBeingDeleted;
        private List<CacheItemVO> m_PendingItemsToSave;
        private List<CacheItemVO> m_ItemsBeingSaved;
        private List<string> m_PendingGroupFilesToBeDeleted;
        /// <summary>
        /// Groups whose index must be rewritten; filled by the completion handlers and emptied by
        /// SaveDirtyGroupVOsToDisk.
        /// </summary>
        private HashSet<CacheGroupVO> m_DirtyCacheGroups;
        private UpdateHandle m_UpdateHandle;
        private LoadFilesFromDiskCommand m_LoadFilesFromDiskCommand;
        private DeleteFilesOrFoldersFromDiskCommand m_DeleteFilesOrFoldersFromDiskCommand;
        private SaveFilesToDiskCommand m_SaveFilesToDiskCommand;
        private DeleteFilesOrFoldersFromDiskCommand m_DeleteGroupFromDiskCommand;

        /// <summary>
        /// Subscribes to AssetManager's shared update handle. All queued disk work starts from
        /// HandleOnUpdate, so nothing is read, written or deleted until that handle ticks.
        /// </summary>
        public CacheManager() {
            sz_CacheFolder = Application.persistentDataPath + CACHE_FOLDER;
            m_PendingItemsToLoad  = new List<CacheItemVO>();
            m_ItemsBeingLoaded    = new List<CacheItemVO>();
            m_PendingItemsToDelete= new List<CacheItemVO>();
            m_ItemsBeingDeleted   = new List<CacheItemVO>();
            m_PendingItemsToSave  = new List<CacheItemVO>();
            m_ItemsBeingSaved     = new List<CacheItemVO>();
            m_DirtyCacheGroups    = new HashSet<CacheGroupVO>();
            m_PendingGroupFilesToBeDeleted = new List<string>();
            m_CacheGroupVOs       = new Dictionary<string, CacheGroupVO>();
            m_UpdateHandle = AssetManager.Instance.UpdateHandle;
            m_UpdateHandle.OnUpdate += HandleOnUpdate;
        }

        /// <summary>
        /// Writes dirty group indexes first, while the collections still exist, then drops the
        /// queues, disposes any running commands and unsubscribes from updates.
        /// </summary>
        protected override void DisposeSelf() {
            if (m_DirtyCacheGroups != null) {
                SaveDirtyGroupVOsToDisk();
                m_DirtyCacheGroups = null;
            }
            if (m_PendingItemsToLoad != null) {
                m_PendingItemsToLoad.Clear();
                m_PendingItemsToLoad = null;
            }
            if (m_ItemsBeingLoaded != null) {
                m_ItemsBeingLoaded.Clear();
                m_ItemsBeingLoaded = null;
            }
            if (m_PendingItemsToDelete != null) {
                m_PendingItemsToDelete.Clear();
                m_PendingItemsToDelete = null;
            }
            if (m_ItemsBeingDeleted != null) {
                m_ItemsBeingDeleted.Clear();
                m_ItemsBeingDeleted = null;
            }
            if (m_PendingGroupFilesToBeDeleted != null) {
                m_PendingGroupFilesToBeDeleted.Clear();
                m_PendingGroupFilesToBeDeleted = null;
            }
            if (m_LoadFilesFromDiskCommand != null) {
                m_LoadFilesFromDiskCommand.Dispose();
                m_LoadFilesFromDiskCommand = null;
            }
            if (m_DeleteFilesOrFoldersFromDiskCommand != null) {
                m_DeleteFilesOrFoldersFromDiskCommand.Dispose();
                m_DeleteFilesOrFoldersFromDiskCommand = null;
            }
            if (m_SaveFilesToDiskCommand != null) {
                m_SaveFilesToDiskCommand.OnComplete -= HandleSaveFilesFromDiskCommandComplete;
                m_SaveFilesToDiskCommand.Dispose();
                m_SaveFilesToDiskCommand = null;
            }
            if (m_DeleteGroupFromDiskCommand != null) {
                m_DeleteGroupFromDiskCommand.Dispose();
                m_DeleteGroupFromDiskCommand = null;
            }
            if (m_UpdateHandle != null) {
                m_UpdateHandle.OnUpdate -= HandleOnUpdate;
                m_UpdateHandle = null;
            }

            base.DisposeSelf();
        }

        /// <summary>
        /// Size limit, expiry and MD5 flag come from the arguments on every call, since only the
        /// item map is stored in the .dat file. ID is set before deserializing because AddItem
        /// builds each restored item's DiskFilePath from it. A missing or unreadable file leaves
        /// the group empty. ValidateCacheGroup then queues deletion of expired and over-budget
        /// items.
        /// </summary>
        public void InitCacheGroup(string _groupID, long _maxBytesTotal, TimeSpan _defaultExpiry, bool _expectsMD5Verification) {
            ExceptionCheckDoesGroupAlreadyExist(_groupID);
            CacheGroupVO groupVO = new CacheGroupVO();
            string data = GetGroupVODataFromDisk(_groupID);
            groupVO.ID = _groupID;
            groupVO.MaxBytesTotal = _maxBytesTotal;
            groupVO.DefaultExpiry = _defaultExpiry;
            groupVO.ExpectsMD5Verification = _expectsMD5Verification;
            if (!string.IsNullOrEmpty(data)) {
                groupVO.Serialization.DeserializeFromJSONString(data);
            }
            m_CacheGroupVOs.Add(_groupID, groupVO);
            ValidateCacheGroup(_groupID);
        }

        /// <summary>
        /// The .dat index and the group folder are queued for removal on the next update, but the
        /// group is unregistered at once. Later calls with this ID throw until it is initialised
        /// again.
        /// </summary>
        public void DeleteCacheGroup(string _groupID) {
            ExceptionCheckDoesGroupNotExist(_groupID);
            string groupVOFilePath = GetCacheGroupVOFilePath(_groupID);
            string groupFolderPath = GetCacheGroupVOFolderPath(_groupID);
            m_PendingGroupFilesToBeDeleted.Add(groupVOFilePath);
            m_PendingGroupFilesToBeDeleted.Add(groupFolderPath);
            m_CacheGroupVOs.Remove(_groupID);
        }

        /// <summary>
        /// Without _shouldCheckForLatestMD5, or for a group that does not expect MD5 verification,
        /// only item registration and the file's presence on disk decide the result.
        /// </summary>
        public bool IsFileInCache(string _groupID, string _itemID, bool _shouldCheckForLatestMD5 = false, string _expectedMD5 = null) {
            ExceptionCheckDoesGroupNotExist(_groupID);
            CacheGroupVO groupVO = m_CacheGroupVOs[_groupID];
            if (!groupVO.ContainsItem(_itemID)) {
                return false;
            }
            CacheItemVO itemVO = groupVO.GetItem(_itemID);
            if (_shouldCheckForLatestMD5 && groupVO.ExpectsMD5Verification && itemVO.MD5 != _expectedMD5) {
                return false;
            }
            return File.Exists(itemVO.DiskFilePath);
        }

        /// <summary>
        /// Throws when the item is not registered. The returned path is not checked for existence
        /// on disk.
        /// </summary>
        public string GetAbsolutePathToFileInCache(string _groupID, string _itemID) {
            ExceptionCheckDoesGroupNotExist(_groupID);
            CacheGroupVO groupVO = m_CacheGroupVOs[_groupID];
            ExceptionCheckIsItemInGroup(groupVO, _itemID);
            CacheItemVO itemVO = groupVO.GetItem(_itemID);
            return itemVO.DiskFilePath;
        }

        /// <summary>
        /// Failures are reported one frame later through CallLaterFrames, so even failure callbacks
        /// arrive after this method returns. In an MD5-checking group, a mismatch also queues the
        /// cached file for deletion. Passing no _expectedMD5 while an MD5 is stored counts as a
        /// mismatch.
        /// </summary>
        public void LoadFileFromCache(string _groupID, string _itemID, Action<bool, byte[], string> _onLoadedFromCache, string _expectedMD5 = null) {
            ExceptionCheckDoesGroupNotExist(_groupID);
            CacheGroupVO groupVO = m_CacheGroupVOs[_groupID];
            if (!groupVO.ContainsItem(_itemID)) {
                m_UpdateHandle.CallLaterFrames(1, delegate {
                    _onLoadedFromCache(false, null, ERROR_REASON_FILE_NOT_IN_CACHE_GROUP);
                });
                return;
            }
            CacheItemVO itemVO = groupVO.GetItem(_itemID);
            if (groupVO.ExpectsMD5Verification && itemVO.MD5 != _expectedMD5) {
                QueueFileToBeDeletedFromCache(itemVO);
                m_UpdateHandle.CallLaterFrames(1, delegate {
                    _onLoadedFromCache(false, null, ERROR_REASON_FILE_MD5_DOESNT_MATCH);
                });
                return;
            }
            // Reading counts as use: the expiry restarts from now, and the load completion marks
            // the group dirty so the new date reaches the index file.
            UpdateItemExpiry(groupVO, itemVO);
            // Callbacks are added with +=, so loads of one item in the same batch share one
            // completion. Handlers are cleared once they have been called.
            itemVO.OnLoadedFromCache += _onLoadedFromCache;
            QueueFileToBeLoadedFromCache(itemVO);
        }

        /// <summary>
        /// Null or empty bytes fail one frame later. An existing item is reused, so a second save
        /// before the first batch starts replaces FileBytesToBeSaved, and both callbacks then run
        /// from one completion.
        /// </summary>
        public void SaveFileToCache(string _groupID, string _itemID, byte[] _bytes, Action<bool, string> _onSavedToCache) {
            ExceptionCheckDoesGroupNotExist(_groupID);
            CacheGroupVO groupVO = m_CacheGroupVOs[_groupID];
            if (_bytes == null || _bytes.LongLength == 0) {
                m_UpdateHandle.CallLaterFrames(1, delegate {
                    _onSavedToCache(false, ERROR_REASON_FILE_HAS_NO_BYTES);
                });
                return;
            }
            CacheItemVO itemVO = null;
            if (groupVO.ContainsItem(_itemID)) {
                itemVO = groupVO.GetItem(_itemID);
            }
            else {
                itemVO = new CacheItemVO();
                itemVO.ID = _itemID;
                // AddItem runs while BytesTotal is still zero and assigns DiskFilePath from the
                // group and item IDs.
                groupVO.AddItem(itemVO);
            }
            itemVO.FileBytesToBeSaved = _bytes;
            itemVO.BytesTotal = _bytes.LongLength;
            // The MD5 is recorded only for groups that expect verification; LoadFileFromCache
            // later compares it with the caller's expected hash.
            if (groupVO.ExpectsMD5Verification) {
                itemVO.MD5 = MD5Util.MD5HashToHexString(_bytes);
            }
            UpdateItemExpiry(groupVO, itemVO);
            itemVO.OnSavedToCache += _onSavedToCache;
            QueueFileToBeSavedToCache(itemVO);
        }

        /// <summary>
        /// The item stays registered until the delete command completes. It is then removed from
        /// its group whether or not the delete succeeded.
        /// </summary>
        public void DeleteFileFromCache(string _groupID, string _itemID, Action<bool, string> _onDeletedFromCache) {
            ExceptionCheckDoesGroupNotExist(_groupID);
            CacheGroupVO groupVO = m_CacheGroupVOs[_groupID];
            if (!groupVO.ContainsItem(_itemID)) {
                m_UpdateHandle.CallLaterFrames(1, delegate {
                    _onDeletedFromCache(false, ERROR_REASON_FILE_NOT_IN_CACHE_GROUP);
                });
                return;
            }
            CacheItemVO itemVO = groupVO.GetItem(_itemID);
            itemVO.OnDeletedFromCache += _onDeletedFromCache;
            QueueFileToBeDeletedFromCache(itemVO);
        }

        /// <summary>
        /// Walks items in rising expiry order. It queues deletion of each expired item, then of the
        /// soonest-expiring items while the running total exceeds MaxBytesTotal, where -1 means no
        /// limit. It stops at the first item that is neither. For example, with a limit of 100 and
        /// items A (40 bytes, expired), B (50) and C (30), the total is 120: A is queued, the total
        /// drops to 80, B fits the budget, and the loop ends.
        /// </summary>
        public void ValidateCacheGroup(string _groupID) {
            ExceptionCheckDoesGroupNotExist(_groupID);
            CacheGroupVO groupVO = m_CacheGroupVOs[_groupID];
            // A local copy of the total, lowered as items are queued, because the group's own
            // total only drops when the delete completes.
            long totalCachedBytes = groupVO.CurrentBytesTotal;
            List<CacheItemVO> itemVOs = groupVO.GetDateSortedItems();
            CacheItemVO itemVO;
            DateTime currentUTCDate = DateTime.UtcNow;
            int itemCount = itemVOs.Count;
            for (int i=0; i < itemCount; i++) {
                itemVO = itemVOs[i];
                if (currentUTCDate >= itemVO.UTCExpiryDate) {
                    QueueFileToBeDeletedFromCache(itemVO);
                    totalCachedBytes -= itemVO.BytesTotal;
                    continue;
                }
                if (groupVO.MaxBytesTotal != -1 && totalCachedBytes > groupVO.MaxBytesTotal) {
                    QueueFileToBeDeletedFromCache(itemVO);
                    totalCachedBytes -= itemVO.BytesTotal;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Safe to enumerate the dictionary here because ValidateCacheGroup only queues deletions
        /// and never adds or removes groups.
        /// </summary>
        public void ValidateCache() {
            foreach (var pair in m_CacheGroupVOs) {
                ValidateCacheGroup(pair.Value.ID);
            }
        }

        /// <summary>
        /// The queue helpers only append. Duplicates are allowed, and one item may sit in several
        /// queues at once.
        /// </summary>
        private void QueueFileToBeLoadedFromCache(CacheItemVO _itemVO) {
            m_PendingItemsToLoad.Add(_itemVO);
        }

        private void QueueFileToBeSavedToCache(CacheItemVO _itemVO) {
            m_PendingItemsToSave.Add(_itemVO);
        }

        private void QueueFileToBeDeletedFromCache(CacheItemVO _itemVO) {
            m_PendingItemsToDelete.Add(_itemVO);
        }

        /// <summary>
        /// On each update, each of the four queues (loads, item deletes, saves, group deletes)
        /// starts a batch only when its own command slot is empty. The matching completion handler
        /// empties the slot, so requests arriving in the meantime wait for a later update.
        /// </summary>
        private void HandleOnUpdate(object sender, EventArgs e) {
            int pendingItemCount;
            if (m_LoadFilesFromDiskCommand == null) {
                pendingItemCount = m_PendingItemsToLoad.Count;
                if (pendingItemCount > 0) {
                    int i;
                    List<string> filePaths = new List<string>();
                    for (i=0; i < pendingItemCount; i++) {
                        CacheItemVO itemVO = m_PendingItemsToLoad[i];
                        m_ItemsBeingLoaded.Add(itemVO);
                        filePaths.Add(itemVO.DiskFilePath);
                    }
                    // Clearing before Execute means any item queued while the command runs stays
                    // in the pending list for the next batch.
                    m_PendingItemsToLoad.Clear();
                    m_LoadFilesFromDiskCommand = new LoadFilesFromDiskCommand(filePaths);
                    m_LoadFilesFromDiskCommand.OnComplete += HandleLoadFilesFromDiskCommandComplete;
                    m_LoadFilesFromDiskCommand.Execute();
                }
            }
            if (m_DeleteFilesOrFoldersFromDiskCommand == null) {
                pendingItemCount = m_PendingItemsToDelete.Count;
                if (pendingItemCount > 0) {
                    int i;
                    List<string> filePaths = new List<string>();
                    for (i=0; i < pendingItemCount; i++) {
                        CacheItemVO itemVO = m_PendingItemsToDelete[i];
                        m_ItemsBeingDeleted.Add(itemVO);
                        filePaths.Add(itemVO.DiskFilePath);
                    }
                    m_PendingItemsToDelete.Clear();
                    m_DeleteFilesOrFoldersFromDiskCommand = new DeleteFilesOrFoldersFromDiskCommand(filePaths);
                    m_DeleteFilesOrFoldersFromDiskCommand.OnComplete += HandleDeleteFilesFromDiskCommandComplete;
                    m_DeleteFilesOrFoldersFromDiskCommand.Execute();
                }
            }
            if (m_SaveFilesToDiskCommand == null) {
                pendingItemCount = m_PendingItemsToSave.Count;
                if (pendingItemCount > 0) {
                    int i;
                    // Maps each disk path to the bytes the save command writes there.
                    Dictionary<string, byte[]> filePathsFileBytes = new Dictionary<string, byte[]>();
                    for (i=0; i < pendingItemCount; i++) {
                        CacheItemVO itemVO = m_PendingItemsToSave[i];
                        // An item queued twice before a batch starts shares one path, so it is
                        // added once.
                        if (filePathsFileBytes.ContainsKey(itemVO.DiskFilePath)) {
                            continue;
                        }
                        m_ItemsBeingSaved.Add(itemVO);
                        filePathsFileBytes.Add(itemVO.DiskFilePath, itemVO.FileBytesToBeSaved);
                    }
                    m_PendingItemsToSave.Clear();
                    m_SaveFilesToDiskCommand = new SaveFilesToDiskCommand(filePathsFileBytes);
                    m_SaveFilesToDiskCommand.OnComplete += HandleSaveFilesFromDiskCommandComplete;
                    m_SaveFilesToDiskCommand.Execute();
                }
            }
            // The pending paths are copied into an array so the list can keep taking new group
            // deletions while this command runs.
            if (m_DeleteGroupFromDiskCommand == null) {
                pendingItemCount = m_PendingGroupFilesToBeDeleted.Count;
                if (pendingItemCount > 0) {
                    string[] paths = new string[pendingItemCount];
                    m_PendingGroupFilesToBeDeleted.CopyTo(paths);
                    m_PendingGroupFilesToBeDeleted.Clear();
                    m_DeleteGroupFromDiskCommand = new DeleteFilesOrFoldersFromDiskCommand(paths);
                    m_DeleteGroupFromDiskCommand.OnComplete += HandleDeleteGroupFilesFromDiskComplete;
                    m_DeleteGroupFromDiskCommand.Execute();
                }
            }
        }

        /// <summary>
        /// Only frees the slot: group deletions call no item callbacks and mark no group dirty.
        /// </summary>
        private void HandleDeleteGroupFilesFromDiskComplete(object sender, EventArgs e) {
            m_DeleteGroupFromDiskCommand.Dispose();
            m_DeleteGroupFromDiskCommand = null;
        }

        /// <summary>
        /// Every item in the batch gets the command's single success flag and exception text, which
        /// is empty when there is none; bytes are looked up by each item's path. The callback is
        /// taken and cleared before it runs, so a callback that loads again attaches to a fresh
        /// request. Groups are marked dirty because the request updated each item's expiry.
        /// </summary>
        private void HandleLoadFilesFromDiskCommandComplete(object sender, EventArgs e) {
            int i;
            int itemCount = m_ItemsBeingLoaded.Count;
            bool wasSuccessful = m_LoadFilesFromDiskCommand.WasSuccessful;
            for (i=0; i < itemCount; i++) {
                CacheItemVO itemVO = m_ItemsBeingLoaded[i];
                byte[] fileBytes = m_LoadFilesFromDiskCommand.GetFileData(itemVO.DiskFilePath);
                Action<bool, byte[], string> onLoadedFromCache = itemVO.OnLoadedFromCache;
                itemVO.OnLoadedFromCache = null;
                if (onLoadedFromCache != null) {
                    string exception = m_LoadFilesFromDiskCommand.Exception != null ? m_LoadFilesFromDiskCommand.Exception.ToString() : string.Empty;
                    onLoadedFromCache(wasSuccessful, fileBytes, exception);
                }
                if (!m_DirtyCacheGroups.Contains(itemVO.Group)) {
                    m_DirtyCacheGroups.Add(itemVO.Group);
                }
            }
            m_ItemsBeingLoaded.Clear();
            m_LoadFilesFromDiskCommand.Dispose();
            m_LoadFilesFromDiskCommand = null;
            SaveDirtyGroupVOsToDisk();
        }

        /// <summary>
        /// Items are removed from their groups, lowering CurrentBytesTotal, whatever the batch
        /// result. The callbacks then get the shared flag and exception text.
        /// </summary>
        private void HandleDeleteFilesFromDiskCommandComplete(object sender, EventArgs e) {
            int i;
            int itemCount = m_ItemsBeingDeleted.Count;
            bool wasSuccessful = m_DeleteFilesOrFoldersFromDiskCommand.WasSuccessful;
            for (i=0; i < itemCount; i++) {
                CacheItemVO itemVO = m_ItemsBeingDeleted[i];
                itemVO.Group.RemoveItem(itemVO);
                if (itemVO.OnDeletedFromCache != null) {
                    string exception = m_DeleteFilesOrFoldersFromDiskCommand.Exception != null ? m_DeleteFilesOrFoldersFromDiskCommand.Exception.ToString() : string.Empty;
                    itemVO.OnDeletedFromCache(wasSuccessful, exception);
                }
                if (!m_DirtyCacheGroups.Contains(itemVO.Group)) {
                    m_DirtyCacheGroups.Add(itemVO.Group);
                }
            }
            m_ItemsBeingDeleted.Clear();
            m_DeleteFilesOrFoldersFromDiskCommand.Dispose();
            m_DeleteFilesOrFoldersFromDiskCommand = null;
            SaveDirtyGroupVOsToDisk();
        }

        /// <summary>
        /// Drops the manager's reference to the written bytes and reports the shared result to each
        /// item. It also marks the groups dirty so the new MD5, size and expiry reach the index
        /// file.
        /// </summary>
        private void HandleSaveFilesFromDiskCommandComplete(object sender, EventArgs e) {
            int i;
            int itemCount = m_ItemsBeingSaved.Count;
            bool wasSuccessful = m_SaveFilesToDiskCommand.WasSuccessful;
            for (i=0; i < itemCount; i++) {
                CacheItemVO itemVO = m_ItemsBeingSaved[i];
                itemVO.FileBytesToBeSaved = null;
                if (itemVO.OnSavedToCache != null) {
                    string exception = m_SaveFilesToDiskCommand.Exception != null ? m_SaveFilesToDiskCommand.Exception.ToString() : string.Empty;
                    itemVO.OnSavedToCache(wasSuccessful, exception);
                }
                if (!m_DirtyCacheGroups.Contains(itemVO.Group)) {
                    m_DirtyCacheGroups.Add(itemVO.Group);
                }
            }
            m_ItemsBeingSaved.Clear();
            m_SaveFilesToDiskCommand.Dispose();
            m_SaveFilesToDiskCommand = null;
            SaveDirtyGroupVOsToDisk();
        }

        /// <summary>
        /// Skips a dirty group that was deleted, or replaced by a new instance under the same ID,
        /// so a deleted group's .dat file is not written again. A failed write is only logged as a
        /// warning.
        /// </summary>
        private void SaveDirtyGroupVOsToDisk() {
            string filePath;
            foreach (CacheGroupVO groupVO in m_DirtyCacheGroups) {
                CacheGroupVO registeredGroupVO;
                if (!m_CacheGroupVOs.TryGetValue(groupVO.ID, out registeredGroupVO) || !ReferenceEquals(registeredGroupVO, groupVO)) {
                    continue;
                }
                filePath = GetCacheGroupVOFilePath(groupVO.ID);
                try {
                    File.WriteAllText(filePath, groupVO.Serialization.SerializeToJSONString());
                }
                catch (Exception e) {
                    string message = "[Cache Manager] - Error Trying to save GroupVO to Disk with ID " + groupVO.ID +
                                     ". Exception: " + e.ToString();
                    Debug.LogWarning(message);
                }
            }
            // The set is emptied even after a failed write, so such a group is rewritten only
            // after its next change.
            m_DirtyCacheGroups.Clear();
        }

        /// <summary>
        /// Index path is &lt;cache folder&gt;/&lt;group ID&gt;.dat, beside the folder that holds
        /// the group's item files.
        /// </summary>
        private string GetCacheGroupVOFilePath(string _groupID) {
            return sz_CacheFolder + "/" + _groupID + CACHE_GROUP_EXTENSION;
        }

        /// <summary>
        /// The trailing slash marks the folder that holds the &lt;cache folder&gt;/&lt;group
        /// ID&gt;/&lt;item ID&gt; files.
        /// </summary>
        private string GetCacheGroupVOFolderPath(string _groupID) {
            return sz_CacheFolder + "/" + _groupID + "/";
        }

        /// <summary>
        /// TimeSpan.MaxValue means never expire and maps to DateTime.MaxValue. Any smaller expiry
        /// is added to the current UTC time; for example, one day gives now plus 24 hours.
        /// </summary>
        private void UpdateItemExpiry(CacheGroupVO _groupVO, CacheItemVO _itemVO) {
            _itemVO.UTCExpiryDate = _groupVO.DefaultExpiry < TimeSpan.MaxValue ? DateTime.UtcNow + _groupVO.DefaultExpiry : DateTime.MaxValue;
        }

        private void ExceptionCheckDoesGroupAlreadyExist(string _groupID) {
            if (m_CacheGroupVOs.ContainsKey(_groupID)) {
                throw new Exception("[Cache Manager] - There is already a Cache Group with the ID " + _groupID);
            }
        }

        private void ExceptionCheckDoesGroupNotExist(string _groupID) {
            if (!m_CacheGroupVOs.ContainsKey(_groupID)) {
                throw new Exception("[Cache Manager] - No Cache Group with ID " + _groupID + " exists. Did you call InitCacheGroup?");
            }
        }

        private void ExceptionCheckIsItemInGroup(CacheGroupVO _groupVO, string _itemID) {
            if (!_groupVO.ContainsItem(_itemID)) {
                throw new Exception("[Cache Manager] - No Cache Item with ID " + _itemID + " in Group " + _groupVO.ID + " exists. Did you check IsFileInCache or save the file via SaveFileToCache first?");
            }
        }

        /// <summary>
        /// Returns null when the file is missing or reading fails. A failure is only logged, so
        /// InitCacheGroup starts with an empty group.
        /// </summary>
        private string GetGroupVODataFromDisk(string _groupID) {
            string filePath = GetCacheGroupVOFilePath(_groupID);
            string data = null;
            try {
                if (File.Exists(filePath)) {
                    data = File.ReadAllText(filePath);
                }
            }
            catch (Exception e) {
                string message = "[Cache Manager] - Error Trying to load GroupVO from Disk with ID " + _groupID +
                                 ". Exception: " + e.ToString();
                Debug.LogWarning(message);
            }
            return data;
        }
    }

}
