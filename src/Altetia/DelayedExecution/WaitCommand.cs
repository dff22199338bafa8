using Altetia.Command;
using Altetia.DelayedExecution;
using Altetia.Util;

namespace Altetia.DelayedExecution
{
	/// <summary>
	/// Command that simply delays the execution flow in a non-blocking way for a given amount of
	/// seconds or frames.
	/// </summary>
	public class WaitCommand : AbstractCommand
	{
		private UpdateHandle m_UpdateHandle;
		private readonly float m_Amount;
		private readonly WaitType m_AmountType;

		public enum WaitType
		{
			Frames,
			Seconds
		}

		public WaitCommand(float amount, WaitType amountType)
		{
			m_Amount = amount;
			m_AmountType = amountType;
		}

		protected override void DisposeSelf ()
		{
			// The handle exists only after ExecuteActual has run, so it may still be null here.
			Janitor.SafeDispose(m_UpdateHandle);
			m_UpdateHandle = null;
			
			base.DisposeSelf ();
		}

		protected override void ExecuteActual()
		{
			m_UpdateHandle = UpdateHandle.Create("WaitOnCommand");

			switch (m_AmountType)
			{
			case WaitType.Frames:
					// The float is truncated to a whole number of frames, so 2.9 waits 2 frames.
					// Amounts below one wait a single frame.
					m_UpdateHandle.CallLaterFrames(m_Amount < 1f ? 1u : (uint)m_Amount, CompleteCommand);
					break;
				case WaitType.Seconds:
					m_UpdateHandle.CallLaterSeconds(m_Amount, CompleteCommand);
					break;
			}
		}
	}
}
