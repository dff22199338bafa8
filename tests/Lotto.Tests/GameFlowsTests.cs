using System;
using Altetia.Audio;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Content;
using DRAVAVAN.Common.Tracking;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class GameFlowsTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();
        private readonly TestAppContent m_App;

        public GameFlowsTests()
        {
            GameObject prefab = Resources.Load<GameObject>("GameTests/TestAppContent");
            m_App = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<TestAppContent>();
            Assert.True(StandInPlayer.RunUntil(() => m_App.IsInitialised, 5f));

            var libraries = new AggregateLibrariesVO();
            libraries.Serialization.DeserializeFromJSONString(Resources.Load<TextAsset>("GameFlowsTests/Libraries").text);
            AssetManager.Instance.AddAggregateLibrariesVO(libraries);

            m_App.TrackingManager = new TrackingManager();
            m_App.AudioManager = new AudioManager();
            m_App.ContentManager = new ContentManager();
        }

        public void Dispose()
        {
            m_App.Dispose();
            m_Scope.Dispose();
        }

        [Fact]
        public void EnterIntoAppShowsTheLoginScreenToAPlayerWithNoLocalUser()
        {
            ContentGroup views = m_App.ContentManager.CreateNewContentGroup(ContentGroupDataVO.Create("UGUI VIEW"));
            m_App.ContentManager.CreateNewContentGroup(ContentGroupDataVO.Create("UGUI LOADER"));
            GenericLoaderController loader = m_App.GenericLoader = m_App.ContentManager.Show(new GenericLoaderController());
            Assert.True(StandInPlayer.RunUntil(() => loader.GetContent<GenericLoaderContent>() != null, 5f));
            m_App.PendingLocalLoadUserData = new LocalUserVO();

            var enter = new EnterIntoAppCommand();
            enter.Execute();

            Assert.Equal(CommandStateEnum.COMPLETE, enter.State);
            Assert.True(StandInPlayer.RunUntil(() => views.GetComponentInChildren<ViewLoginContent>() != null, 5f));
        }
    }
}
