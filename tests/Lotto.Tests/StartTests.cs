/*
 * Drives the app from its start scene against a GameServer bound to a free loopback port, with
 * StandInPlayer advancing time and tapping buttons. AppStartTests owns the server, a
 * FrameworkTestScope and the AppContent, and Dispose releases them app first, then server, then
 * scope. StartApp must run first; EnterAsGuest calls it itself, and EnterBlastMainMenu expects the
 * main menu that EnterAsGuest leaves. Screens are found through Shown, which looks up a content
 * group by ID.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Altetia.Content;
using DRAVAVAN.Lotto;
using DRAVAVAN.Lotto.UI;
using LottoServer;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Lotto.Tests
{
    /// <summary>
    /// Tests that run the app from its start scene against an in-process game server stand-in.
    /// </summary>
    public abstract class AppStartTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();
        /// <summary>
        /// Bundles are served from a Bundles folder beside the test assembly's base directory.
        /// </summary>
        protected readonly GameServer m_Server = new GameServer { BundlesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bundles") };
        /// <summary>
        /// Stays null until StartApp runs, which is why Dispose checks it.
        /// </summary>
        protected AppContent m_App;

        public void Dispose()
        {
            if (m_App != null)
            {
                m_App.Dispose();
            }
            m_Server.Stop();
            m_Scope.Dispose();
        }

        /// <summary>
        /// The start scene as the host builds it: cameras, event system, then AppContent with its
        /// fields set before it wakes.
        /// </summary>
        protected void StartApp()
        {
            // Binding port 0 makes the OS pick a free loopback port; the probe is stopped so the
            // server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Server.Start(port);

            var uguiCamera = new GameObject("Camera2DUGUI");
            uguiCamera.transform.position = new Vector3(0f, 0f, -100f);
            var tk2dCameraObject = new GameObject("Camera2DTK2D");
            tk2dCameraObject.AddComponent<Camera>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var root = new GameObject("AppContent");
            // Keeping the root inactive delays AppContent's Awake until its cameras, Environment
            // and KeepAliveGameObjects are assigned; SetActive(true) below wakes it.
            root.SetActive(false);
            m_App = root.AddComponent<AppContent>();
            m_App.Camera2DUGUI = uguiCamera.AddComponent<Camera>();
            m_App.Camera2DTK2D = tk2dCameraObject.AddComponent<tk2dCamera>();
            // Points the app at the local server's base URL.
            m_App.Environment = m_Server.BaseURL;
            m_App.KeepAliveGameObjects = new GameObject[0];
            root.SetActive(true);
        }

        /// <summary>
        /// A new player starts the app, plays as guest, collects the daily token bonus and is on the
        /// main menu with the start-up checks done.
        /// </summary>
        protected void EnterAsGuest()
        {
            StartApp();
            // ContentManager is checked first because Shown dereferences it, and the && stops
            // Shown running while it is null.
            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<ViewLoginContent>("UGUI VIEW") != null, 20f));
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<ViewLoginContent>("UGUI VIEW").GuestLoginBtn.gameObject);
            // The guest tap brings up a GenericErrorContent in the "UGUI USER LOGIN" group, and
            // its first action button continues.
            Assert.True(StandInPlayer.RunUntil(() => Shown<GenericErrorContent>("UGUI USER LOGIN") != null, 5f));
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(Shown<GenericErrorContent>("UGUI USER LOGIN").ActionButtonOne.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyTokenBonusPromptContent>("UGUI PROMPT") != null, 20f));
            StandInPlayer.RunFor(3f);
            StandInPlayer.Tap(Shown<DailyTokenBonusPromptContent>("UGUI PROMPT").CollectBtn.gameObject);
            // IsAppStartUpComplete marks the end of the start-up checks.
            Assert.True(StandInPlayer.RunUntil(() => m_App.IsAppStartUpComplete, 10f));
        }

        /// <summary>
        /// The player on the main menu goes to arcade and collects the daily chips on the blast
        /// main menu.
        /// </summary>
        protected void EnterBlastMainMenu()
        {
            // Puts the TK2D camera at the same z as the UGUI camera before the blast flow starts.
            m_App.Camera2DTK2D.transform.position = new Vector3(0f, 0f, -100f);
            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").BlastPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyRewardsPromptContent>("TK2D PROMPT") != null, 10f), "daily chips prompt");
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<DailyRewardsPromptContent>("TK2D PROMPT").CollectBtn.gameObject);
            // Collecting is confirmed by the prompt leaving the group, not by a balance.
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyRewardsPromptContent>("TK2D PROMPT") == null, 10f), "daily chips collected");
        }

        /// <summary>
        /// The player's tokens, and soon the token HUD, are the server's.
        /// </summary>
        protected void AssertHUDTokensAgreeWithServer()
        {
            // The server's record, found by the app's UUID, is the reference value.
            long tokens = m_Server.State.FindUser(m_App.UserData.UUID, null).Tokens;
            // N0 adds culture group separators, so 12500 tokens must read "12,500" under en-US;
            // the message is built after RunUntil returns, so it reports the final values.
            Assert.True(StandInPlayer.RunUntil(() => m_App.UserData.Tokens == tokens && Shown<LottoHUDContent>("UGUI HUD").TokenAmountLbl.text == tokens.ToString("N0"), 5f),
                "HUD tokens " + m_App.UserData.Tokens + ", server " + tokens);
        }

        protected T Shown<T>(string _groupID) where T : AbstractContent
        {
            // Unity's GetComponentInChildren returns only components on active objects, so a
            // hidden screen yields null.
            return m_App.ContentManager.GetContentGroup(_groupID).GetComponentInChildren<T>();
        }
    }

    /// <summary>
    /// Tests in the Engine collection never run in parallel with each other.
    /// </summary>
    [Collection("Engine")]
    public class StartTests : AppStartTests
    {
        [Fact]
        public void StartUpRunsThePreloaderToTheEndAndShowsTheLoginScreen()
        {
            StartApp();

            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<ViewLoginContent>("UGUI VIEW") != null, 20f));
            Assert.NotNull(m_App.AppData);
            Assert.NotNull(m_App.TrackingManager);
            Assert.NotNull(m_App.PlacementManager);
            Assert.NotNull(m_App.TRUSTeSDK);
            // No user exists yet, since login has not happened.
            Assert.Null(m_App.UserData);
            Assert.Null(Shown<GenericErrorContent>("UGUI ERROR"));
        }

        [Fact]
        public void BuildBelowTheServersMinimumShowsTheForcedUpdateAndGoesNoFurther()
        {
            // The test expects this minimum to put the app's build below it.
            m_Server.MinAppVersion = "9.9";
            StartApp();

            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<GenericErrorContent>("UGUI ERROR") != null, 20f));
            StandInPlayer.RunFor(2f);

            GenericErrorContent error = Shown<GenericErrorContent>("UGUI ERROR");
            Assert.Equal("Update Required!", error.HeaderLabel.text);
            // With the second action button hidden, the update dialog offers no way onward.
            Assert.False(error.ActionButtonTwo.gameObject.activeSelf);
            Assert.NotNull(Shown<ViewPreloaderContent>("UGUI VIEW"));
            // A null PlacementManager shows start-up stopped at the preloader.
            Assert.Null(m_App.PlacementManager);
        }
    }
}
