namespace BelsaNex.ClientFramework.Time
{
    /// <summary>
    /// Represents ways we display time information to let the player know what is happening.
    /// </summary>
    public interface ITimerDescription
    {
        /// <summary>
        /// Gets the name of the timer action.
        /// </summary>
        /// <param name="timer">The timer.</param>
        /// <returns>the name of the timer</returns>
        string GetTimerActionName(ITimer timer);

        /// <summary>
        /// Gets the timer action description.
        /// </summary>
        /// <param name="timer">The timer.</param>
        /// <returns>the timer info</returns>
        string GetTimerActionDescription(ITimer timer);
    }
}
