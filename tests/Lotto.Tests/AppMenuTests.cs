/*
 * A guest opens the app menu from the HUD and checks that its toggle cells are music then sound
 * effects, with music on. One tap on the music cell must flip its label, set the mute flag in the
 * locally saved user data and mute only the music audio group. Closing must hide the menu and
 * clear the app's menu-showing state.
 */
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
            EnterAsGuest();

            StandInPlayer.Tap(Shown<LottoHUDContent>("UGUI HUD").AppMenuBtn.gameObject);
            Assert.True(StandInPlayer.RunUntil(() => Shown<ViewAppMenuContent>("UGUI APP MENU") != null, 10f));
            ViewAppMenuContent menu = Shown<ViewAppMenuContent>("UGUI APP MENU");
            StandInPlayer.RunFor(1f);
            ToggleAppMenuCell[] toggles = menu.GetComponentsInChildren<ToggleAppMenuCell>();
            // Cells come back in child order, so index 0 is the music toggle used below.
            Assert.Equal(new[] { "MUSIC", "SOUND EFFECTS" }, toggles.Select(_t => _t.LabelTxt.text));
            Assert.Equal("ON", toggles[0].ToggleTxt.text);

            StandInPlayer.Tap(toggles[0].gameObject);
            StandInPlayer.RunFor(0.5f);
            Assert.Equal("OFF", toggles[0].ToggleTxt.text);
            Assert.True(m_App.PendingLocalLoadUserData.IsMusicMuted);
            Assert.True(m_App.AudioManager.IsGroupMuted(AudioConstants.GROUP_MUSIC));
            Assert.False(m_App.AudioManager.IsGroupMuted(AudioConstants.GROUP_SFX));

            StandInPlayer.Tap(menu.CloseBtn.gameObject);
            // The menu reference taken before is kept, and closing must leave that object
            // inactive.
            Assert.True(StandInPlayer.RunUntil(() => !menu.gameObject.activeSelf, 3f));
            Assert.False(m_App.IsAppMenuShowing());
        }
    }
}
