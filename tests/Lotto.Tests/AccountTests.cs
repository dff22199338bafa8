/*
 * Account flows are driven through the app's UI against the test server in m_Server, with the app
 * in m_App; both come from the AppStartTests base. Each test starts the app directly or through
 * EnterAsGuest, then taps buttons with StandInPlayer. It polls with RunUntil until a content type
 * shows in a named UI group, then reads labels and compares the app's user data with the account
 * state the server keeps. Accounts are added to the server before the app starts, so the first
 * login request can already find them.
 */
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.UI;
using LottoServer;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class AccountTests : AppStartTests
    {
        /// <summary>
        /// Starts the app, opens the login view and taps its login button. It returns the e-mail
        /// prompt that is shown after the two-second settle, so callers work on that instance.
        /// </summary>
        private EmailEntryPromptContent OpenEmailLogin()
        {
            StartApp();
            // The && short-circuits, so the Shown lookup runs only once the app has built its
            // ContentManager.
            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<ViewLoginContent>("UGUI VIEW") != null, 20f));
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<ViewLoginContent>("UGUI VIEW").DRAVAVANLoginBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<EmailEntryPromptContent>("UGUI USER LOGIN") != null, 10f), "e-mail prompt");
            StandInPlayer.RunFor(2f);
            // The prompt is looked up again here rather than taken from the wait above, so the
            // instance returned is the one still shown after the pause.
            return Shown<EmailEntryPromptContent>("UGUI USER LOGIN");
        }

        [Fact]
        public void EmailLoginOfAnAccountTheServerHoldsReachesTheMainMenuWithItsNameAfterTheEmptyEmailError()
        {
            m_Server.AddAccount("ann@example.travel", "secret1", "Ann Lee");
            EmailEntryPromptContent prompt = OpenEmailLogin();

            // Both fields are still empty at this tap, so the prompt must stay up with the e-mail
            // validation message instead of sending anything.
            StandInPlayer.Tap(prompt.SignInBtn.gameObject);
            Assert.True(prompt.ErrorLbl.gameObject.activeSelf);
            Assert.Equal("Please enter a valid email address", prompt.ErrorLbl.text);

            prompt.EmailInput.Input.text = "ann@example.travel";
            prompt.PasswordInput.Input.text = "secret1";
            StandInPlayer.Tap(prompt.SignInBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewMainMenuContent>("UGUI VIEW") != null, 20f), "main menu");
            // The welcome text is polled apart from the menu itself, since it may be filled in
            // some frames after the menu appears; StartsWith leaves room for anything after the
            // name.
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewMainMenuContent>("UGUI VIEW").WelcomeLbl.text.StartsWith("Welcome Ann!"), 5f));
            // The auth ticket the app keeps in its locally saved data must be the one the server
            // issued for this account, which is what lets a later start skip the login screen.
            Assert.Equal(m_Server.State.FindByEmail("ann@example.travel").AuthTicket, m_App.PendingLocalLoadUserData.AuthTicket);
        }

        [Fact]
        public void GuestSignsUpFromTheTokensButtonAfterTheEmptyFormError()
        {
            EnterAsGuest();
            StandInPlayer.Tap(Shown<LottoHUDContent>("UGUI HUD").TokensBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<GuestUpgradeErrorContent>("UGUI USER LOGIN") != null, 10f), "guest upgrade prompt");
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<GuestUpgradeErrorContent>("UGUI USER LOGIN").DRAVAVANLoginBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<MiniRegEntryPromptContent>("UGUI USER LOGIN") != null, 10f), "sign-up prompt");
            StandInPlayer.RunFor(2f);
            MiniRegEntryPromptContent prompt = Shown<MiniRegEntryPromptContent>("UGUI USER LOGIN");

            // Tapping Register on the empty form must raise the error label; the filled form
            // follows.
            StandInPlayer.Tap(prompt.RegisterBtn.gameObject);
            Assert.True(prompt.ErrorLbl.gameObject.activeSelf);

            // Chained assignment gives the confirm fields the same text as the main fields, so the
            // confirm check passes.
            prompt.EmailInput.Input.text = prompt.ConfirmEmailInput.Input.text = "bo@example.travel";
            prompt.PasswordInput.Input.text = prompt.ConfirmPasswordInput.Input.text = "secret1";
            StandInPlayer.Tap(prompt.RegisterBtn.gameObject);
            // Both conditions are awaited: the server must hold the new account and the app must
            // have left its logging-in state before UserData is read below.
            Assert.True(StandInPlayer.RunUntil(() => m_Server.State.FindByEmail("bo@example.travel") != null && !m_App.IsLoggingIn, 15f), "registered");
            // The app's UUID is compared with the Gmt field of the server record, as this server
            // stores it.
            Assert.Equal(m_Server.State.FindByEmail("bo@example.travel").Gmt, m_App.UserData.UUID);
        }

        [Fact]
        public void ReturningEmailPlayerHasTheSavedAuthTicketCheckedAndGoesStraightToTheMainMenu()
        {
            m_Server.AddAccount("ann@example.com", "secret1", "Ann Lee");
            EmailEntryPromptContent prompt = OpenEmailLogin();
            prompt.EmailInput.Input.text = "ann@example.com";
            prompt.PasswordInput.Input.text = "secret1";
            StandInPlayer.Tap(prompt.SignInBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewMainMenuContent>("UGUI VIEW") != null, 20f), "main menu");

            // The app, asset manager, player and server are torn down in turn and the app is
            // started again. m_Server.State is still read at 184, so the account record outlives
            // Stop.
            m_App.Dispose();
            AssetManager.Instance.Dispose();
            StandInPlayer.Reset();
            m_Server.Stop();
            StartApp();
            // The main menu must appear on its own after the restart, with no sign-in taps, so the
            // saved ticket alone logged the player in.
            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<ViewMainMenuContent>("UGUI VIEW") != null, 30f), "main menu on the next start");
            Assert.Equal(m_Server.State.FindByEmail("ann@example.com").Gmt, m_App.UserData.UUID);
            Assert.Null(Shown<ViewLoginContent>("UGUI VIEW"));
        }

        [Fact]
        public void EmailLoginWithAWrongPasswordShowsTheServersMessageInThePromptAndStaysOnTheLoginScreen()
        {
            m_Server.AddAccount("ann@example.com", "secret1", "Ann Lee");
            EmailEntryPromptContent prompt = OpenEmailLogin();

            prompt.EmailInput.Input.text = "ann@example.com";
            prompt.PasswordInput.Input.text = "wrong-password";
            StandInPlayer.Tap(prompt.SignInBtn.gameObject);
            // The prompt variable is reassigned inside the condition, because the prompt showing
            // the server's message may be a new instance; the asserts below read that instance.
            Assert.True(StandInPlayer.RunUntil(() => (prompt = Shown<EmailEntryPromptContent>("UGUI USER LOGIN")) != null && prompt.ErrorLbl.gameObject.activeSelf, 10f), "prompt with the server's message");
            Assert.Equal("The password is not correct.", prompt.ErrorLbl.text);
            Assert.Equal("ann@example.com", prompt.EmailInput.Input.text);
            // UserData staying null shows no login happened, and the login view below the prompt
            // is still shown.
            Assert.Null(m_App.UserData);
            Assert.NotNull(Shown<ViewLoginContent>("UGUI VIEW"));
        }

        [Fact]
        public void GuestConnectingAFacebookAccountOfAnotherPlayerIsAskedToMergeAndContinuesConnected()
        {
            EnterAsGuest();
            // The other player's account is created on the server directly, with the Facebook ID
            // that the Facebook login here is expected to return, so connecting collides with it.
            UserState owner = m_Server.State.CreateUser(4);
            owner.FacebookID = "tfb_1000001";
            owner.Email = "owner@example.com";
            owner.Tokens = 100;

            StandInPlayer.Tap(Shown<LottoHUDContent>("UGUI HUD").TokensBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<GuestUpgradeErrorContent>("UGUI USER LOGIN") != null, 10f), "guest upgrade prompt");
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<GuestUpgradeErrorContent>("UGUI USER LOGIN").FacebookLoginBtn.gameObject);

            MergeAccountErrorContent merge = null;
            Assert.True(StandInPlayer.RunUntil(() => (merge = Shown<MergeAccountErrorContent>("UGUI USER LOGIN")) != null, 15f), "merge prompt");
            // The merge prompt labels the guest side "Guest User" and the surviving side with the
            // owner's e-mail.
            Assert.Equal("Guest User", merge.DeleteAccountEmailLbl.text);
            Assert.Equal("owner@example.com", merge.FinalAccountEmailLbl.text);
            // Nothing is connected while the merge prompt waits for a choice.
            Assert.False(m_App.UserData.IsFacebookConnected);
            StandInPlayer.RunFor(2f);

            StandInPlayer.Tap(merge.ContinueBtn.gameObject);
            // After Continue, the server record of whichever user the app now holds must carry the
            // Facebook ID, and the HUD tokens must agree with the server.
            Assert.True(StandInPlayer.RunUntil(() => m_App.UserData.IsFacebookConnected && !m_App.IsLoggingIn, 15f), "connected");
            Assert.Equal("tfb_1000001", m_Server.State.FindUser(m_App.UserData.UUID, null).FacebookID);
            AssertHUDTokensAgreeWithServer();
        }

        [Fact]
        public void ProfileButtonOfTheBlastHUDShowsThePlayersFigures()
        {
            EnterAsGuest();
            m_App.Camera2DTK2D.transform.position = new Vector3(0f, 0f, -100f);
            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").BlastPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyRewardsPromptContent>("TK2D PROMPT") != null, 10f), "daily chips prompt");
            StandInPlayer.RunFor(2f);

            // The daily chips prompt is left open; the profile is reached through the HUD's
            // profile button while it shows.
            StandInPlayer.Tap(Shown<MainHUDContent>("TK2D HUD").ProfileBtn.gameObject);
            ProfileModalContent profile = null;
            Assert.True(StandInPlayer.RunUntil(() => (profile = Shown<ProfileModalContent>("TK2D UPPERMODAL")) != null, 10f), "profile");
            Assert.Equal("Guest", profile.NameLbl.text);
            Assert.Equal("Level " + m_App.UserData.Level, profile.LevelLbl.text);
            // N0 prints no decimals with group separators, e.g. 12345 as "12,345" in an en-US
            // culture, the same format used for both sides here.
            Assert.Equal(m_App.UserData.Tokens.ToString("N0"), profile.TokensLbl.text);
            Assert.Equal(m_App.UserData.TotalChipsWon.ToString("N0"), profile.TotalChipsWonLbl.text);
            // A guest has neither account connected, so both connect buttons must be shown.
            Assert.True(profile.FacebookConnectBtn.gameObject.activeSelf);
            Assert.True(profile.DRAVAVANConnectBtn.gameObject.activeSelf);
        }
    }
}
