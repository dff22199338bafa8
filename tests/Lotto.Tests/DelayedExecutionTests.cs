/*
 * Drives UpdateHandle's delayed calls and WaitCommand by stepping frames with StandInPlayer. Calls
 * fire after their delay unless cancelled, disposing a handle drops its calls and destroys its
 * GameObject, destroying the GameObject disposes the handle, and a frame wait completes through
 * the same loop.
 */
using Altetia.Command;
using Altetia.DelayedExecution;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
	/// <summary>
	/// xUnit runs the tests of one collection one after another, so these never touch the shared
	/// engine state at the same time.
	/// </summary>
	[Collection("Engine")]
	public class DelayedExecutionTests
	{
		[Fact]
		public void CallFiresAfterItsSecondsAndACancelledOneDoesNot()
		{
			UpdateHandle handle = UpdateHandle.Create("DelayedExecutionTests");
			bool fired = false;
			bool cancelledFired = false;
			float start = Time.realtimeSinceStartup;
			handle.CallLaterSeconds(0.2f, () => fired = true);
			// CallLaterSeconds returns an id that CancelCall takes. The cancelled call is due
			// first, at 0.1 s, so it would have fired before the awaited 0.2 s call if the cancel
			// had failed.
			uint cancelled = handle.CallLaterSeconds(0.1f, () => cancelledFired = true);
			handle.CancelCall(cancelled);

			StandInPlayer.RunUntil(() => fired, 2f);

			Assert.True(fired);
			Assert.True(Time.realtimeSinceStartup - start >= 0.2f);
			Assert.False(cancelledFired);
			handle.Dispose();
		}

		[Fact]
		public void DisposedHandleDropsItsCallsAndItsGameObject()
		{
			UpdateHandle handle = UpdateHandle.Create("DelayedExecutionTests");
			GameObject go = handle.gameObject;
			bool fired = false;
			handle.CallLaterFrames(1, () => fired = true);

			handle.Dispose();
			StandInPlayer.RunFor(0.1f);

			Assert.False(fired);
			// Unity's == overload reports a destroyed object as null.
			Assert.True(go == null);
			// Once the handle is disposed, scheduling returns 0 instead of a call id.
			Assert.Equal(0u, handle.CallLaterFrames(1, () => fired = true));
		}

		[Fact]
		public void DestroyingTheGameObjectDisposesTheHandleOnce()
		{
			UpdateHandle handle = UpdateHandle.Create("DelayedExecutionTests");
			bool fired = false;
			handle.CallLaterSeconds(0.05f, () => fired = true);

			Object.Destroy(handle.gameObject);
			StandInPlayer.RunFor(0.1f);

			Assert.True(handle.IsDisposed);
			Assert.False(fired);
			handle.Dispose();
		}

		[Fact]
		public void WaitCommandCompletesThroughTheFrameLoop()
		{
			WaitCommand wait = new WaitCommand(2, WaitCommand.WaitType.Frames);
			bool completed = false;
			wait.OnComplete += (s, e) => completed = true;
			wait.Execute();
			Assert.False(completed);

			StandInPlayer.RunUntil(() => completed, 1f);

			Assert.True(completed);
			Assert.Equal(CommandStateEnum.COMPLETE, wait.State);
		}
	}
}
