/*
 * Tests app flows on a bare TestAppContent: entering the app without a saved user, logging in from
 * a launch URL, and the lotto path check against a local HTTP server. The constructor builds the
 * app from a prefab, loads this suite's libraries into the AssetManager and attaches fresh
 * tracking, audio and content managers, because the test app's Init builds none. Dispose clears
 * any faked launch URL, then tears down the app and finally the scope.
 */
using System;
using System.Text;
using Altetia.Audio;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Content;
using Altetia.DeepLink;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Common.Tracking;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Manager;
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class GameFlowsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the scope's data folder and
        /// resets are in place before the app prefab is instantiated.
        /// </summary>
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();
        private readonly TestAppContent m_App;

        public GameFlowsTests()
        {
            GameObject prefab = Resources.Load<GameObject>("GameTests/TestAppContent");
            m_App = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<TestAppContent>();
            // Init runs on a later frame, so frames are stepped until InitCount is positive.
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
            LaunchURLUtil.ClearFakedLaunchURL();
            m_App.Dispose();
            m_Scope.Dispose();
        }

        [Fact]
        public void EnterIntoAppShowsTheLoginScreenToAPlayerWithNoLocalUser()
        {
            ContentGroup views = m_App.ContentManager.CreateNewContentGroup(ContentGroupDataVO.Create("UGUI VIEW"));
            m_App.ContentManager.CreateNewContentGroup(ContentGroupDataVO.Create("UGUI LOADER"));
            GenericLoaderController loader = m_App.GenericLoader = m_App.ContentManager.Show(new GenericLoaderController());
            // The loader content appears only after frames run, so the test waits for it before
            // entering.
            Assert.True(StandInPlayer.RunUntil(() => loader.GetContent<GenericLoaderContent>() != null, 5f));
            // An empty LocalUserVO is the no-local-user case, which must lead to the login view.
            m_App.PendingLocalLoadUserData = new LocalUserVO();

            var enter = new EnterIntoAppCommand();
            enter.Execute();

            // The command completes within Execute, but the login view still needs frames to
            // appear.
            Assert.Equal(CommandStateEnum.COMPLETE, enter.State);
            Assert.True(StandInPlayer.RunUntil(() => views.GetComponentInChildren<ViewLoginContent>() != null, 5f));
        }

        [Fact]
        public void LaunchURLMakesItsUserThePendingLoginAndQueuesItsPromoKey()
        {
            m_App.PendingLocalLoadUserData = new LocalUserVO();
            LaunchURLUtil.OverrideWithFakedLaunchURL("lotto://open?gmt=GMT-77&email=bo@example.com&promo-key=SPRING");

            var command = new HandleLaunchURLLoginCommand();
            command.Execute();

            Assert.Equal(CommandStateEnum.COMPLETE, command.State);
            // gmt becomes the UUID and email the email address, the source is set to LAUNCH_URL,
            // and the promo-key parameter is left pending.
            Assert.Equal("GMT-77", m_App.PendingLocalLoadUserData.UUID);
            Assert.Equal("bo@example.com", m_App.PendingLocalLoadUserData.EmailAddress);
            Assert.Equal(AutoLoginConstants.LAUNCH_URL, m_App.PendingLocalLoadUserData.Source);
            Assert.True(PromoUtil.IsPromoKeyPending());
        }

        [Fact]
        public void ClosedPathWithAPastPlayTimeIsCheckedAgainAfterAMinute()
        {
            m_App.AppData = new AppDataVO();
            m_App.UserData = new UserDataVO { UUID = "GMT-1" };
            m_App.PendingLocalLoadUserData = new LocalUserVO();
            // lottoPathActive false with a nextPlayTime of 1000 is the past play time in the
            // test's name, and timeOfDay "Daytime" must set IsDaytime.
            string reply = "{\"errorCode\":0,\"lottoPathActive\":false,\"timeOfDay\":\"Daytime\",\"nextPlayTime\":1000,\"powerPrizeValue\":2500.5}";
            string query = null;
            using (var server = new TestHttpServer((_n, _c) => { query = _c.Request.Url.PathAndQuery; TestHttpServer.Reply(_c, 200, Encoding.UTF8.GetBytes(reply)); }))
            {
                m_App.Environment = server.BaseURL;
                var manager = new LottoPathManager();
                int changes = 0;
                manager.OnAvailabilityChange += (_s, _e) => changes++;

                manager.CheckLottoPath();
                // Two calls back to back, yet the server counts only one request.
                manager.CheckLottoPath();
                Assert.True(StandInPlayer.RunUntil(() => changes > 0, 10f));

                Assert.StartsWith("/api/1.0/lotto/check-lotto-path", query);
                Assert.Contains("gmt=GMT-1", query);
                Assert.Equal(1, server.RequestCount);
                Assert.False(manager.IsPathActive);
                Assert.True(manager.IsDaytime);
                Assert.Equal(2500.5, manager.PowerPrizeAmount);
                // A past play time is checked again after a minute; the range of 55 to 60 allows
                // for the time spent since the reply.
                Assert.InRange(manager.SecondsUntilCanPlay, 55f, 60f);
            }
        }
    }
}
