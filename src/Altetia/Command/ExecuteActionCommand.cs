using System;

namespace Altetia.Command
{
	/// <summary>
	/// Class to use for quick command wrappers for actions- don't expose it outside of whatever calling class you're using.
	/// If it's being used a lot, move it to concrete class.
	/// </summary>
	public class ExecuteActionCommand : AbstractCommand
	{
		private Action m_Action;

		public ExecuteActionCommand(Action action)
		{
			m_Action = action;
		}

		protected override void DisposeSelf()
		{
			m_Action = null;

			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			// Completion is reported right after the action returns; if the action throws, the
			// command stays EXECUTING and never completes.
			m_Action();
			CompleteCommand();
		}
	}
}
