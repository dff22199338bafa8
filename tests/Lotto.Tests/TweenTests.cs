using System;
using DG.Tweening;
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
        public void TweenReachesItsEndValueAndCallsOnComplete()
        {
            Transform target = new GameObject("Tweened").transform;
            bool completed = false;

            target.DOMove(new Vector3(2f, 4f, 0f), 0.25f).SetEase(Ease.OutQuad).OnComplete(() => completed = true);

            Assert.True(StandInPlayer.RunUntil(() => completed, 5f));
            Assert.Equal(new Vector3(2f, 4f, 0f), target.position);
        }
    }
}
