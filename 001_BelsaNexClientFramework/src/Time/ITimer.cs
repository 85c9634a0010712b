namespace BelsaNex.ClientFramework.Time
{
    /// <summary>
    /// Interface for timers that get server time events.
    /// </summary>
    public interface ITimer
    {
        /// <summary>
        /// Implement this method if you would like to execute logic when the server time is properly set.
        /// </summary>
        /// <param name="serverTimeSeconds">The server time seconds.</param>
        void CheckComplete(long serverTimeSeconds);

        /// <summary>
        /// Gets a value indicating whether or not we should ask for alliance assist on this timer
        /// </summary>
        bool IsAllianceHelpAllowed();

        /// <summary>
        /// Gets a value indicating whether or not this timer is complete.
        /// </summary>
        bool IsCompleted();
    }
}
