/*
 * Each test sets up the server's state or environment variables before the app starts. It then
 * drives the app through login to the main menu or the Blast main menu. It checks both what the
 * views show and that balances and flags agree with the server's user record. Environment
 * variables are cleared in finally blocks so later tests start without them. The Facebook login
 * helper is used by tests that call StartApp themselves instead of EnterAsGuest.
 */
using System.Linq;
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    /// <summary>
    /// Friends and gifts, winners, segment rewards, campaign messages and promo keys, from the
    /// app's start against the server stand-in.
    /// </summary>
    [Collection("Engine")]
    public class SocialAndPromoTests : AppStartTests
    {
        /// <summary>
        /// On the started app's login screen the local Facebook user logs in and collects the daily
        /// token bonus.
        /// </summary>
        private void LogInWithFacebookAndCollectTheDailyBonus()
        {
            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<ViewLoginContent>("UGUI VIEW") != null, 20f));
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<ViewLoginContent>("UGUI VIEW").FacebookLoginBtn.gameObject);
            // Unlike guest login, no login notice comes between the tap and the daily bonus
            // prompt.
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyTokenBonusPromptContent>("UGUI PROMPT") != null, 20f), "daily token bonus");
            StandInPlayer.RunFor(3f);
            StandInPlayer.Tap(Shown<DailyTokenBonusPromptContent>("UGUI PROMPT").CollectBtn.gameObject);
        }

        [Fact]
        public void SegmentRewardIsShownOnceOnTheBlastMainMenuWithItsChipsCredited()
        {
            // The reward's chips type and amount of 2500 are what the modal must show, as the chip
            // icon and "2,500".
            m_Server.SegmentReward = "VIP:chips:2500";
            EnterAsGuest();
            EnterBlastMainMenu();
            SegmentationModalContent modal = null;
            // The modal is assigned inside the wait so the asserts that follow can use it.
            Assert.True(StandInPlayer.RunUntil(() => (modal = Shown<SegmentationModalContent>("TK2D PROMPT")) != null, 10f), "segment modal");
            Assert.Equal("2,500", modal.RewardLbl.text);
            Assert.True(modal.ChipIcon.activeSelf);
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(modal.CollectBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<SegmentationModalContent>("TK2D PROMPT") == null, 5f), "segment modal closed");
            // After collecting, the segment is marked seen, and the client's chips equal the
            // server's.
            Assert.True(m_App.UserData.RedeemedSegments[0].HasBeenSeen);
            Assert.Equal(m_Server.State.FindUser(m_App.UserData.UUID, null).Chips, m_App.UserData.Chips);
        }

        [Fact]
        public void NewWinnersAreCountedOnTheBlastMainMenuUntilTheWinnersListIsSeen()
        {
            m_Server.TutorialEnabled = false;
            LottoServer.UserState winner = m_Server.State.CreateUser(1);
            winner.FullName = "Ann Winner";
            m_Server.State.AddWin(winner, "Beach big hit", 2500, false);
            m_Server.State.AddWin(winner, "Casino big hit", 50000, true);
            EnterAsGuest();
            EnterBlastMainMenu();

            ViewBlastMainMenuContent menu = null;
            Assert.True(StandInPlayer.RunUntil(() => (menu = Shown<ViewBlastMainMenuContent>("TK2D VIEW")) != null && menu.JackpotNotifications.activeSelf && menu.JackpotNotificationLbl.text == "3", 10f), "new winners badge " + menu.JackpotNotificationLbl.text);
            // Before the jackpot button is tapped, start-up must be complete and no daily rewards
            // prompt may be open.
            Assert.True(StandInPlayer.RunUntil(() => m_App.IsAppStartUpComplete && Shown<DailyRewardsPromptContent>("TK2D PROMPT") == null, 5f));
            StandInPlayer.RunFor(1f);

            StandInPlayer.Tap(menu.JackpotBtn.gameObject);
            WinnersModalContent winners = null;
            // The recent list fills after the modal opens, so the wait lasts until it has both
            // wins.
            Assert.True(StandInPlayer.RunUntil(() => (winners = Shown<WinnersModalContent>("TK2D UPPERMODAL")) != null && winners.RecentWinnersContainer.Content.childCount == 2, 10f), "recent winners");
            Assert.Equal(2, winners.RecentWinnersContainer.Content.GetComponentsInChildren<RecentWinnerCell>().Length);
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(winners.BigWinnersTabBtn.gameObject);
            Assert.Single(winners.BigWinnersContainer.Content.GetComponentsInChildren<BigWinnerCell>());
            Assert.Single(winners.BigWinnersContainer.Content.GetComponentsInChildren<FeatureCell>());
            StandInPlayer.Tap(winners.CloseBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<WinnersModalContent>("TK2D UPPERMODAL") == null, 5f), "winners closed");

            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(menu.BackBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewMainMenuContent>("UGUI VIEW") != null, 10f), "main menu");
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").BlastPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => (menu = Shown<ViewBlastMainMenuContent>("TK2D VIEW")) != null, 10f), "blast main menu again");
            StandInPlayer.RunFor(4f);
            // After the winners list was seen, a return to the Blast menu plus four seconds of
            // frames leaves the badge hidden.
            Assert.False(menu.JackpotNotifications.activeSelf);
        }

        [Fact]
        public void PromoKeysFromThePushPayloadsAreCheckedOnTheMainMenuTheUsedOneRefusedTheNewOneCredited()
        {
            // Created before the app starts, this user already has one of the two pushed promo
            // keys marked as used.
            LottoServer.UserState player = m_Server.State.CreateUser(4);
            player.Email = "1000001@example.com";
            player.Tokens = 100;
            player.UsedPromoKeys.Add("WINTER300");
            try
            {
                // The pushed keys must be set before StartApp. The host mapping, set before login,
                // sends the promo service's host name to the local server.
                System.Environment.SetEnvironmentVariable("LOTTO_PUSH_PROMO", "WINTER300;SPRING500");
                StartApp();
                System.Environment.SetEnvironmentVariable("LOTTO_HOSTS", "promo-service.example=" + new System.Uri(m_Server.BaseURL).Authority);
                LogInWithFacebookAndCollectTheDailyBonus();

                RewardErrorContent reward = null;
                // Only the unused key pays out, 500 tokens, and afterwards both keys are recorded
                // as used. They are sorted so insertion order does not matter.
                Assert.True(StandInPlayer.RunUntil(() => (reward = Shown<RewardErrorContent>("UGUI ERROR")) != null && reward.TokensAmountLbl.text == "500", 10f), "promo reward");
                Assert.Equal(new[] { "SPRING500", "WINTER300" }, player.UsedPromoKeys.OrderBy(_k => _k));
                StandInPlayer.RunFor(2f);
                StandInPlayer.Tap(reward.ActionButtonOne.gameObject);
                Assert.True(StandInPlayer.RunUntil(() => m_App.IsAppStartUpComplete && Shown<RewardErrorContent>("UGUI ERROR") == null, 10f), "start-up checks");
                AssertHUDTokensAgreeWithServer();
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("LOTTO_PUSH_PROMO", null);
                System.Environment.SetEnvironmentVariable("LOTTO_HOSTS", null);
            }
        }

        [Fact]
        public void CampaignMessageOnTheMainMenuOpensItsWebLinkFromItsCallToActionWhichTheBackButtonCloses()
        {
            // The CTA image path is relative to the test binaries' directory.
            string image = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/Plugins/Leanplum/CTAImage.png");
            try
            {
                // The message name is followed by query-style parameters that give the dialog its
                // CTA image, web link and tracking tag.
                System.Environment.SetEnvironmentVariable("LOTTO_LEANPLUM_MESSAGE", "Fullscreen LP Dialog?CTA Image=" + image + "&CTA Web Link=https://spring.example/&Tracking Tag=SPRING");
                EnterAsGuest();
                FullscreenLPDialogContent dialog = Shown<FullscreenLPDialogContent>("UGUI LEANPLUM DIALOG");
                Assert.NotNull(dialog);
                // A width of 1 is what the image file given above loads as.
                Assert.Equal(1, dialog.CTAImage.texture.width);

                StandInPlayer.Tap(dialog.CTABtn.gameObject);
                // The call to action leaves the experience and opens a web view, and it hides both
                // the dialog and the main menu.
                Assert.True(StandInPlayer.RunUntil(() => m_App.IsOutOfExperience && GameObject.Find("[UniWebView]") != null, 5f), "web view");
                Assert.Null(Shown<FullscreenLPDialogContent>("UGUI LEANPLUM DIALOG"));
                Assert.Null(Shown<ViewMainMenuContent>("UGUI VIEW"));

                // Escape acts as the back button. It closes the web view and brings the main menu
                // back.
                StandInPlayer.PressKey(KeyCode.Escape);
                Assert.True(StandInPlayer.RunUntil(() => !m_App.IsOutOfExperience && GameObject.Find("[UniWebView]") == null, 5f), "web view closed");
                Assert.NotNull(Shown<ViewMainMenuContent>("UGUI VIEW"));
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("LOTTO_LEANPLUM_MESSAGE", null);
            }
        }

        [Fact]
        public void FacebookPlayerRedeemsAFriendsGiftOnceAndSendsAGiftToAFriend()
        {
            m_Server.TutorialEnabled = false;
            // Request IDs 700101 and 700102 become gift keys in the server state, each paired with
            // a friend ID from LOTTO_FB_FRIENDS.
            m_Server.FacebookRequests = "700101:2000001,700102:2000002";
            try
            {
                System.Environment.SetEnvironmentVariable("LOTTO_FB_FRIENDS", "2000001:Ann Friend,2000002:Bob Pal");
                System.Environment.SetEnvironmentVariable("LOTTO_FB_REQUESTS", m_Server.FacebookRequests);
                StartApp();
                LogInWithFacebookAndCollectTheDailyBonus();
                Assert.True(StandInPlayer.RunUntil(() => m_App.IsAppStartUpComplete, 10f), "main menu");
                EnterBlastMainMenu();
                StandInPlayer.RunFor(2f);

                StandInPlayer.Tap(Shown<ViewBlastMainMenuContent>("TK2D VIEW").GiftsBtn.gameObject);
                FriendsModalContent modal = null;
                Assert.True(StandInPlayer.RunUntil(() => (modal = Shown<FriendsModalContent>("TK2D UPPERMODAL")) != null && modal.inboxContainer.Content.GetComponentsInChildren<FriendsInboxGiftCell>().Length == 2, 10f), "gift inbox");
                StandInPlayer.RunFor(1f);
                // Marking 700102 redeemed after the inbox shows it makes accepting that gift fail,
                // while 700101 still succeeds. Access to the shared server state is done under its
                // lock.
                lock (m_Server.State)
                {
                    m_Server.State.Gifts["700102"].Redeemed = true;
                }
                // Both balances are taken just before accepting, so only the one successful gift's
                // 500 chips are counted.
                int chips = m_App.UserData.Chips;
                int serverChips = m_Server.State.FindUser(m_App.UserData.UUID, null).Chips;
                StandInPlayer.Tap(modal.checkAllBtn.gameObject);
                StandInPlayer.Tap(modal.acceptBtn.gameObject);
                GenericErrorContent error = null;
                Assert.True(StandInPlayer.RunUntil(() => (error = Shown<GenericErrorContent>("UGUI ERROR")) != null, 10f), "refused gift");
                // The refused gift surfaces as this sync error, while the other gift's chips are
                // still credited on both sides.
                Assert.Equal("Unable to sync with server.", error.MessageLabel.text);
                Assert.True(StandInPlayer.RunUntil(() => m_App.UserData.Chips == chips + 500, 10f), "gift chips");
                Assert.Equal(serverChips + 500, m_Server.State.FindUser(m_App.UserData.UUID, null).Chips);
                Assert.True(m_Server.State.Gifts["700101"].Redeemed);

                StandInPlayer.Tap(modal.inboxTabBtn.gameObject);
                Assert.Equal(2, modal.friendsContrainer.Content.GetComponentsInChildren<FriendsSendGiftCell>().Length);
                // Sending to the first friend removes that friend's cell, and the server then
                // holds a gift from this user to friend 2000001.
                StandInPlayer.Tap(modal.friendsContrainer.Content.GetComponentsInChildren<FriendsSendGiftCell>()[0].SendGiftBtn.gameObject);
                Assert.True(StandInPlayer.RunUntil(() => modal.friendsContrainer.Content.GetComponentsInChildren<FriendsSendGiftCell>().Length == 1, 10f), "gift sent");
                lock (m_Server.State)
                {
                    Assert.Contains(m_Server.State.Gifts.Values, _g => _g.From == m_App.UserData.UUID && _g.To == "2000001");
                }
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("LOTTO_FB_FRIENDS", null);
                System.Environment.SetEnvironmentVariable("LOTTO_FB_REQUESTS", null);
            }
        }
    }
}
