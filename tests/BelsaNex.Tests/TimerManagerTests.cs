/*
 * Tests TimerManager's tick, its server-time handling and its midnight event, plus the midnight
 * helpers in CommonTimeUtils, against a fixed server time. The constructor drains the process-wide
 * message queue and installs a new manager. That drops events queued by earlier tests and makes
 * the static helpers read this test's clock. Timer events reach listeners only when the test
 * processes the queue after OnTick or SetServerTime.
 */
using System.Collections.Generic;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Time;
using BelsaNex.ClientFramework.Utils;
using Xunit;

namespace BelsaNex.Tests
{
  public class TimerManagerTests
  {
    const long Midnight = 1700006400; // 2023-11-15 00:00:00 UTC
    const long Day = 86400;
    readonly TimerManager timers = new TimerManager();

    public TimerManagerTests()
    {
      MessageHandler.Instance().ProcessQueue();
      TimerManager.SetTimerManager(timers);
    }

    [Fact]
    public void OnTickCompletesTimersWithTimerRemoved()
    {
      var events = new List<TimerEventArgs>();
      timers.TimerEvent += (sender, e) => events.Add((TimerEventArgs)e);
      var due = new TestTimer(Midnight);
      var later = new TestTimer(Midnight + Day);
      timers.SetServerTime(Midnight);
      timers.Add(due);
      timers.Add(later);

      timers.OnTick();
      MessageHandler.Instance().ProcessQueue();

      Assert.Equal(new ITimer[] { later }, timers.GetTimers());
      // Three events reach the listener; the third reports that the due timer was removed, while
      // the later timer stays registered.
      Assert.Equal(3, events.Count);
      Assert.Same(due, events[2].timer);
      Assert.Equal(TimerEventType.TimerRemoved, events[2].eventType);
    }

    [Fact]
    public void InvalidServerTimeIsRejected()
    {
      timers.SetServerTime(Midnight);
      timers.SetServerTime(-1);
      // A negative time is ignored, and the previous value is kept.
      Assert.Equal(Midnight, TimerManager.GetServerTimeSeconds());
    }

    [Fact]
    public void MidnightEventFiresOncePastMidnight()
    {
      var count = 0;
      timers.MidnightEvent += (sender, e) => count++;
      // One second before midnight no event fires; one second after, the next tick fires it
      // exactly once.
      timers.SetServerTime(Midnight - 1);
      MessageHandler.Instance().ProcessQueue();
      Assert.Equal(0, count);

      timers.SetServerTime(Midnight + 1);
      timers.OnTick();
      MessageHandler.Instance().ProcessQueue();
      Assert.Equal(1, count);
    }

    [Fact]
    public void MidnightsMoveByTheirDayOffset()
    {
      timers.SetServerTime(Midnight + 1000);
      // With the clock 1000 s into the day that starts at Midnight, GetMidnight(n) is that day's
      // start plus n days, with n defaulting to 1. So GetMidnight(-3) is Midnight - 3 * 86400, and
      // "yesterday's midnight" is the start of the current day.
      Assert.Equal(Midnight, CommonTimeUtils.GetMidnightYesterday());
      Assert.Equal(Midnight - Day, CommonTimeUtils.GetTwoMidnightsAgo());
      Assert.Equal(Midnight + Day, CommonTimeUtils.GetMidnight());
      Assert.Equal(Midnight + 2 * Day, CommonTimeUtils.GetMidnight(2));
      Assert.Equal(Midnight - 3 * Day, CommonTimeUtils.GetMidnight(-3));
    }
  }
}
