/*
 * A guest plays the arcade game from the main menu and the app moves from the UGUI main menu to
 * the TK2D blast menu. After the daily chips are collected, the test goes through the theme
 * carousel into a room and makes one blast. It checks the chip balance, the HUD label and the
 * tutorial step shown at each stage. Chip amounts are read from m_App.UserData before each action
 * and compared after it.
 */
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class BlastGameTests : AppStartTests
    {
        [Fact]
        public void GuestWhoPlaysArcadeCollectsTheDailyChipsEntersARoomAndBlastsForChips()
        {
            EnterAsGuest();
            m_App.Camera2DTK2D.transform.position = new Vector3(0f, 0f, -100f);

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").BlastPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyRewardsPromptContent>("TK2D PROMPT") != null, 10f), "daily chips prompt");
            Assert.NotNull(Shown<ViewBlastMainMenuContent>("TK2D VIEW"));
            Assert.Null(Shown<ViewMainMenuContent>("UGUI VIEW"));
            // Balance before collecting, so the collect can be shown to raise it.
            int chips = m_App.UserData.Chips;
            Assert.Equal(chips.ToString("N0"), Shown<MainHUDContent>("TK2D HUD").ChipsLbl.text);
            StandInPlayer.RunFor(2f);

            StandInPlayer.Tap(Shown<DailyRewardsPromptContent>("TK2D PROMPT").CollectBtn.gameObject);
            // Both must hold: more chips and the prompt gone.
            Assert.True(StandInPlayer.RunUntil(() => m_App.UserData.Chips > chips && Shown<DailyRewardsPromptContent>("TK2D PROMPT") == null, 6f), "chips collected");
            Assert.True(StandInPlayer.RunUntil(() => Shown<MainHUDContent>("TK2D HUD").ChipsLbl.text == m_App.UserData.Chips.ToString("N0"), 4f), "HUD chips");

            Assert.NotNull(Shown<MMTutorial01Content>("TK2D TUTORIAL"));
            StandInPlayer.Tap(Shown<ViewBlastMainMenuContent>("TK2D VIEW").BlastGameBtn.gameObject);
            ViewLottoCarouselContent carousel = null;
            // The carousel counts as ready only once its first card has data and its loader is
            // hidden.
            Assert.True(StandInPlayer.RunUntil(() => (carousel = Shown<ViewLottoCarouselContent>("TK2D VIEW")) != null
                && carousel.Cards[0].DataVO != null && !carousel.Cards[0].Loader.gameObject.activeSelf, 10f), "carousel");
            Assert.True(StandInPlayer.RunUntil(() => Shown<MMTutorial02Content>("TK2D TUTORIAL") != null, 4f), "carousel tutorial");
            ThemeCarouselCard card = carousel.Cards[0];
            Assert.Equal("Beach", card.TitleLbl.text);
            // The first jackpot button's minimum bet of 100 becomes the blast amount shown at 442.
            Assert.Equal("Bet 100", card.JackpotButtons[0].MinBetLbl.text);

            StandInPlayer.Tap(card.JackpotButtons[0].gameObject);
            LottoGameViewContent room = null;
            Assert.True(StandInPlayer.RunUntil(() => (room = Shown<LottoGameViewContent>("TK2D VIEW")) != null && room.LottoTickets[0].DataVO != null, 10f), "room");
            Assert.Equal("100", room.BlastBtn.AmountLbl.text);
            Assert.True(StandInPlayer.RunUntil(() => Shown<MMTutorial03Content>("TK2D TUTORIAL") != null, 4f), "room tutorial");

            chips = m_App.UserData.Chips;
            int xp = m_App.UserData.XP;
            StandInPlayer.Tap(room.BlastBtn.gameObject);
            // The bet is taken from the balance at the tap itself, before any frame runs.
            Assert.Equal(chips - 100, m_App.UserData.Chips);
            // A rise in XP is taken as the sign that the draw has finished.
            Assert.True(StandInPlayer.RunUntil(() => m_App.UserData.XP > xp, 15f), "draw");
            Assert.True(StandInPlayer.RunUntil(() => Shown<MMTutorial04Content>("TK2D TUTORIAL") != null, 4f), "results tutorial");
            // Final chips equal the balance before the blast, less the bet, plus the first
            // ticket's payout; e.g. 5000 before and a payout of 250 give 5000 - 100 + 250 = 5150.
            Assert.Equal(chips - 100 + room.LottoTickets[0].PayoutVO.Payout, m_App.UserData.Chips);
            Assert.True(StandInPlayer.RunUntil(() => Shown<MainHUDContent>("TK2D HUD").ChipsLbl.text == m_App.UserData.Chips.ToString("N0"), 4f), "HUD chips");

            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(Shown<MMTutorial04Content>("TK2D TUTORIAL").NextBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<MMTutorial05Content>("TK2D TUTORIAL") != null, 4f), "lines tutorial");
            // Taps Add on tickets 1 to 3; with ticket 0 that is four tickets at 100 each, hence
            // "400" at 462.
            for (int i = 1; i < 4; i++)
            {
                StandInPlayer.Tap(room.LottoTickets[i].AddBtn.gameObject);
            }
            Assert.True(StandInPlayer.RunUntil(() => Shown<MMTutorial06Content>("TK2D TUTORIAL") != null, 4f), "second draw tutorial");
            Assert.Equal("400", room.BlastBtn.AmountLbl.text);
        }
    }
}
