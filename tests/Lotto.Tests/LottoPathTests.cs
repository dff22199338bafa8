/*
 * Plays the first step of the daily path as a new guest. It opens the lotto card from the main
 * menu, quick-plays seven numbers and submits them. It then checks that the scratch card view
 * follows and that the HUD confirms the entry. The server's single recorded card play must hold
 * the same seven numbers.
 */
using System.Linq;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Game.LottoCards;
using DRAVAVAN.Lotto.Game.ScratchCard;
using DRAVAVAN.Lotto.UI;
using LottoServer;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class LottoPathTests : AppStartTests
    {
        [Fact]
        public void GuestPlaysTheLottoCardWithQuickPickAndThePathMovesOnToTheScratchCard()
        {
            EnterAsGuest();

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").LottoPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewLottoCardsContent>("UGUI VIEW") != null, 10f));
            ViewLottoCardsContent card = Shown<ViewLottoCardsContent>("UGUI VIEW");
            Assert.True(StandInPlayer.RunUntil(() => card.WelcomeBeginBtnLbl.text == "Let's Begin!", 5f));
            StandInPlayer.Tap(card.WelcomeBeginBtn.gameObject);
            StandInPlayer.Tap(card.TutorialBlocker.gameObject);
            // Submit's enabled look stays hidden until numbers are chosen, and quick play switches
            // it on.
            Assert.False(card.SubmitBtnEnabled.gameObject.activeSelf);

            StandInPlayer.Tap(card.QuickPlayBtn.gameObject);
            Assert.True(card.SubmitBtnEnabled.gameObject.activeSelf);
            // The picks are read from the buttons in the QuickSelected state, with each button's
            // Number text parsed as an int.
            int[] picked = card.LottoNumberContainer.GetComponentsInChildren<LottoNumberButton>()
                .Where(_b => _b.CurrentState == LottoNumberVO.State.QuickSelected).Select(_b => int.Parse(_b.Number)).ToArray();
            Assert.Equal(7, picked.Length);
            StandInPlayer.Tap(card.SubmitBtn.gameObject);

            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewScratchCardContent>("UGUI VIEW") != null, 15f));
            Assert.Equal("You're entered in Daytime Lotto Card!", Shown<ProgressBarHUDContent>("UGUI HUD").SubmissionLbl.text);
            PathCardPlay play = m_Server.State.FindUser(m_App.UserData.UUID, null).CardPlays.Single();
            // Both sides are sorted, so the order of selection or of storage does not matter.
            Assert.Equal(picked.OrderBy(_n => _n), play.Picks.OrderBy(_n => _n));
        }
    }
}
