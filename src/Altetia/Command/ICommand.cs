using System;

namespace Altetia.Command
{
    /// <summary>
    /// A unit of work that starts with Execute and reports its end through OnComplete, with the
    /// command as sender.
    /// </summary>
    public interface ICommand
    {
        event EventHandler OnComplete;

        void Execute();
    }
}
