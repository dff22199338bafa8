/*
 * Drives the whole game through simulated taps and swipes, from a guest start through the blast
 * main menu into the Beach room, then checks the screens that follow each draw. Draws that must
 * produce a given outcome are forced through m_Server.ForceDraw before entering the room, and
 * unforced draws run where any result serves. Each test compares the labels the game shows with
 * its own user data and with the server's record of the same user, found by UUID. m_Room is shared
 * state: EnterBeachRoom, or the last test itself, fills it, and Blast and later checks read it, so
 * a room must be entered before any draw.
 */
using System.Linq;
using DRAVAVAN.Lotto.UI;
using LottoServer;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    /// <summary>
    /// What a blast room's draw earns beyond chips, and the room's and the blast main menu's other
    /// buttons, each from the program's start; the server forces the draw where a test needs it.
    /// </summary>
    [Collection("Engine")]
    public class ArcadeRoomTests : AppStartTests
    {
        /// <summary>
        /// The room view found on entering; null until a room is entered, so Blast before that
        /// would throw NullReferenceException.
        /// </summary>
        private LottoGameViewContent m_Room;

        /// <summary>
        /// From the blast main menu through the carousel into the Beach room at bet 100.
        /// </summary>
        private void EnterBeachRoom()
        {
            EnterAsGuest();
            EnterBlastMainMenu();
            StandInPlayer.Tap(Shown<ViewBlastMainMenuContent>("TK2D VIEW").BlastGameBtn.gameObject);
            ViewLottoCarouselContent carousel = null;
            // The assignment inside the lambda keeps the carousel found. Waiting for the first
            // card's data and a hidden loader keeps the next tap off a card that is still loading.
            Assert.True(StandInPlayer.RunUntil(() => (carousel = Shown<ViewLottoCarouselContent>("TK2D VIEW")) != null
                && carousel.Cards[0].DataVO != null && !carousel.Cards[0].Loader.gameObject.activeSelf, 10f), "carousel");
            // The first jackpot button of the first card is the entry the tests treat as bet 100.
            StandInPlayer.Tap(carousel.Cards[0].JackpotButtons[0].gameObject);
            // Waiting for the first ticket's data means the room can draw when Blast is tapped.
            Assert.True(StandInPlayer.RunUntil(() => (m_Room = Shown<LottoGameViewContent>("TK2D VIEW")) != null && m_Room.LottoTickets[0].DataVO != null, 10f), "room");
            // One more second of running before the caller acts on the room.
            StandInPlayer.RunFor(1f);
        }

        private void Blast()
        {
            StandInPlayer.Tap(m_Room.BlastBtn.gameObject);
        }

        /// <summary>
        /// Polls until a T is shown in the named group and fails with _what after _seconds. It then
        /// runs 1.5 seconds more, so the caller taps content that has had time to run.
        /// </summary>
        private T WaitFor<T>(string _groupID, string _what, float _seconds = 20f) where T : DRAVAVAN.Lotto.UI.BaseLottoTK2DContent
        {
            T content = null;
            Assert.True(StandInPlayer.RunUntil(() => (content = Shown<T>(_groupID)) != null, _seconds), _what);
            StandInPlayer.RunFor(1.5f);
            return content;
        }

        private UserState ServerUser()
        {
            // The server's user with the same UUID as the app's, so server-side counters such as
            // FreeSpins, Tickets and RedeemedSets can be checked directly.
            return m_Server.State.FindUser(m_App.UserData.UUID, null);
        }

        /// <summary>
        /// The chips the game shows are the server's.
        /// </summary>
        private void AssertChipsAgreeWithServer()
        {
            Assert.Equal(ServerUser().Chips, m_App.UserData.Chips);
        }

        [Fact]
        public void FiveMatchesOpenTheCurtainGameWhoseJackpotChipsArePaid()
        {
            // Forces a five-match draw, so this draw must lead into the curtain game.
            m_Server.ForceDraw = "5-matcher";
            EnterBeachRoom();
            Blast();

            // Order matters: the five-match tutorial comes first, then the curtain game opens with
            // its own tutorial over it.
            StandInPlayer.Tap(WaitFor<M5Tutorial01Content>("TK2D TUTORIAL", "five match tutorial").NextBtn.gameObject);
            CurtainMinigameContent curtain = WaitFor<CurtainMinigameContent>("TK2D MINIGAME", "curtain game");
            StandInPlayer.Tap(WaitFor<M5Tutorial02Content>("TK2D TUTORIAL", "curtain tutorial").NextBtn.gameObject);
            // Chips are read after the tutorials, so the check below measures only the curtain
            // prize: 100,000 added to this figure.
            int chips = m_App.UserData.Chips;
            StandInPlayer.Tap(curtain.SwipeInteractionArea.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => curtain.ContinueBtn.gameObject.activeSelf, 5f), "prize shown");
            Assert.Equal("100,000", curtain.AmountLbl.text);
            Assert.Equal(chips + 100000, m_App.UserData.Chips);
            AssertChipsAgreeWithServer();

            StandInPlayer.Tap(curtain.ContinueBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<CurtainMinigameContent>("TK2D MINIGAME") == null, 5f), "curtain closed");
        }

        [Fact]
        public void BlastLettersOpenTheBalloonRoundWhoseFreeBlastsPlayTheNextDrawsForNothing()
        {
            // Forces five BLAST letters; the modal must say so and promise up to 13 free draws.
            m_Server.ForceDraw = "blast-win-5";
            EnterBeachRoom();
            Blast();

            FreeBlastsAchievedModalContent modal = WaitFor<FreeBlastsAchievedModalContent>("TK2D UPPERMODAL", "free blasts modal");
            Assert.Equal("You got 5 BLAST letters!", modal.TitleLbl.text);
            Assert.Equal("You could earn up to 13 free draws!", modal.SubTitleLbl.text);
            // Tapping the blocker closes the modal so the bonus tutorial can follow.
            StandInPlayer.Tap(modal.Blocker.gameObject);
            StandInPlayer.Tap(WaitFor<BMTutorial01Content>("TK2D TUTORIAL", "bonus tutorial").NextBtn.gameObject);
            BalloonPopMinigameContent balloons = WaitFor<BalloonPopMinigameContent>("TK2D MINIGAME", "balloon round");
            StandInPlayer.Tap(WaitFor<BMTutorial02Content>("TK2D TUTORIAL", "balloon tutorial").NextBtn.gameObject);
            StandInPlayer.RunFor(0.5f);
            // Every balloon is popped; the total free draws is then read from the server, not from
            // the screen.
            foreach (BalloonElement balloon in balloons.Balloons)
            {
                StandInPlayer.Tap(balloon.gameObject);
            }
            Assert.True(StandInPlayer.RunUntil(() => balloons.ContinueBtn.gameObject.activeSelf, 5f), "balloons settled");
            int freeBlasts = ServerUser().FreeSpins;
            // Five balloons guarantee at least five, so anything lower means the server and the
            // round disagree.
            Assert.True(freeBlasts >= 5, "five balloons hold at least five free draws");
            Assert.Equal("You won " + freeBlasts + " free draws!", balloons.HeaderLbl.text);

            StandInPlayer.Tap(balloons.ContinueBtn.gameObject);
            // The blast button's label reading FREE shows the room now plays on free draws.
            Assert.True(StandInPlayer.RunUntil(() => m_Room.BlastBtn.AmountLbl.text == "FREE", 5f), "free draws in the room");
            int chips = m_App.UserData.Chips;
            // Clearing the forced draw lets the next free draw run unforced; the chips snapshot
            // before it measures what that draw won.
            m_Server.ForceDraw = null;
            Blast();
            // One free draw is used: for example 7 on the server becomes 6, and the free spins
            // label must then read 6.
            Assert.True(StandInPlayer.RunUntil(() => ServerUser().FreeSpins == freeBlasts - 1 && !m_Room.LottoTickets[0].IsGameBlasting, 20f), "a free draw played");
            AssertChipsAgreeWithServer();
            Assert.Equal((freeBlasts - 1).ToString(), m_Room.FreeSpinsPanel.FreeSpinsLbl.text);
            TMPro.TextMeshPro runningTotal = m_Room.FreeSpinsPanel.GetComponentsInChildren<TMPro.TextMeshPro>().Single(_label => _label.name == "RunningTotalLbl");
            // The chips won are formatted like the running total, with group separators: a gain of
            // 1200 gives "1,200 CHIPS".
            string won = (m_App.UserData.Chips - chips).ToString("N0") + " CHIPS";
            Assert.True(StandInPlayer.RunUntil(() => runningTotal.text == won, 5f), "the free draws' chips " + runningTotal.text);
        }

        [Fact]
        public void AWonDrawIsDoubledUpUntilALossWhichTheRescueVideoWinsBack()
        {
            // No draw is forced; the ticker check below expects this draw to win 100 chips, which
            // opens the double-up offer.
            EnterBeachRoom();
            Blast();
            Assert.True(StandInPlayer.RunUntil(() => m_Room.MinigameBtn.Particles.activeSelf, 20f), "double-up offered");
            StandInPlayer.RunFor(1.5f);
            int chips = m_App.UserData.Chips;
            AssertChipsAgreeWithServer();
            Assert.Equal("YOU WON 100 CHIPS!", m_Room.Ticker.TickerLbl.text);
            // The disclaimer's depth is noted so the test can check it is the same after the
            // double-up closes.
            float disclaimerDepth = m_App.DisclaimerController.transform.position.z;

            StandInPlayer.Tap(m_Room.MinigameBtn.gameObject);
            HighLowMinigameContent game = WaitFor<HighLowMinigameContent>("TK2D MINIGAME", "double-up");
            // Starting the double-up stakes the 100 won, so chips drop by 100.
            Assert.Equal(chips - 100, m_App.UserData.Chips);
            int total = 100;
            RescueVideoErrorContent rescue = null;
            // Each red tap either loses, which shows the rescue error, or wins and doubles the
            // total. Trace: total 100, a win shows "TOTAL: 200", total becomes 200 and the earn
            // label must read "Earn: 400". The loop stops at the first loss or after 30 flips.
            for (int flip = 0; rescue == null && flip < 30; flip++)
            {
                StandInPlayer.Tap(game.RedBtn.gameObject);
                Assert.True(StandInPlayer.RunUntil(() => (rescue = Shown<RescueVideoErrorContent>("TK2D ERROR")) != null
                    || game.Ticker.LabelLbl.text == "TOTAL: " + (total * 2).ToString("N0"), 10f), "flip " + flip);
                if (rescue == null)
                {
                    total *= 2;
                    Assert.Equal("Earn: " + (total * 2).ToString("N0"), game.DoubleLbl.GetComponentInChildren<TMPro.TextMeshPro>().text);
                    StandInPlayer.RunFor(1.5f);
                }
            }
            // A loss must come within 30 flips; after it the ticker total is 0.
            Assert.NotNull(rescue);
            Assert.Equal("TOTAL: 0", game.Ticker.LabelLbl.text);
            StandInPlayer.RunFor(1.5f);
            // The rescue video wins back the total lost on the last flip.
            StandInPlayer.Tap(rescue.VideoBtn.gameObject);

            Assert.True(StandInPlayer.RunUntil(() => Shown<HighLowMinigameContent>("TK2D MINIGAME") == null, 15f), "double-up over");
            Assert.Equal(disclaimerDepth, m_App.DisclaimerController.transform.position.z);
            // The staked 100 is replaced by the total: two wins give total 400, so chips end 300
            // above the figure taken before the double-up.
            Assert.Equal(chips - 100 + total, m_App.UserData.Chips);
            AssertChipsAgreeWithServer();
        }

        [Fact]
        public void ALevelThatUnlocksARoomPaysItsChipsOnceAndOffersTheNewRoom()
        {
            // Forces a draw that reaches level 4, which must pay 4,000 chips, show level 4 on the
            // HUD and unlock the Casino room.
            m_Server.ForceDraw = "level-up";
            EnterBeachRoom();
            Blast();

            LevelUpPromptContent levelUp = WaitFor<LevelUpPromptContent>("TK2D PROMPT", "level up");
            Assert.Equal("Level 4", levelUp.LevelLbl.text);
            Assert.Equal("4,000", levelUp.ChipsLbl.text);
            Assert.Equal("4", Shown<MainHUDContent>("TK2D HUD").ProfileBtn.LevelLbl.text);
            StandInPlayer.Tap(levelUp.OkBtn.gameObject);
            NewRoomPromptContent newRoom = WaitFor<NewRoomPromptContent>("TK2D PROMPT", "new room");
            AssertChipsAgreeWithServer();
            Assert.Equal("Casino", newRoom.ThemeLbl.text);
            // The unlock is kept in the app's user data as well as shown in the prompt.
            Assert.True(m_App.UserData.ThemeInstances.Single(_t => _t.Theme.Name == "Casino").IsUnlocked);

            StandInPlayer.Tap(newRoom.PlayNowBtn.gameObject);
            // Play Now must replace the Beach room with a different room view whose ticker
            // welcomes the player to Casino.
            Assert.True(StandInPlayer.RunUntil(() => Shown<LottoGameViewContent>("TK2D VIEW") != m_Room && Shown<LottoGameViewContent>("TK2D VIEW") != null
                && Shown<LottoGameViewContent>("TK2D VIEW").Ticker.TickerLbl.text == "WELCOME TO CASINO!", 15f), "Casino room");
        }

        [Fact]
        public void TreasureBallsUnlockTheItemsAndTheFullSetIsRedeemedOnceForItsChips()
        {
            // Forces a draw that gains a treasure item; the first one opens two tutorials, and the
            // modal is closed only after they are gone.
            m_Server.ForceDraw = "collection-item-gained";
            EnterBeachRoom();
            Blast();

            CollectionItemAchievedModalContent item = WaitFor<CollectionItemAchievedModalContent>("TK2D UPPERMODAL", "treasure item", 25f);
            Assert.Equal("Beach Treasure 1", item.CollectionItemLbl.text);
            StandInPlayer.Tap(WaitFor<TCTutorial01Content>("TK2D TUTORIAL", "treasure tutorial").NextBtn.gameObject);
            StandInPlayer.Tap(WaitFor<TCTutorial02Content>("TK2D TUTORIAL", "treasure tutorial 2").NextBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<TCTutorial02Content>("TK2D TUTORIAL") == null, 5f), "tutorial done");
            StandInPlayer.Tap(item.Blocker.gameObject);
            Assert.Equal("1/5", m_Room.CollectionsBtn.ProgressLbl.text);

            // Items 2 to 5 each take one more draw, each started only after the previous item
            // modal has closed.
            for (int i = 2; i <= 5; i++)
            {
                Assert.True(StandInPlayer.RunUntil(() => Shown<CollectionItemAchievedModalContent>("TK2D UPPERMODAL") == null, 5f), "item modal closed");
                Blast();
                item = WaitFor<CollectionItemAchievedModalContent>("TK2D UPPERMODAL", "treasure item " + i, 25f);
                Assert.Equal("Beach Treasure " + i, item.CollectionItemLbl.text);
                StandInPlayer.RunFor(5f);
                StandInPlayer.Tap(item.Blocker.gameObject);
            }
            Assert.Equal("5/5", m_Room.CollectionsBtn.ProgressLbl.text);

            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(m_Room.CollectionsBtn.gameObject);
            CollectionsPromptContent prompt = WaitFor<CollectionsPromptContent>("TK2D PROMPT", "collections");
            // CollectGO shown means the complete set can be redeemed.
            Assert.True(prompt.CollectGO.activeSelf);
            int chips = m_App.UserData.Chips;
            StandInPlayer.Tap(prompt.TapToCollectBtn.gameObject);
            PrizeWheelWinModalContent award = WaitFor<PrizeWheelWinModalContent>("TK2D SPECIAL_PROMPT", "set award");
            Assert.Equal("5,000", award.AmountLbl.text);
            StandInPlayer.Tap(award.CollectBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => prompt.CollectedGO.activeSelf, 5f), "set redeemed");
            // Redeeming pays 5,000 chips, and the server records set "1" as redeemed.
            Assert.Equal(chips + 5000, m_App.UserData.Chips);
            AssertChipsAgreeWithServer();
            Assert.Contains("1", ServerUser().RedeemedSets);
        }

        [Fact]
        public void ATicketsNumbersArePickedInTheModalWhichRefusesAnIncompletePick()
        {
            // No forced draw: only the number picker is used.
            EnterBeachRoom();
            StandInPlayer.RunFor(2f);
            LottoTicketElement ticket = m_Room.LottoTickets[0];
            string oldID = ticket.DataVO.ID;

            StandInPlayer.Tap(ticket.RefreshBtn.gameObject);
            CustomNumberModalContent modal = WaitFor<CustomNumberModalContent>("TK2D UPPERMODAL", "number picker");
            // The picker's buttons are taken in number order, so number n is buttons[n - 1] and
            // buttons[39] is 40.
            NumberSelectButton[] buttons = modal.numberSelect.GetComponentsInChildren<NumberSelectButton>();
            // Clearing first means only the taps below count as the pick.
            StandInPlayer.Tap(modal.clearBtn.gameObject);
            foreach (int number in new[] { 3, 14, 25, 36 })
            {
                StandInPlayer.Tap(buttons[number - 1].gameObject);
            }
            // Four numbers are not a full pick: save must stay disabled and the same modal stay
            // open.
            StandInPlayer.Tap(modal.saveBtn.gameObject);
            StandInPlayer.RunFor(1f);
            Assert.False(modal.saveBtn.IsEnabled);
            Assert.Same(modal, Shown<CustomNumberModalContent>("TK2D UPPERMODAL"));

            // Number 40 completes the five-number pick, so saving now closes the modal.
            StandInPlayer.Tap(buttons[39].gameObject);
            StandInPlayer.Tap(modal.saveBtn.gameObject);
            // A saved pick gives the ticket a new ID, so a change of ID marks the save as done.
            Assert.True(StandInPlayer.RunUntil(() => Shown<CustomNumberModalContent>("TK2D UPPERMODAL") == null && ticket.DataVO.ID != oldID, 10f), "numbers saved");
            int[] picked = { 3, 14, 25, 36, 40 };
            Assert.Equal(picked, ticket.DataVO.Numbers);
            Assert.Equal(picked, ticket.TicketNumbers.Select(_n => _n.Number));
            // The server stores the numbers under the new ID and no longer holds the old ticket.
            Assert.Equal(picked, ServerUser().Tickets[ticket.DataVO.ID]);
            Assert.False(ServerUser().Tickets.ContainsKey(oldID));
        }

        [Fact]
        public void TheBonusSpinPaysItsWedgeAndTheRoomsHelpShowsThePaytableOfEachBet()
        {
            EnterAsGuest();
            EnterBlastMainMenu();
            StandInPlayer.Tap(Shown<ViewBlastMainMenuContent>("TK2D VIEW").PrizeWheelBtn.gameObject);
            PrizeWheelMinigameContent wheel = WaitFor<PrizeWheelMinigameContent>("TK2D MINIGAME", "prize wheel");
            Assert.NotNull(WaitFor<PWTutorial01Content>("TK2D TUTORIAL", "wheel tutorial"));
            int chips = m_App.UserData.Chips;
            long tokens = m_App.UserData.Tokens;
            // A tap alone must not spin the wheel; the downward swipe that follows does.
            StandInPlayer.Tap(wheel.SwipeArea.gameObject);
            StandInPlayer.RunFor(1f);
            Assert.Null(Shown<PrizeWheelWinModalContent>("TK2D PROMPT"));
            StandInPlayer.Swipe(wheel.SwipeArea.gameObject, new Vector2(0f, -200f));
            Assert.True(StandInPlayer.RunUntil(() => Shown<PWTutorial01Content>("TK2D TUTORIAL") == null, 5f), "tutorial done on the spin");
            PrizeWheelWinModalContent win = WaitFor<PrizeWheelWinModalContent>("TK2D PROMPT", "wheel win", 15f);
            AssertChipsAgreeWithServer();
            // The win label must equal chips gained plus tokens gained, so a wedge of either kind
            // passes: a 2,500 chip wedge with no tokens gives "2,500".
            Assert.Equal(win.AmountLbl.text, (m_App.UserData.Chips - chips + m_App.UserData.Tokens - tokens).ToString("N0"));
            StandInPlayer.Tap(win.CollectBtn.gameObject);
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(wheel.CloseBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<PrizeWheelMinigameContent>("TK2D MINIGAME") == null, 5f), "wheel closed");

            StandInPlayer.Tap(Shown<ViewBlastMainMenuContent>("TK2D VIEW").BlastGameBtn.gameObject);
            ViewLottoCarouselContent carousel = null;
            Assert.True(StandInPlayer.RunUntil(() => (carousel = Shown<ViewLottoCarouselContent>("TK2D VIEW")) != null
                && carousel.Cards[0].DataVO != null && !carousel.Cards[0].Loader.gameObject.activeSelf, 10f), "carousel");
            StandInPlayer.Tap(carousel.Cards[0].JackpotButtons[0].gameObject);
            // As in EnterBeachRoom, but only the room itself is waited for, since just the help
            // screen is used.
            Assert.True(StandInPlayer.RunUntil(() => (m_Room = Shown<LottoGameViewContent>("TK2D VIEW")) != null, 10f), "room");
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(m_Room.HelpBtn.gameObject);
            HelpModalContent help = WaitFor<HelpModalContent>("TK2D PROMPT", "help");
            // For each bet, the last label in the first odds cell of the in-order paytable must
            // read 100000, 500000 and 1000000.
            Assert.Equal(new[] { "100000", "500000", "1000000" }, help.paytables.Select(_p => _p.InOrderPaytable.OddsCells[0].GetComponentsInChildren<TMPro.TextMeshPro>().Last().text));
            // The any-order paytable of the first bet pays 10000 in its first odds cell.
            Assert.Equal("10000", help.paytables[0].AnyOrderPaytable.OddsCells[0].GetComponentsInChildren<TMPro.TextMeshPro>().Last().text);
            StandInPlayer.Tap(help.closeBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<HelpModalContent>("TK2D PROMPT") == null, 5f), "help closed");
        }
    }
}
