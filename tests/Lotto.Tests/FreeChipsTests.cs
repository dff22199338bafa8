/*
 * Runs end-to-end tests of the free-chips features through the app and server set up by the
 * AppStartTests base, stepping frames and tapping buttons. Most tests enter as a guest and reach
 * the blast main menu by collecting the daily chips. Each test that needs an ad environment
 * variable sets it in a try block whose finally removes it, so later tests in the collection start
 * without it. Screens are awaited by checking Shown<T> on a named content group until it is
 * non-null, and TapUntil retries taps because a button ignores taps until its screen is ready.
 */
using System;
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    /// <summary>
    /// Free chips: the store's video cell, out of chips with its coaching, and the ad placements,
    /// from the app's start on the server and ad network stand-ins.
    /// </summary>
    [Collection("Engine")]
    public class FreeChipsTests : AppStartTests
    {
        [Fact]
        public void VideoWatchedFromTheStoreCreditsItsChipsOnTheNextHeartbeat()
        {
            try
            {
                EnterArcadeAsGuest();
                // Set after entering, pointing ad completions at the test server's callback path;
                // the server's own chip record is checked below as well.
                Environment.SetEnvironmentVariable("LOTTO_AD_CALLBACK_URL", m_Server.BaseURL + "adnetwork/callback");
                int chips = m_App.UserData.Chips;
                int serverChips = m_Server.State.FindUser(m_App.UserData.UUID, null).Chips;

                GroupStoreIncentivizedCell video = OpenStore(Shown<ViewBlastMainMenuContent>("TK2D VIEW").FreeChipsBtn);
                Assert.Equal("Watch a Video!", video.TitleLbl.text);
                Assert.Equal("100", video.AmountLbl.text);
                StandInPlayer.Tap(video.GoBtn.gameObject);

                // Both the local count and the server's record must rise by the 100 that the cell
                // shows.
                Assert.True(StandInPlayer.RunUntil(() => m_App.UserData.Chips == chips + 100, 10f), "chips credited");
                Assert.Equal(serverChips + 100, m_Server.State.FindUser(m_App.UserData.UUID, null).Chips);
                // N0 formats with group separators, so under an English culture 12500 shows as
                // "12,500".
                Assert.True(StandInPlayer.RunUntil(() => Shown<MainHUDContent>("TK2D HUD").ChipsLbl.text == (chips + 100).ToString("N0"), 4f), "HUD chips");
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOTTO_AD_CALLBACK_URL", null);
            }
        }

        [Fact]
        public void VideoWithNoAdLoadedShowsNoVideosAndCreditsNothing()
        {
            try
            {
                // Unlike the callback URL in the other tests, this variable is set before the
                // arcade is entered.
                Environment.SetEnvironmentVariable("LOTTO_AD_NO_FILL", "1");
                EnterArcadeAsGuest();
                int chips = m_App.UserData.Chips;

                GroupStoreIncentivizedCell video = OpenStore(Shown<ViewBlastMainMenuContent>("TK2D VIEW").FreeChipsBtn);
                StandInPlayer.Tap(video.GoBtn.gameObject);

                Assert.True(StandInPlayer.RunUntil(() => Shown<GenericErrorContent>("UGUI ERROR") != null, 5f), "no videos");
                Assert.Equal("NO VIDEOS", Shown<GenericErrorContent>("UGUI ERROR").HeaderLabel.text);
                // Waits 6 s past the error, so a late credit would show up as a changed count.
                StandInPlayer.RunFor(6f);
                Assert.Equal(chips, m_App.UserData.Chips);
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOTTO_AD_NO_FILL", null);
            }
        }

        [Fact]
        public void OutOfChipsTheFirstTimeCoachesThroughTheStoreAndLaterOffersThePrompt()
        {
            try
            {
                EnterAsGuest();
                // Records tutorial steps MMTutorial01 through MMTutorial11 before the arcade is
                // entered; the "00" format pads 1 to "01".
                for (int i = 1; i <= 11; i++)
                {
                    m_App.UserData.TutorialStepLookupByValue.Add("MMTutorial" + i.ToString("00"));
                }
                EnterArcade();
                Environment.SetEnvironmentVariable("LOTTO_AD_CALLBACK_URL", m_Server.BaseURL + "adnetwork/callback");
                TapUntil(Shown<ViewBlastMainMenuContent>("TK2D VIEW").BlastGameBtn, () => Shown<ViewLottoCarouselContent>("TK2D VIEW") != null, "carousel");
                ViewLottoCarouselContent carousel = Shown<ViewLottoCarouselContent>("TK2D VIEW");
                // A card counts as ready once it has data and its loader is hidden.
                Assert.True(StandInPlayer.RunUntil(() => carousel.Cards[0].DataVO != null && !carousel.Cards[0].Loader.gameObject.activeSelf, 15f), "carousel cards");
                StandInPlayer.Tap(carousel.Cards[0].JackpotButtons[0].gameObject);
                LottoGameViewContent room = null;
                // room is captured inside the condition, so one wait both finds the view and waits
                // for its first ticket's data.
                Assert.True(StandInPlayer.RunUntil(() => (room = Shown<LottoGameViewContent>("TK2D VIEW")) != null && room.LottoTickets[0].DataVO != null, 15f), "room");
                StandInPlayer.RunFor(2f);

                // Zeroes the chips by subtracting the current amount, so the blast tap below has
                // nothing to spend.
                m_App.UserData.ChangeChips(-m_App.UserData.Chips);
                StandInPlayer.Tap(room.BlastBtn.gameObject);
                Assert.Equal(0, m_App.UserData.Chips);
                NextTutorialStep<OOCTutorial1Content>();
                NextTutorialStep<OOCTutorial2Content>();
                // The first time the player is out of chips, the coaching runs steps 1 and 2, and
                // step 3 appears where the prompt would otherwise be.
                Assert.True(StandInPlayer.RunUntil(() => Shown<OOCTutorial3Content>("TK2D TUTORIAL") != null, 5f), "free chips menu step");
                Assert.Null(Shown<OutOfChipsPromptContent>("TK2D PROMPT"));

                GroupStoreIncentivizedCell video = OpenStore(Shown<MainHUDContent>("TK2D HUD").GetMoreChipsBtn);
                Assert.True(StandInPlayer.RunUntil(() => Shown<OOCTutorial4Content>("TK2D TUTORIAL") != null, 5f), "video step");
                // During the coaching, the store holds the group video cell and no cell of the
                // other incentivized type.
                Assert.Null(video.transform.parent.GetComponentInChildren<TapjoyIncentivizedCell>());
                StandInPlayer.Tap(video.GoBtn.gameObject);
                // The chips were zero, so exactly 100 means only the video's reward arrived.
                Assert.True(StandInPlayer.RunUntil(() => m_App.UserData.Chips == 100, 10f), "chips credited");
                NextTutorialStep<OOCTutorial5Content>();
                NextTutorialStep<OOCTutorial6Content>();
                // The coaching is over once flag OOCTutorial06 is passed and no tutorial is
                // present.
                Assert.True(StandInPlayer.RunUntil(() => m_App.TutorialManager.IsFlagPassed("OOCTutorial06") && !m_App.IsTutorialPresent, 5f), "coaching done");

                TapUntil(Shown<StoreModalContent>("TK2D MODAL").CloseBtn, () => Shown<StoreModalContent>("TK2D MODAL") == null, "store closed");
                // Out of chips a second time, with the coaching passed, the prompt shows and no
                // tutorial does.
                m_App.UserData.ChangeChips(-m_App.UserData.Chips);
                StandInPlayer.Tap(room.BlastBtn.gameObject);
                Assert.True(StandInPlayer.RunUntil(() => Shown<OutOfChipsPromptContent>("TK2D PROMPT") != null, 5f), "out of chips prompt");
                Assert.Null(Shown<BaseTutorialContent>("TK2D TUTORIAL"));
                OpenStore(Shown<OutOfChipsPromptContent>("TK2D PROMPT").GetMoreBtn);
                Assert.Null(Shown<OutOfChipsPromptContent>("TK2D PROMPT"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOTTO_AD_CALLBACK_URL", null);
            }
        }

        [Fact]
        public void PlacementShowsItsAdOnceWhenCalledTwiceAndTheTimedOneWaitsItsInterval()
        {
            EnterAsGuest();
            int shown = 0;
            // Each raise of OnExitExperience is counted as one ad shown.
            m_App.AdNetworkManager.OnExitExperience += (_sender, _e) => shown++;
            m_App.AppData.Config.UpsightTimedInterval = 4f;
            // With a 4 s interval, the first timed ad must arrive within 3 s of this point.
            Assert.True(StandInPlayer.RunUntil(() => shown == 1, 3f), "timed placement");

            // Two calls on the same placement in a row add only one showing, and they do so within
            // the calls.
            m_App.PlacementManager.CallPlacement("lobby_load");
            m_App.PlacementManager.CallPlacement("lobby_load");
            Assert.Equal(2, shown);
            // Two idle seconds add nothing; after that each further timed ad must arrive within 6
            // s, about one per interval.
            StandInPlayer.RunFor(2f);
            Assert.Equal(2, shown);
            Assert.True(StandInPlayer.RunUntil(() => shown == 3, 6f), "timed placement again");
            Assert.True(StandInPlayer.RunUntil(() => shown == 4, 6f), "timed placement a third time");
        }

        private void EnterArcadeAsGuest()
        {
            EnterAsGuest();
            EnterArcade();
        }

        /// <summary>
        /// From the main menu to the blast main menu, with the daily chips collected.
        /// </summary>
        private void EnterArcade()
        {
            m_App.Camera2DTK2D.transform.position = new Vector3(0f, 0f, -100f);
            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").BlastPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyRewardsPromptContent>("TK2D PROMPT") != null, 10f), "daily chips prompt");
            TapUntil(Shown<DailyRewardsPromptContent>("TK2D PROMPT").CollectBtn, () => Shown<DailyRewardsPromptContent>("TK2D PROMPT") == null, "chips collected");
        }

        /// <summary>
        /// Taps _button, waits for the store to play in and returns its video cell.
        /// </summary>
        private GroupStoreIncentivizedCell OpenStore(BaseLottoBlastButton _button)
        {
            TapUntil(_button, () => Shown<StoreModalContent>("TK2D MODAL") != null, "store");
            // The cell is read after this pause. GetComponentInChildren returns null when the
            // store holds no video cell.
            StandInPlayer.RunFor(1.5f);
            return Shown<StoreModalContent>("TK2D MODAL").GetComponentInChildren<GroupStoreIncentivizedCell>();
        }

        /// <summary>
        /// Taps _button until _done holds: a button listens only once its screen is ready.
        /// </summary>
        private void TapUntil(BaseLottoBlastButton _button, Func<bool> _done, string _what)
        {
            // Makes at most 8 tries, each a 1 s pause, a tap and up to 4 s of waiting, so about 40
            // s at worst. The condition is checked before each try, so nothing is tapped once it
            // already holds.
            for (int i = 0; i < 8 && !_done(); i++)
            {
                StandInPlayer.RunFor(1f);
                StandInPlayer.Tap(_button.gameObject);
                StandInPlayer.RunUntil(_done, 4f);
            }
            Assert.True(_done(), _what);
        }

        private void NextTutorialStep<T>() where T : BaseTutorialContent
        {
            // The step type's name becomes the failure message, and a 1 s pause comes before
            // tapping Next.
            Assert.True(StandInPlayer.RunUntil(() => Shown<T>("TK2D TUTORIAL") != null, 5f), typeof(T).Name);
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(Shown<T>("TK2D TUTORIAL").NextBtn.gameObject);
        }
    }
}
