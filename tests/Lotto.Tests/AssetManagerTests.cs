/*
 * AssetManager loading is checked inside a FrameworkTestScope that is disposed after each test. A
 * built-in package is loaded from resources. An external package is downloaded from a local
 * TestHttpServer, cached with an MD5 check, loaded, unloaded and loaded again from the cache. The
 * external bundle is a zip built in memory, and its MD5 is written into the library data so the
 * cache can verify the download.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Altetia.AssetManagement;
using Altetia.Util;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class AssetManagerTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();

        public void Dispose()
        {
            m_Scope.Dispose();
        }

        /// <summary>
        /// The handler is attached before LoadIntoMemory is called, so a completion raised during
        /// the call is not missed; the result is false if it hasn't completed within five seconds.
        /// </summary>
        private static bool LoadIntoMemory(LibraryHandle _handle)
        {
            bool loaded = false;
            _handle.OnLoadIntoMemoryComplete += (_s, _e) => loaded = true;
            _handle.LoadIntoMemory();
            return StandInPlayer.RunUntil(() => loaded, 5f);
        }

        /// <summary>
        /// Any exception counts as "not there", so this can be polled while an unload takes effect.
        /// </summary>
        private static bool HasAsset(string _key)
        {
            try
            {
                return AssetManager.Instance.CreateUnmanagedComponent<FrameworkTestView>(_key) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [Fact]
        public void BuiltInPackageInstantiatesAPrefabFromResources()
        {
            FrameworkTestScope.InitAssets();
            LibraryHandle handle = LibraryHandle.Create("BuiltIn", "LibraryTestBuiltIn");

            Assert.True(LoadIntoMemory(handle));
            FrameworkTestView view = AssetManager.Instance.CreateUnmanagedComponent<FrameworkTestView>("TestView.prefab");
            Assert.NotNull(view);
            Assert.Equal("TestView", view.name);
        }

        [Fact]
        public void ExternalPackageIsDownloadedCachedLoadedAndUnloaded()
        {
            byte[] bundle;
            using (var zip = new MemoryStream())
            {
                // The archive is disposed before ToArray, so the zip's central directory has been
                // written; ToArray still works on the MemoryStream after the archive has closed
                // it.
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Create))
                using (var entry = new StreamWriter(archive.CreateEntry("TestBundleView.prefab.json").Open()))
                {
                    entry.Write("{\"components\": [\"Lotto.Tests.FrameworkTestView\"]}");
                }
                bundle = zip.ToArray();
            }
            // This hash is set on the package at 368 and passed to IsFileInCache at 380, so the
            // cache can check the bytes it stored.
            string md5 = MD5Util.MD5HashToHexString(bundle);
            string requested = null;
            // The static expiration is saved here and restored in finally, since it is shared with
            // every other test.
            float memoryExpiration = PackageHandle.MEMORY_EXPIRATION_SECONDS;
            // Every request gets the same 200 reply with the bundle, and only the last URL is
            // kept, so the request count at 391 is what shows the cache was used.
            using (var server = new TestHttpServer((_n, _c) => { requested = _c.Request.RawUrl; TestHttpServer.Reply(_c, 200, bundle); }))
            {
                try
                {
                    // The expiration is shortened only for this test.
                    PackageHandle.MEMORY_EXPIRATION_SECONDS = 0.1f;
                    FrameworkTestScope.InitAssets();
                    AssetManager assets = AssetManager.Instance;
                    assets.GetLibraryVO("LibraryTestExternal").Packages["PackageCommon"].AssetBundle.MD5 = md5;
                    assets.SetDefaultLibraryAssetBundlesURL(server.BaseURL + "bundles/");
                    LibraryHandle handle = LibraryHandle.Create("External", "LibraryTestBuiltIn", "LibraryTestExternal");

                    // The built-in package is IN_MEMORY but the external one is NONE, the lowest.
                    Assert.Throws<Exception>(() => handle.LoadIntoMemory());

                    bool downloaded = false;
                    handle.OnDownloadToDiskComplete += (_s, _e) => downloaded = true;
                    handle.DownloadToDisk();
                    Assert.True(StandInPlayer.RunUntil(() => downloaded, 10f));
                    // The requested URL carries a "_3" suffix that the cache item name at 380
                    // lacks.
                    Assert.Equal("/bundles/LibraryTestExternal_PackageCommon_ANDROID_3.unity3d", requested);
                    Assert.True(assets.CacheManager.IsFileInCache("CG_AssetBundles", "LibraryTestExternal_PackageCommon_ANDROID.unity3d", true, md5));

                    Assert.True(LoadIntoMemory(handle));
                    Assert.True(HasAsset("TestBundleView.prefab"));

                    handle.UnloadFromMemory();
                    Assert.True(StandInPlayer.RunUntil(() => !HasAsset("TestBundleView.prefab"), 5f));

                    // The bundle file was closed, so it opens again from the cache.
                    Assert.True(LoadIntoMemory(handle));
                    Assert.True(HasAsset("TestBundleView.prefab"));
                    // Exactly one request in total: the second load read the bundle from the
                    // cache.
                    Assert.Equal(1, server.RequestCount);
                }
                finally
                {
                    PackageHandle.MEMORY_EXPIRATION_SECONDS = memoryExpiration;
                }
            }
        }
    }
}
