namespace SalaryMessenger
{
    /// <summary>
    /// Stages of a send run, as Messenger reports them.
    /// </summary>
    public enum SendStatus
    {
        Abort,
        Checking,
        Processing,
        Completed
    }

    /// <summary>
    /// Raised by Messenger with the log, the stage, the number of rows, the current row and a message.
    /// </summary>
    public delegate void UpdateSendStatusHandler(object sender, Log log, SendStatus status, int total, int current, string message);
}
