/*
 * Instantiates a test application prefab from Resources and waits up to five seconds for it to
 * report initialised. Once it has, one of its libraries must already be registered, with a package
 * of built-in type. The shared test scope is disposed after each test.
 */
using System;
using Altetia.AssetManagement;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class KApplicationTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();

        public void Dispose()
        {
            m_Scope.Dispose();
        }

        [Fact]
        public void ApplicationLoadsItsPersistentLibrariesBeforeInit()
        {
            GameObject prefab = Resources.Load<GameObject>("FrameworkTests/TestApplication");
            var application = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<FrameworkTestApplication>();

            Assert.False(application.IsInitialised);
            Assert.True(StandInPlayer.RunUntil(() => application.IsInitialised, 5f));
            Assert.Equal(AssetPackageTypeEnum.BUILT_IN, AssetManager.Instance.GetLibraryVO("LibraryProcessedPrefabs").Packages["PackageKInternal"].Type);
        }
    }
}
