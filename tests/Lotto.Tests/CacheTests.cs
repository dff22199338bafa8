/*
 * CacheManager is checked through AssetManager.Instance inside a disposable FrameworkTestScope.
 * One test saves a file, reads it back with the right MD5, then loads it with a wrong one, which
 * must fail and delete it. The other shows that the cache index survives disposing the
 * AssetManager, and that an expired item is removed only when its group is validated.
 */
using System;
using System.IO;
using System.Text;
using Altetia.AssetManagement;
using Altetia.Caching;
using Altetia.Util;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class CacheTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();

        public void Dispose()
        {
            m_Scope.Dispose();
        }

        /// <summary>
        /// A nullable flag tells a callback that never came from one that reported failure; either
        /// case, or a timeout after five seconds, returns false.
        /// </summary>
        private static bool Save(CacheManager _cache, string _groupID, string _itemID, byte[] _bytes)
        {
            bool? saved = null;
            _cache.SaveFileToCache(_groupID, _itemID, _bytes, (_ok, _error) => saved = _ok);
            StandInPlayer.RunUntil(() => saved != null, 5f);
            return saved == true;
        }

        [Fact]
        public void SavedFileLoadsWithItsMD5AndIsRejectedAndDeletedOnAMismatch()
        {
            CacheManager cache = AssetManager.Instance.CacheManager;
            cache.InitCacheGroup("CG_Test", CachingConstants.MAX_BYTES_UNLIMITED, CachingConstants.NO_EXPIRY, true);
            byte[] bytes = Encoding.UTF8.GetBytes("cached bytes");
            string md5 = MD5Util.MD5HashToHexString(bytes);

            Assert.True(Save(cache, "CG_Test", "item", bytes));
            string path = cache.GetAbsolutePathToFileInCache("CG_Test", "item");
            Assert.Equal(bytes, File.ReadAllBytes(path));

            byte[] loaded = null;
            cache.LoadFileFromCache("CG_Test", "item", (_ok, _bytes, _error) => loaded = _bytes, md5);
            Assert.True(StandInPlayer.RunUntil(() => loaded != null, 5f));
            Assert.Equal(bytes, loaded);

            string reason = null;
            // A wrong MD5 must fail with the cache's own message and also remove the file.
            cache.LoadFileFromCache("CG_Test", "item", (_ok, _bytes, _error) => reason = _ok ? "loaded" : _error, "0123");
            // Both are awaited because the file may be deleted after the callback has fired.
            Assert.True(StandInPlayer.RunUntil(() => reason != null && !File.Exists(path), 5f));
            Assert.Equal("File MD5 doesn't match", reason);
            Assert.False(cache.IsFileInCache("CG_Test", "item"));
        }

        [Fact]
        public void IndexOutlivesTheManagerAndExpiredItemsAreDeleted()
        {
            AssetManager.Instance.CacheManager.InitCacheGroup("CG_Expiring", CachingConstants.MAX_BYTES_UNLIMITED, TimeSpan.FromSeconds(2), false);
            Assert.True(Save(AssetManager.Instance.CacheManager, "CG_Expiring", "item", new byte[] { 1, 2, 3 }));
            AssetManager.Instance.Dispose();

            // After Dispose, AssetManager.Instance gives a manager whose cache still lists the
            // item, so the index was kept on disk.
            CacheManager cache = AssetManager.Instance.CacheManager;
            cache.InitCacheGroup("CG_Expiring", CachingConstants.MAX_BYTES_UNLIMITED, TimeSpan.FromSeconds(2), false);
            Assert.True(cache.IsFileInCache("CG_Expiring", "item"));
            string path = cache.GetAbsolutePathToFileInCache("CG_Expiring", "item");

            // Running past the two-second expiry does not delete the file on its own; only
            // ValidateCacheGroup does.
            StandInPlayer.RunFor(2.1f);
            Assert.True(File.Exists(path));
            cache.ValidateCacheGroup("CG_Expiring");
            Assert.True(StandInPlayer.RunUntil(() => !File.Exists(path), 5f));
            Assert.False(cache.IsFileInCache("CG_Expiring", "item"));
        }
    }
}
