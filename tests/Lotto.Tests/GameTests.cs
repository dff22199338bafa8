/*
 * Tests the lotto app's own commands and services on a bare TestAppContent. It covers the local
 * user file saved encrypted and loaded back, the encrypted app config reply parsed into AppDataVO
 * with its lookups linked, and the generic and fatal error screens. Each test gets a fresh scope
 * and app. Commands run by stepping frames until they are COMPLETE, and HTTP replies come from a
 * TestHttpServer whose base URL is set as the app's Environment.
 */
using System;
using System.Text;
using Altetia.Command;
using Altetia.Content;
using DRAVAVAN.Common.Tracking;
using DRAVAVAN.Lotto;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class GameTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();
        private readonly TestAppContent m_App;

        public GameTests()
        {
            GameObject prefab = Resources.Load<GameObject>("GameTests/TestAppContent");
            m_App = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<TestAppContent>();
            Assert.True(StandInPlayer.RunUntil(() => m_App.IsInitialised, 5f));
            m_App.TrackingManager = new TrackingManager();
        }

        public void Dispose()
        {
            m_App.Dispose();
            m_Scope.Dispose();
        }

        /// <summary>
        /// Unlike the file command helper, this does not require EXECUTING after Execute, so a
        /// command that completes at once also passes. It fails after 5 s without COMPLETE.
        /// </summary>
        private static void Run(AbstractCommand _command)
        {
            _command.Execute();
            Assert.True(StandInPlayer.RunUntil(() => _command.State == CommandStateEnum.COMPLETE, 5f));
        }

        [Fact]
        public void LocalUserIsSavedEncryptedAndLoadedBack()
        {
            LocalUserVO user = new LocalUserVO();
            user.UUID = "GMT-1";
            user.EmailAddress = "ann@example.com";
            user.FullName = "Ann Lee";
            user.UserType = (int)DRAVAVANUserType.P11;
            user.AuthTicket = "TICKET";
            // The ticket is acquired now, the config's AuthTicketExpiration is 60, and the loaded
            // user below must still carry the ticket.
            user.AuthTicketAcquiredTime = DateTime.UtcNow.Ticks;
            m_App.AppData = new AppDataVO { Config = new AppConfigVO { AuthTicketExpiration = 60f } };
            m_App.PendingLocalLoadUserData = user;

            var save = new SaveLocalUserDataCommand();
            Run(save);
            Assert.True(save.WasSuccessful);
            // Reads the raw file at the app's local user path. The email must not appear in it as
            // UTF-8 text, which shows the user is not stored as plain text.
            byte[] saved = System.IO.File.ReadAllBytes(m_App.GetLocalUserDataFilePath());
            Assert.DoesNotContain("ann@example.com", Encoding.UTF8.GetString(saved));

            // Cleared so that the loaded value can only come from the file.
            m_App.PendingLocalLoadUserData = null;
            Run(new LoadLocalUserDataCommand());

            LocalUserVO loaded = m_App.PendingLocalLoadUserData;
            // A new instance, so the data really went through the file.
            Assert.NotSame(user, loaded);
            Assert.Equal("GMT-1", loaded.UUID);
            Assert.Equal("ann@example.com", loaded.EmailAddress);
            // FirstName was never set; the loaded user derives it as the first word of FullName.
            Assert.Equal("Ann", loaded.FirstName);
            Assert.Equal((int)DRAVAVANUserType.P11, loaded.UserType);
            Assert.Equal("TICKET", loaded.AuthTicket);
        }

        [Fact]
        public void AppConfigReplyIsDecryptedAndParsed()
        {
            // The keys exercise the mapping: "response.encryption" becomes ResponseEncryption and
            // "MinAppVersionAndroid" becomes MinAppVersion. The theme, its collection set and the
            // set's item are nested, so the lookups must link them.
            string json = "{\"errorCode\":0,\"launch\":{\"RequestEncryption\":true,\"response.encryption\":true,\"MinAppVersionAndroid\":\"1.2\"},"
                + "\"config\":{\"tutorialEnabled\":true,\"powerPrizeDrawDay\":3,\"dailyRewardTokenBonus\":[0,100,200],\"placements\":{\"level_up\":\"tapjoy\"}},"
                + "\"copy\":{\"CP_404ErrorHeader\":\"Not found\"},"
                + "\"gamePlayBlastMode\":{\"BallTotal\":40,\"themes\":[{\"id\":\"T1\",\"name\":\"Gold\",\"balloonColors\":\"red\",\"collectionSet\":{\"id\":\"S1\",\"awardAmount\":500,\"items\":[{\"id\":\"I1\"}]}}]}}";
            // Encrypted with ServerConstants.RESPONSE_DECRYPT in ECB mode, then Base64 encoded
            // with the trailing "=" padding removed, so the service must accept unpadded Base64.
            string body = Convert.ToBase64String(ServerConstants.RESPONSE_DECRYPT.Encrypt_ECB(Encoding.UTF8.GetBytes(json))).TrimEnd('=');
            string path = null;
            using (var server = new TestHttpServer((_n, _c) => { path = _c.Request.Url.AbsolutePath; TestHttpServer.Reply(_c, 200, Encoding.UTF8.GetBytes(body)); }))
            {
                m_App.Environment = server.BaseURL;
                bool? succeeded = null;
                // Version "1.0" gives the request path /api/1.0/app/config checked below. The
                // callbacks set succeeded to true or false, and the loop waits until one of them
                // runs.
                new LoadServerDataService("1.0").Call((_s, _e) => succeeded = true, (_s, _e) => succeeded = false);
                Assert.True(StandInPlayer.RunUntil(() => succeeded != null, 10f));
                Assert.True(succeeded);
            }

            AppDataVO data = m_App.AppData;
            Assert.Equal("/api/1.0/app/config", path);
            Assert.True(data.Launch.ResponseEncryption);
            Assert.Equal("1.2", data.Launch.MinAppVersion);
            Assert.True(data.Config.TutorialEnabled);
            // DayOfWeek counts from Sunday as 0, so a draw day of 3 is Wednesday.
            Assert.Equal(DayOfWeek.Wednesday, (DayOfWeek)data.Config.PowerPrizeDrawDay);
            Assert.Equal(200, data.Config.DailyRewardTokenBonus[2]);
            Assert.Equal("tapjoy", data.Config.Placements["level_up"]);
            Assert.Equal("Not found", data.Copy["CP_404ErrorHeader"]);
            Assert.Equal(40, data.GamePlayBlastMode.BallTotal);
            // The theme's set and the lookup's set are one instance, and each item links back to
            // its set, so parsing shares objects instead of holding copies.
            Assert.Same(data.GamePlayBlastMode.ThemeLookupByID["T1"].CollectionSet, data.GamePlayBlastMode.CollectionSetLookupByID["S1"]);
            Assert.Equal("S1", data.GamePlayBlastMode.CollectionItemLookupByID["I1"].CollectionSet.ID);
        }

        [Fact]
        public void GenericErrorShowsInItsGroupAndItsButtonClosesIt()
        {
            m_App.ContentManager = new ContentManager();
            ContentGroup group = m_App.ContentManager.CreateNewContentGroup(ContentGroupDataVO.Create("UGUI ERROR"));
            bool pressed = false;

            GenericErrorController error = m_App.ShowGenericError(GenericErrorDataVO.Create()
                .AddHeader("GUEST MODE")
                .AddMessage("Play as a guest?")
                .AddButton("Continue", () => pressed = true));
            Assert.True(StandInPlayer.RunUntil(() => error.GetContent<GenericErrorContent>() != null, 5f));

            GenericErrorContent content = error.GetContent<GenericErrorContent>();
            // The error content sits under the UGUI ERROR group, and its canvas renders with the
            // app's UGUI camera.
            Assert.Same(group.transform, content.transform.parent);
            Assert.Equal("GUEST MODE", content.HeaderLabel.text);
            Assert.Equal("Continue", content.ActionButtonOneLabel.text);
            // Only one button was added, so the second one is hidden.
            Assert.False(content.ActionButtonTwo.gameObject.activeSelf);
            Assert.Same(m_App.Camera2DUGUI, content.GetComponent<Canvas>().worldCamera);

            StandInPlayer.RunFor(1f);
            // The tap runs the button's action at once, while the controller is disposed over
            // later frames.
            StandInPlayer.Tap(content.ActionButtonOne.gameObject);
            Assert.True(pressed);
            Assert.True(StandInPlayer.RunUntil(() => error.IsDisposed, 5f));
        }

        [Fact]
        public void FatalErrorShowsOnlyOnceAndItsRestartRunsInitAgain()
        {
            ContentManager contentManager = m_App.ContentManager = new ContentManager();
            ContentGroup group = contentManager.CreateNewContentGroup(ContentGroupDataVO.Create("UGUI ERROR"));

            m_App.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR"), null, null, "first");
            // A second fatal error while the first is pending is ignored, and its header never
            // appears.
            m_App.ShowFatalError(GenericErrorDataVO.Create().AddHeader("LATER"), null, null, "second");
            Assert.True(StandInPlayer.RunUntil(() => group.GetComponentInChildren<GenericErrorContent>() != null, 5f));
            StandInPlayer.RunFor(1f);

            GenericErrorContent content = group.GetComponentInChildren<GenericErrorContent>();
            Assert.Equal("ERROR", content.HeaderLabel.text);
            Assert.Equal("RESTART", content.ActionButtonOneLabel.text);

            StandInPlayer.Tap(content.ActionButtonOne.gameObject);
            // Restart does not run Init within the tap; Init follows on a later frame, after the
            // content manager is disposed and cleared from the app.
            Assert.Equal(1, m_App.InitCount);
            Assert.True(StandInPlayer.RunUntil(() => m_App.InitCount == 2, 5f));
            Assert.True(contentManager.IsDisposed);
            Assert.Null(m_App.ContentManager);
        }
    }

    /// <summary>
    /// AppContent without its start-up: each test builds the managers and groups it needs.
    /// </summary>
    public class TestAppContent : AppContent
    {
        public int InitCount;

        public bool IsInitialised
        {
            get { return InitCount > 0; }
        }

        /// <summary>
        /// Does not call base.Init. Counting the calls lets tests tell the first start from a
        /// restart.
        /// </summary>
        protected override void Init()
        {
            InitCount++;
        }
    }
}
