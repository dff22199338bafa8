/*
 * Plays later steps of the daily lotto path as a guest by marking earlier set items done on the
 * server's user record before Play is tapped. That makes Play open the game for the next step: the
 * power ball after steps 1 to 3, the scratch card after 1 to 4 and 6, and the path's end after 7.
 * EnterWithYesterdaysCard also seeds a card played against the server's own draw for the day
 * before. Each test taps through the views and checks both what they show and what the server
 * record holds, such as steps done, card plays and tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVAVAN.Lotto.Game.LottoCards;
using DRAVAVAN.Lotto.Game.PowerBall;
using DRAVAVAN.Lotto.Game.PrizeWheel;
using DRAVAVAN.Lotto.Game.ScratchCard;
using DRAVAVAN.Lotto.UI;
using LottoServer;
using TMPro;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class LottoPathGamesTests : AppStartTests
    {
        /// <summary>
        /// The guest is on the main menu with today's path done up to the step of the given set
        /// item.
        /// </summary>
        private UserState EnterWithStepsDone(params int[] _setItemIDs)
        {
            EnterAsGuest();
            // Later asserts read this same record, for example PathStepsDone and CardPlays, and
            // the edits below go straight into it.
            UserState user = m_Server.State.FindUser(m_App.UserData.UUID, null);
            // The path fields are set only after the server has stamped today's daily bonus on
            // this user, that is, once start-up has got that far.
            Assert.True(StandInPlayer.RunUntil(() => user.LastDailyBonus.Date == DateTime.UtcNow.Date, 10f));
            StandInPlayer.RunFor(1f);
            // PathDay is today's UTC date so the steps count for today. UnionWith keeps steps
            // already recorded and ignores duplicate IDs.
            user.PathDay = DateTime.UtcNow.Date;
            user.PathStepsDone.UnionWith(_setItemIDs);
            return user;
        }

        [Fact]
        public void SevenOfFifteenCardRevealsSevenMatchingCellsAndItsRewardDialogShowsCopy()
        {
            UserState user = EnterWithStepsDone(1, 2, 3, 4, 6);
            long tokens = m_App.UserData.Tokens;

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").LottoPlayBtn.gameObject);
            // A dialog opens on the error layer over the card, and it must be dismissed with its
            // first action button before the reveal button is tapped.
            Assert.True(StandInPlayer.RunUntil(() => Shown<GenericErrorContent>("UGUI ERROR") != null, 20f));
            ViewScratchCard3of6Content card = Shown<ViewScratchCard3of6Content>("UGUI VIEW");
            // Inactive cells are filtered out so only the displayed ones are counted.
            ScratchCardNumber[] cells = card.MatchNumbersContainer.GetComponentsInChildren<ScratchCardNumber>().Where(_c => _c.gameObject.activeSelf).ToArray();
            Assert.Equal(15, cells.Length);
            // Cells are grouped by their shown number and the largest group is taken. For example,
            // one number on seven cells plus eight other numbers gives 7.
            Assert.Equal(7, cells.GroupBy(_c => _c.NumberTxt.text).Max(_g => _g.Count()));
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(Shown<GenericErrorContent>("UGUI ERROR").ActionButtonOne.gameObject);

            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(card.RevealAllBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<RewardErrorContent>("UGUI ERROR") != null, 15f));
            RewardErrorContent reward = Shown<RewardErrorContent>("UGUI ERROR");
            string[] texts = reward.GetComponentsInChildren<TextMeshProUGUI>().Where(_t => _t.gameObject.activeInHierarchy).Select(_t => _t.text).ToArray();
            // A visible text still starting with CP_ would be an unreplaced copy key, since a
            // missing copy comes back as its key.
            Assert.DoesNotContain(texts, _t => _t.StartsWith("CP_"));
            // Revealing the card has recorded set item 7 as done on the server.
            Assert.True(user.PathStepsDone.Contains(7));
            // Read before the dialog closes. If the reward is not tokens, the final balance check
            // is passed without comparing.
            bool isTokens = reward.TokenContainer.activeSelf;

            StandInPlayer.RunFor(3f);
            StandInPlayer.Tap(reward.ActionButtonOne.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<RewardErrorContent>("UGUI ERROR") == null, 10f));
            Assert.True(!isTokens || m_App.UserData.Tokens > tokens);
        }
    
        [Fact]
        public void PowerBallLandsInTheCupOfTheServersPrizeAndCreditsItThenThePathGoesOn()
        {
            UserState user = EnterWithStepsDone(1, 2, 3);
            long serverTokens = user.Tokens;
            long tokens = m_App.UserData.Tokens;

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").LottoPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewPowerBallContent>("UGUI VIEW") != null, 20f));
            ViewPowerBallContent game = Shown<ViewPowerBallContent>("UGUI VIEW");
            // The server's balance is already raised by the time the view shows, so this
            // difference is the prize the launch must land on.
            long won = user.Tokens - serverTokens;
            StandInPlayer.RunFor(1.5f);
            StandInPlayer.Tap(game.LaunchBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<RewardErrorContent>("UGUI ERROR") != null, 20f));

            // The cup nearest the ball's final anchored position must lie within one unit of it,
            // so the ball has come to rest in that cup.
            BallTarget cup = game.BallTargets.OrderBy(_t => (_t.CupPosition - game.Ball.anchoredPosition).magnitude).First();
            Assert.InRange((cup.CupPosition - game.Ball.anchoredPosition).magnitude, 0f, 1f);
            // The cup shows the server's prize with group separators, for example 1500 as "1,500"
            // under an English culture, or "$10" when the server credited nothing.
            Assert.Equal(won > 0 ? won.ToString("N0") : "$10", cup.PrizeValueText.text);

            StandInPlayer.RunFor(3f);
            StandInPlayer.Tap(Shown<RewardErrorContent>("UGUI ERROR").ActionButtonOne.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewPrizeWheelContent>("UGUI VIEW") != null, 20f));
            // After the reward dialog closes, the client balance equals the starting balance plus
            // exactly the server's prize.
            Assert.Equal(tokens + won, m_App.UserData.Tokens);

            // After its intro spin the wheel turns only for a forward drag, not for a still press.
            ViewPrizeWheelContent wheel = Shown<ViewPrizeWheelContent>("UGUI VIEW");
            // The spin button stays disabled through the intro spin, and being enabled is the sign
            // that the wheel accepts input.
            Assert.True(StandInPlayer.RunUntil(() => wheel.SpinBtn.enabled, 10f), "intro spin");
            StandInPlayer.Tap(wheel.SpinBtn.gameObject);
            Assert.True(wheel.SpinBtn.enabled, "wheel spun for a still press");
            // A 200-unit drag with negative y counts as the forward drag, and it disables the
            // button for the spin.
            StandInPlayer.Swipe(wheel.SpinBtn.gameObject, new Vector2(0f, -200f));
            Assert.False(wheel.SpinBtn.enabled);
            // The win particles playing marks that the spin has ended.
            Assert.True(StandInPlayer.RunUntil(() => wheel.WinParticles.isPlaying, 15f), "wheel spun");
        }
    
        /// <summary>
        /// The guest played yesterday's daily card with three of the drawn numbers.
        /// </summary>
        private UserState EnterWithYesterdaysCard()
        {
            UserState user = EnterWithStepsDone();
            DateTime yesterday = DateTime.UtcNow.Date.AddDays(-1);
            // Draws seven numbers from 1 to 35 for yesterday's daytime draw, the same draw the
            // server checks the card against.
            List<int> drawn = m_Server.State.Draw(yesterday, "daytime", 7, 35);
            // Takes exactly three drawn numbers plus four undrawn ones. For example, if the draw
            // were 2, 5, 9, 14, 20, 27, 33, the picks would be 2, 5, 9, 1, 3, 4, 6.
            List<int> picks = drawn.Take(3).Concat(Enumerable.Range(1, 35).Except(drawn).Take(4)).ToList();
            // No power number is picked, and the card was both played and drawn yesterday.
            user.CardPlays.Add(new PathCardPlay { Picks = picks, SecondaryPicks = new List<int>(), PlayDay = yesterday, DrawDay = yesterday });
            return user;
        }

        [Fact]
        public void PartialWinShowsOnceWithItsTokensAndNotAgain()
        {
            EnterWithYesterdaysCard();
            long tokens = m_App.UserData.Tokens;
            ViewMainMenuContent menu = Shown<ViewMainMenuContent>("UGUI VIEW");

            StandInPlayer.Tap(menu.LottoPlayBtn.gameObject);
            // On this Play the partial win prompt shows before the card view, with its matched
            // layout active.
            Assert.True(StandInPlayer.RunUntil(() => Shown<PartialWinPromptContent>("UGUI PROMPT") != null, 20f));
            PartialWinPromptContent prompt = Shown<PartialWinPromptContent>("UGUI PROMPT");
            Assert.True(prompt.MatchedLayout.activeSelf);
            StandInPlayer.RunFor(4f);
            StandInPlayer.Tap(prompt.CloseBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<PartialWinPromptContent>("UGUI PROMPT") == null, 10f));
            // The three matches pay 10 tokens, credited by the time the prompt has closed.
            Assert.Equal(tokens + 10, m_App.UserData.Tokens);

            // Waits for a new main menu instance, by reference, before tapping Play again. The
            // second Play must open the card view with no prompt.
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewMainMenuContent>("UGUI VIEW") != menu, 10f));
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").LottoPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewLottoCardsContent>("UGUI VIEW") != null, 20f));
            Assert.Null(Shown<PartialWinPromptContent>("UGUI PROMPT"));
        }

        [Fact]
        public void DidIWinFromThePartialWinListsYesterdaysCardWithItsMatches()
        {
            EnterWithYesterdaysCard();

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").LottoPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<PartialWinPromptContent>("UGUI PROMPT") != null, 20f));
            StandInPlayer.RunFor(4f);
            StandInPlayer.Tap(Shown<PartialWinPromptContent>("UGUI PROMPT").DidIWinBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DidIWinPromptContent>("UGUI PROMPT") != null, 20f));

            DidIWinPromptContent results = Shown<DidIWinPromptContent>("UGUI PROMPT");
            Assert.True(results.LottoCardContainer.gameObject.activeSelf);
            LottoCardElement card = results.LottoCardContainer.GetComponentsInChildren<LottoCardElement>().Single();
            // Exactly the three drawn numbers on yesterday's card are marked as picked.
            Assert.Equal(3, card.GetComponentsInChildren<LottoCardPickedNumberElement>().Count(_n => _n.gameObject.activeSelf && _n.IsPicked));

            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(results.VIPLottoCardsBtn.gameObject);
            // No VIP cards were played, so the empty-data container shows instead of the VIP card
            // container.
            Assert.True(results.NoCardDataContainer.gameObject.activeSelf, "no cards played");
            Assert.False(results.VIPLottoCardContainer.gameObject.activeSelf);
            StandInPlayer.Tap(results.PowerPrizeCardsBtn.gameObject);
            Assert.True(results.PowerPrizeCardContainer.gameObject.activeSelf);
            Assert.Single(results.PowerPrizeCardContainer.GetComponentsInChildren<LottoCardPowerPrizeElement>());
            StandInPlayer.Tap(results.DateDropdownBtn.gameObject);
            // Selects the second week in the dropdown. Picking it closes the dropdown, and the
            // date label takes that week's date in the same format.
            DidIWinDropdownWeekElement week = results.DropdownPrompt.GetComponentsInChildren<DidIWinDropdownWeekElement>()[1];
            StandInPlayer.Tap(week.WeekBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => !results.DropdownPrompt.gameObject.activeSelf, 10f));
            Assert.Equal(week.CurrentDate.ToString("yyyy MMMMM dd"), results.DateLbl.text);
        }
    
        [Fact]
        public void PowerPrizeCardShowsThePickedPowerNumberBeforeItIsSent()
        {
            UserState user = EnterWithStepsDone(1, 2);

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").LottoPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewLottoCardsContent>("UGUI VIEW") != null, 20f));
            ViewLottoCardsContent card = Shown<ViewLottoCardsContent>("UGUI VIEW");
            // The begin button is tapped only once its label reads "Let's Begin!".
            Assert.True(StandInPlayer.RunUntil(() => card.WelcomeBeginBtnLbl.text == "Let's Begin!", 5f));
            StandInPlayer.Tap(card.WelcomeBeginBtn.gameObject);
            StandInPlayer.Tap(card.TutorialBlocker.gameObject);
            // Quick play and submit run twice, a second apart. The encouragement prompt is awaited
            // only after the second round.
            StandInPlayer.Tap(card.QuickPlayBtn.gameObject);
            StandInPlayer.Tap(card.SubmitBtn.gameObject);
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(card.QuickPlayBtn.gameObject);
            StandInPlayer.Tap(card.SubmitBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<PowerPrizeEncouragementPromptContent>("UGUI PROMPT") != null, 10f));
            PowerPrizeEncouragementPromptContent prompt = Shown<PowerPrizeEncouragementPromptContent>("UGUI PROMPT");
            // While the prompt is open the server has no card play yet, so the play is sent only
            // after Continue.
            Assert.Empty(user.CardPlays);

            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(prompt.ContinueBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => user.CardPlays.Count == 1, 10f));
            // The single secondary pick the server received is the power number the prompt
            // displayed.
            Assert.Equal(prompt.PowerNumberLbl.text, user.CardPlays[0].SecondaryPicks.Single().ToString());
        }

        [Fact]
        public void PathsEndShowsTheGreatJobModalWithItsTokensCredited()
        {
            UserState user = EnterWithStepsDone(1, 2, 3, 4, 6, 7);
            long tokens = m_App.UserData.Tokens;

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").LottoPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<GreatJobModalContent>("UGUI MODAL") != null, 20f));
            GreatJobModalContent modal = Shown<GreatJobModalContent>("UGUI MODAL");
            // The label and the client balance both reflect the same 250-token reward.
            Assert.Equal("250 Tokens", modal.TokensAmountLbl.text);
            Assert.Equal(tokens + 250, m_App.UserData.Tokens);
            // The six seeded steps plus one more, recorded on reaching the path's end, make 7.
            Assert.Equal(6 + 1, user.PathStepsDone.Count);

            StandInPlayer.RunFor(3f);
            StandInPlayer.Tap(modal.ContinueBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<GreatJobModalContent>("UGUI MODAL") == null && Shown<ViewMainMenuContent>("UGUI VIEW") != null, 10f));
        }
    }
}
