using System.Linq;
using DRAVAVAN.Lotto.AppMenu;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class AppMenuTests : AppStartTests
    {
        [Fact]
        public void GuestOpensTheAppMenuFromTheHUDTurnsTheMusicOffAndClosesIt()
        {
            StartApp();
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

            StandInPlayer.Tap(Shown<LottoHUDContent>("UGUI HUD").AppMenuBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewAppMenuContent>("UGUI APP MENU") != null, 10f));
            ViewAppMenuContent menu = Shown<ViewAppMenuContent>("UGUI APP MENU");
            StandInPlayer.RunFor(1f);
            ToggleAppMenuCell[] toggles = menu.GetComponentsInChildren<ToggleAppMenuCell>();
            Assert.Equal(new[] { "MUSIC", "SOUND EFFECTS" }, toggles.Select(_t => _t.LabelTxt.text));
            Assert.Equal("ON", toggles[0].ToggleTxt.text);

            StandInPlayer.Tap(toggles[0].gameObject);
            StandInPlayer.RunFor(0.5f);
            Assert.Equal("OFF", toggles[0].ToggleTxt.text);
            Assert.True(m_App.PendingLocalLoadUserData.IsMusicMuted);
            Assert.True(m_App.AudioManager.IsGroupMuted(AudioConstants.GROUP_MUSIC));
            Assert.False(m_App.AudioManager.IsGroupMuted(AudioConstants.GROUP_SFX));

            StandInPlayer.Tap(menu.CloseBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => !menu.gameObject.activeSelf, 3f));
            Assert.False(m_App.IsAppMenuShowing());
        }
    }
}
