/*
 * Marks a timer as added or removed; TimerRemoved implicitly equals one.
 */
namespace BelsaNex.ClientFramework.Time
{
    public enum TimerEventType
    {
        TimerAdded = 0,
        TimerRemoved
    }
}
