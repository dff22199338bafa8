/*
 * AbstractCommand, SequentialCommand and ParallelCommand are checked without the engine, using
 * ManualCommand, which completes only when Finish is called. The tests cover ordering, completion
 * events, running only once, disposal and stopping a sequence. Everything runs synchronously, so
 * each assert follows straight after the call that should cause it.
 */
using System.Collections.Generic;
using Altetia.Command;
using Xunit;

namespace Lotto.Tests
{
	public class CommandTests
	{
		/// <summary>
		/// Completes only when told to, like a command waiting on a service.
		/// </summary>
		private class ManualCommand : AbstractCommand
		{
			/// <summary>
			/// Counts calls to ExecuteActual, showing whether Execute reached the command.
			/// </summary>
			public int Runs;

			protected override void ExecuteActual()
			{
				Runs++;
			}

			/// <summary>
			/// Exposes the protected CompleteCommand so a test decides when the command ends.
			/// </summary>
			public void Finish()
			{
				CompleteCommand();
			}
		}

		[Fact]
		public void SequentialCommandRunsItsCommandsInOrderThenCompletes()
		{
			List<string> log = new List<string>();
			ManualCommand second = new ManualCommand();
			SequentialCommand sequence = new SequentialCommand();
			sequence.AppendCommand(new ExecuteActionCommand(() => log.Add("first")));
			sequence.AppendCommand(second);
			sequence.AppendCommand(new ExecuteActionCommand(() => log.Add("third")));
			sequence.OnComplete += (s, e) => log.Add("complete");

			// The sequence halts at the second command, which hasn't finished, so "third" isn't
			// logged yet.
			sequence.Execute();
			Assert.Equal(new[] { "first" }, log);
			Assert.Equal(1, second.Runs);

			// Finishing the second command runs the third and completes the sequence within this
			// call; the sequence also disposes the finished command.
			second.Finish();
			Assert.Equal(new[] { "first", "third", "complete" }, log);
			Assert.Equal(CommandStateEnum.COMPLETE, sequence.State);
			Assert.True(second.IsDisposed);
		}

		[Fact]
		public void ParallelCommandCompletesWhenEveryCommandHasCompleted()
		{
			ManualCommand a = new ManualCommand();
			ManualCommand b = new ManualCommand();
			ParallelCommand parallel = new ParallelCommand(new List<ICommand> { a, b });
			int completed = 0;
			parallel.OnComplete += (s, e) => completed++;

			parallel.Execute();
			Assert.Equal(1, a.Runs);
			Assert.Equal(1, b.Runs);
			// Finishing b first must not complete the parallel command; only the last one does,
			// and it fires once.
			b.Finish();
			Assert.Equal(0, completed);
			a.Finish();
			Assert.Equal(1, completed);
		}

		[Fact]
		public void CommandRunsOnlyOnce()
		{
			ManualCommand command = new ManualCommand();
			command.Execute();
			// Execute while running and again after completion leaves Runs at 1.
			command.Execute();
			command.Finish();
			command.Execute();
			Assert.Equal(1, command.Runs);
		}

		[Fact]
		public void DisposedCommandNeverCompletes()
		{
			ManualCommand command = new ManualCommand();
			bool completed = false;
			command.OnComplete += (s, e) => completed = true;
			command.Execute();
			// Dispose before Finish means OnComplete never fires.
			command.Dispose();
			command.Finish();
			Assert.False(completed);
		}

		[Fact]
		public void StoppedSequenceHaltsAfterTheRunningCommand()
		{
			ManualCommand first = new ManualCommand();
			ManualCommand second = new ManualCommand();
			SequentialCommand sequence = new SequentialCommand(new List<ICommand> { first, second });
			sequence.Execute();
			// Stopping while the first command runs means its completion does not start the
			// second; the next Execute carries on with the second.
			sequence.StopSequence();
			first.Finish();
			Assert.Equal(0, second.Runs);

			sequence.Execute();
			Assert.Equal(1, second.Runs);
		}
	}
}
