/*
 * Runs a group of commands at once and completes when every one has raised OnComplete, counting
 * down from the collection size. Each subcommand is subscribed before it is executed, so one that
 * completes inside its own Execute is still counted.
 */
using System;
using System.Collections.Generic;

namespace Altetia.Command
{
	/// <summary>
	/// Command which runs its <see cref="ICommand"/>s in parallel. Once all commands
	/// are complete the <see cref="ParallelCommand"/> is considered complete.
	/// </summary>
	public class ParallelCommand : AbstractCommand
	{
		private ICollection<ICommand> m_SubCommands;
		/// <summary>
		/// Counts completions still awaited; with 3 subcommands it goes 3, 2, 1, 0, and the third
		/// completion triggers CompleteCommand.
		/// </summary>
		private int m_SubCommandsRemaining;

		public ParallelCommand() : this(new List<ICommand>()) {}
		public ParallelCommand(ICollection<ICommand> subCommands)
		{
			m_SubCommands = subCommands;
			m_SubCommandsRemaining = subCommands.Count;
		}

		public void AddCommand(ICommand command)
		{
			m_SubCommands.Add(command);
			// Recomputed from the collection size rather than incremented, so it always equals the
			// total count at the time of adding.
			m_SubCommandsRemaining = m_SubCommands.Count;
		}

		protected override void DisposeSelf()
		{
			if (m_SubCommands != null)
			{
				foreach (ICommand command in m_SubCommands)
				{
					if (command is IDisposable)
					{
						(command as IDisposable).Dispose();
					}
				}
			}
			
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			// With no subcommands nothing would ever raise OnComplete, so the command completes
			// immediately.
			if (m_SubCommands.Count == 0)
			{
				CompleteCommand();
				return;
			}

			foreach (ICommand command in m_SubCommands)
			{
				ExecuteSubCommand(command);
			}
		}

		private void ExecuteSubCommand(ICommand cmd)
		{
			cmd.OnComplete += HandleSubCommandOnComplete;
			cmd.Execute();
		}

		private void CompleteSubCommand(ICommand cmd)
		{
			m_SubCommandsRemaining--;
			// Unsubscribing stops this handler from counting the same command twice.
			cmd.OnComplete -= HandleSubCommandOnComplete;
		}

		private void HandleSubCommandOnComplete(object sender, EventArgs e)
		{
			CompleteSubCommand((ICommand)sender);
			CheckSumCommandsComplete();

		}

		private void CheckSumCommandsComplete()
		{
			if (m_SubCommandsRemaining > 0)
			{
				return;
			}
			
			CompleteCommand();
		}
	}
}
