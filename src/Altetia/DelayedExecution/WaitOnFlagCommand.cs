/*
 * Completes a command once a predicate returns true, polling it on every update of a dedicated
 * UpdateHandle created when the command executes. CompleteCommand unsubscribes the poll before
 * finishing, and disposal releases the handle.
 */
using System;
using Altetia.Command;
using Altetia.Util;

namespace Altetia.DelayedExecution
{
    public class WaitOnFlagCommand : AbstractCommand
    {
        private Func<bool> m_Func;
        private UpdateHandle m_UpdateHandle;

        public WaitOnFlagCommand(Func<bool> _func)
        {
            this.m_Func = _func;
        }

        protected override void DisposeSelf()
        {
            m_Func = null;
            Janitor.SafeDispose(m_UpdateHandle);
            m_UpdateHandle = null;
            base.DisposeSelf();
        }

        protected override void ExecuteActual()
        {
            m_UpdateHandle = UpdateHandle.Create("Wait On Flag");
            m_UpdateHandle.OnUpdate += HandleOnUpdate;
        }

        private void HandleOnUpdate(object sender, EventArgs e)
        {
            // A null predicate, as after disposal, never completes the command.
            if(m_Func != null && m_Func())
            {
                CompleteCommand();
            }
        }

        protected override void CompleteCommand()
        {
            m_UpdateHandle.OnUpdate -= HandleOnUpdate;
            base.CompleteCommand();
        }
    }
}
