/*
 * Gives a command a one-shot lifecycle: State starts IDLE, Execute moves it to EXECUTING and calls
 * the subclass's ExecuteActual, and the subclass later calls CompleteCommand to set COMPLETE and
 * raise OnComplete.
 */
using System;
using Altetia.Core;

namespace Altetia.Command
{
    /// <summary>
    /// Abstract implementation of ICommand.
    /// Concrete classes must override the following:
    /// <para>void ExecuteActual();</para>
    /// <para>protected void CompleteCommand();</para>
    /// </summary>
    public abstract class AbstractCommand : KAbstractDisposable , ICommand
    {       
        public event EventHandler OnComplete;

        public CommandStateEnum State
        {
            get;
            protected set;
        }

        protected AbstractCommand()
        {
            State = CommandStateEnum.IDLE;
        }

        protected override void DisposeSelf()
        {
            State = CommandStateEnum.DISPOSED;
            // Dropping all subscribers means a disposed command holds no listeners.
            OnComplete = null;

            base.DisposeSelf();
        }

        public void Execute()
        {
            // Only an IDLE command runs, so a second Execute on a running, complete or disposed
            // command does nothing.
            if (State != CommandStateEnum.IDLE)
                return;

            // State is set before ExecuteActual so a subclass that completes synchronously ends as
            // COMPLETE rather than being overwritten.
            State = CommandStateEnum.EXECUTING;
            ExecuteActual();
        }

        protected virtual void CompleteCommand()
        {
            State = CommandStateEnum.COMPLETE;
            OnComplete.Dispatch(this);
        }

        protected abstract void ExecuteActual();
    }
}
