using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class BlastGameTests : AppStartTests
    {
        [Fact]
        public void GuestWhoPlaysArcadeReachesTheBlastMainMenuAndCollectsTheDailyChips()
        {
            StartApp();
            m_App.Camera2DTK2D.transform.position = new Vector3(0f, 0f, -100f);
            Assert.True(StandInPlayer.RunUntil(() => m_App.ContentManager != null && Shown<ViewLoginContent>("UGUI VIEW") != null, 20f));
            StandInPlayer.RunFor(2f);
            StandInPlayer.Tap(Shown<ViewLoginContent>("UGUI VIEW").GuestLoginBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<GenericErrorContent>("UGUI USER LOGIN") != null, 5f));
            StandInPlayer.RunFor(1f);
            StandInPlayer.Tap(Shown<GenericErrorContent>("UGUI USER LOGIN").ActionButtonOne.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyTokenBonusPromptContent>("UGUI PROMPT") != null, 20f));
            StandInPlayer.RunFor(3f);
            StandInPlayer.Tap(Shown<DailyTokenBonusPromptContent>("UGUI PROMPT").CollectBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => m_App.IsAppStartUpComplete, 10f));

            StandInPlayer.Tap(Shown<ViewMainMenuContent>("UGUI VIEW").BlastPlayBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<DailyRewardsPromptContent>("TK2D PROMPT") != null, 10f), "daily chips prompt");
            Assert.NotNull(Shown<ViewBlastMainMenuContent>("TK2D VIEW"));
            Assert.Null(Shown<ViewMainMenuContent>("UGUI VIEW"));
            int chips = m_App.UserData.Chips;
            Assert.Equal(chips.ToString("N0"), Shown<MainHUDContent>("TK2D HUD").ChipsLbl.text);
            StandInPlayer.RunFor(2f);

            StandInPlayer.Tap(Shown<DailyRewardsPromptContent>("TK2D PROMPT").CollectBtn.gameObject);
            StandInPlayer.RunFor(4f);
            Assert.True(m_App.UserData.Chips > chips, "chips collected");
            Assert.Equal(m_App.UserData.Chips.ToString("N0"), Shown<MainHUDContent>("TK2D HUD").ChipsLbl.text);
            Assert.Null(Shown<DailyRewardsPromptContent>("TK2D PROMPT"));
        }
    }
}
