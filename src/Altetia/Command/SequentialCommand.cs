/*
 * Runs commands one at a time from a queue: each is removed from the front, subscribed to and
 * executed, and its completion handler disposes it and starts the next. An empty queue completes
 * the sequence. StopSequence sets State back to IDLE, which ExecuteNextInQueue treats as a stop
 * once the current subcommand finishes. Disposal tears down the running subcommand and every
 * queued one.
 */
using System;
using System.Collections.Generic;

namespace Altetia.Command
{
    /// <summary>
	/// Command which runs its <see cref="ICommand"/>s sequentially. Each command is
	/// "chained" to the next, so an <see cref="ICommand"/> will not be executed until
	/// the previous one has been completed.
	/// </summary>
	public class SequentialCommand : AbstractCommand
	{
        private List<ICommand> m_SubCommands;
        /// <summary>
        /// Already removed from m_SubCommands when it starts, so disposal has to handle it
        /// separately.
        /// </summary>
        private ICommand m_ActiveSubCommand;

        public SequentialCommand() : this(new List<ICommand>()) {}
        public SequentialCommand(List<ICommand> subCommands)
        {
            m_SubCommands = subCommands;
        }
        
        protected override void DisposeSelf()
        {
            // The active command is no longer in the list, so it is disposed here or the loop
            // below would miss it.
            DisposeActiveSubCommand();
            if (m_SubCommands != null)
            {
                foreach (ICommand cmd in m_SubCommands)
                {
                    if (cmd is IDisposable)
                    {
                        (cmd as IDisposable).Dispose();
                    }
                }
                m_SubCommands = null;
            }
           
            base.DisposeSelf();
        }

        public void AppendCommand(ICommand cmd)
        {
            m_SubCommands.Add(cmd);
        }

        public void InsertCommand(int index, ICommand cmd)
        {
            m_SubCommands.Insert(index, cmd);
        }

        public int Count
        {
            get { return m_SubCommands.Count; }
        }
			
        /// <summary>
        /// Smooth stop of the sequence. Wont stop the currently
        /// executing subcommand of the sequence.
        /// </summary>
        public void StopSequence()
        {
            // This is checked for in ExecuteNextInQueue
            if (State != CommandStateEnum.EXECUTING)
                return;

            // Leaves the active subcommand running; when it completes, ExecuteNextInQueue sees
            // IDLE and starts nothing, so the remaining commands stay queued.
            State = CommandStateEnum.IDLE;
        }

        protected override void ExecuteActual()
        {
            ExecuteNextInQueue();
        }

        private void ExecuteNextInQueue()
        {
            if (State != CommandStateEnum.EXECUTING)
                return;

            // A sequence built with no commands, or one whose queue has run out, completes here.
            if (m_SubCommands.Count == 0)
            {
                CompleteCommand();
            }
            else
            {
                m_ActiveSubCommand = m_SubCommands[0];
                // Removed before Execute, so a subcommand that completes synchronously makes the
                // handler take the following element from index 0.
                m_SubCommands.RemoveAt(0);
                m_ActiveSubCommand.OnComplete += HandleActiveCommandOnComplete;
                m_ActiveSubCommand.Execute();
            }
        }

        private void HandleActiveCommandOnComplete(object sender, EventArgs e)
        {
            // A completion arriving after the sequence has been disposed must not touch its
            // cleared list.
            if (IsDisposed)
            {
                return; 
            }
            DisposeActiveSubCommand();
            ExecuteNextInQueue();
        }

        private void DisposeActiveSubCommand()
        {
            if (m_ActiveSubCommand == null)
            {
                return;
            }
            
            m_ActiveSubCommand.OnComplete -= HandleActiveCommandOnComplete;
            if (m_ActiveSubCommand is IDisposable)
            {
                (m_ActiveSubCommand as IDisposable).Dispose();
            }
            m_ActiveSubCommand = null;
        }
    }
}
