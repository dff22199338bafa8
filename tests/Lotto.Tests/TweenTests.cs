/*
 * Checks TokenSpawnElement.AnimateTo: during its delay the token stays inactive, then it reaches
 * the target, raises OnAnimateCompleted and is inactive again. StandInPlayer is reset before and
 * after each test so engine state does not leak between tests.
 */
using System;
using DRAVAVAN.Lotto.UI;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class TweenTests : IDisposable
    {
        public TweenTests()
        {
            StandInPlayer.Reset();
        }

        public void Dispose()
        {
            StandInPlayer.Reset();
        }

        [Fact]
        public void FlyingTokenStaysHiddenForItsDelayThenReachesItsTargetAndReportsIt()
        {
            TokenSpawnElement token = new GameObject("Token").AddComponent<TokenSpawnElement>();
            bool completed = false;
            token.OnAnimateCompleted += (_sender, _e) => completed = true;

            token.AnimateTo(new Vector3(2f, 4f, 0f), 0.2f);
            // Half of the 0.2 delay, so the token must still be hidden.
            StandInPlayer.RunFor(0.1f);
            Assert.False(token.gameObject.activeSelf);

            Assert.True(StandInPlayer.RunUntil(() => completed, 5f));
            Assert.Equal(new Vector3(2f, 4f, 0f), token.transform.position);
            Assert.False(token.gameObject.activeSelf);
        }
    }
}
