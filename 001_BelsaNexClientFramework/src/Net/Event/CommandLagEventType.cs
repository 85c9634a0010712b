namespace BelsaNex.ClientFramework.Net.Event
{
    /// <summary>
    /// Indicates if we will display a waiting on server screen and how to display it.
    /// </summary>
    public enum CommandLagEventType
    {
        /// <summary>
        /// Only the first member has an explicit value, so adding a member in the middle shifts the
        /// values after it.
        /// </summary>
        SendCommandLag = 0,
        CommandQueueBackLogged,
        LagResolved,
    }
}
