/*
 * Drives the started app as a new player through guest login. It waits for the login view, taps
 * guest login and dismisses the notice that follows. It then checks that the main menu, HUD and
 * daily bonus prompt appear together for a guest account. Last, it checks that collecting the
 * bonus adds 100 tokens and leaves no error dialog.
 */
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class GuestLoginTests : AppStartTests
    {
        [Fact]
        public void NewPlayerWhoPlaysAsGuestReachesTheMainMenuWithItsHUDAndDailyBonus()
        {
            StartApp();
            // Shown cannot find the login view until the content manager exists, so one condition
            // waits for both, with up to 20 seconds for start-up.
            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<ViewLoginContent>("UGUI VIEW") != null, 20f));
            StandInPlayer.RunFor(2f);

            StandInPlayer.Tap(Shown<ViewLoginContent>("UGUI VIEW").GuestLoginBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<GenericErrorContent>("UGUI USER LOGIN") != null, 5f));
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(Shown<GenericErrorContent>("UGUI USER LOGIN").ActionButtonOne.gameObject);

            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyTokenBonusPromptContent>("UGUI PROMPT") != null, 20f));
            Assert.NotNull(Shown<ViewMainMenuContent>("UGUI VIEW"));
            Assert.NotNull(Shown<LottoHUDContent>("UGUI HUD"));
            Assert.Equal(0, m_App.UserData.UserType);
            // The balance is read while the prompt is open, so the later check measures only what
            // the collect button adds.
            long tokens = m_App.UserData.Tokens;
            StandInPlayer.RunFor(3f);

            StandInPlayer.Tap(Shown<DailyTokenBonusPromptContent>("UGUI PROMPT").CollectBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => m_App.IsAppStartUpComplete, 10f));
            Assert.Equal(tokens + 100, m_App.UserData.Tokens);
            Assert.Null(Shown<GenericErrorContent>("UGUI ERROR"));
        }
    }
}
