namespace Altetia.Command
{
    /// <summary>
    /// Life cycle of a command: IDLE until executed, then EXECUTING, COMPLETE or DISPOSED.
    /// </summary>
    public enum CommandStateEnum
    {
        IDLE,
        EXECUTING,
        COMPLETE,
        DISPOSED
    }
}
