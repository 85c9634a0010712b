/*
 * Event data for TimerManager.TimerEvent, naming the timer concerned and the kind of change, such
 * as added or removed.
 */
using System;

namespace BelsaNex.ClientFramework.Time
{
  public class TimerEventArgs : EventArgs
  {
    public readonly ITimer timer;
    public readonly TimerEventType eventType;

    public TimerEventArgs(ITimer timer, TimerEventType eventType)
    {
      this.timer = timer;
      this.eventType = eventType;
    }
  }
}
