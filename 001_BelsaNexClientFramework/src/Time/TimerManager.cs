/*
 * Keeps a server clock on the client: SetServerTime ties a server Unix time in seconds to the
 * client's UtcNow ticks, and elapsed client time is added to it. Each OnTick refreshes the cached
 * seconds value, checks timers and drops completed ones, runs TickDelegate and watches for
 * midnight. Timer and midnight events are posted through MessageQueue, so their handlers run when
 * that queue is processed. SetServerTime is the only place shown that installs the single static
 * instance, and it disposes the manager it replaces.
 */
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace BelsaNex.ClientFramework.Time
{
  //used to synchronize client time with server time. Allows the ability to not use UnityEngine.Time since
  //Time.time isn't available outside the main thread.
  public class TimerManager : IDisposable
  {
    long serverLoginTimeSeconds;
    long serverLoginTimeMilliSeconds;
    long clientLoginTicks;
    /// <summary>
    /// Cached server time in seconds, set by UpdateTick; it stays 0 until SetServerTime has run.
    /// </summary>
    long unityTick = 0;
    long nextMidnight = 0;
    bool disposed = false;
    readonly List<ITimer> timers;
    static TimerManager instance;

    public event EventHandler TimerEvent;
    public event EventHandler MidnightEvent;
    public event Action TickDelegate;

    public TimerManager()
    {
      this.timers = new List<ITimer>();
    }

    public static TimerManager Instance()
    {
      return instance;
    }

    public static void SetTimerManager(TimerManager timerManager)
    {
      if (instance != null)
      {
        // The replaced manager is disposed, which clears its timers and subscribers, before the
        // new one takes over.
        instance.Dispose(true);
      }
      instance = timerManager;
    }

    public void FireEvent(ITimer timer, TimerEventType eventType)
    {
      MessageQueue.Invoke(TimerEvent, timer, new TimerEventArgs(timer, eventType));
    }

    public bool HasTime()
    {
      return unityTick > 0 && serverLoginTimeSeconds > 0;
    }

    public long GetTime()
    {
      return unityTick;
    }

    protected void UpdateTick()
    {
      if (serverLoginTimeSeconds == 0)
      {
        return;
      }
      unityTick = GetServerTimeNow();
    }

    public void OnTick()
    {
      if (disposed)
      {
        return;
      }

      UpdateTick();
      UpdateTimers();

      if (TickDelegate != null)
      {
        TickDelegate();
      }

      UpdateMidnightTime();
    }

    protected void UpdateTimers()
    {
      lock (timers)
      {
        if (timers.Count == 0)
        {
          return;
        }

        var unityTick = GetServerTimeNow();
        for (var i = 0; i < timers.Count; i++)
        {
          timers[i].CheckComplete(unityTick);
        }

        // Iterating in reverse keeps indices valid while completed timers are removed. Posting
        // only queues the event, so no handler runs while the lock is held.
        for (var i = timers.Count - 1; i >= 0; i--)
        {
          var timer = timers[i];
          if (timer.IsCompleted())
          {
            timers.RemoveAt(i);
            FireEvent(timer, TimerEventType.TimerRemoved);
          }
        }
      }
    }

    void UpdateMidnightTime()
    {
      if (unityTick == 0 || serverLoginTimeSeconds == 0)
      {
        return;
      }
      // The first pass only records the coming midnight; the event fires when the clock later
      // passes that value.
      if (nextMidnight == 0)
      {
        nextMidnight = CommonTimeUtils.GetMidnight();
        return;
      }
      // Once unityTick passes the stored midnight, the following midnight is stored before
      // MidnightEvent is posted, so the event fires once for each crossing.
      if (unityTick > nextMidnight)
      {
        nextMidnight = CommonTimeUtils.GetMidnight();
        MessageQueue.Invoke(MidnightEvent);
      }
    }

    public void Add(ITimer timer)
    {
      if (disposed)
      {
        return;
      }

      lock (timers)
      {
        timers.Add(timer);
      }
      // The event is posted after the lock is released; once the manager is disposed, nothing is
      // added or posted.
      FireEvent(timer, TimerEventType.TimerAdded);
    }

    public void Remove(ITimer timer)
    {
      if (disposed)
      {
        return;
      }

      lock (timers)
      {
        timers.Remove(timer);
      }
      // TimerRemoved is posted whether or not the timer was in the list.
      FireEvent(timer, TimerEventType.TimerRemoved);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposed)
      {
        return;
      }
      // Clearing the events detaches all subscribers, and the disposed flag then turns OnTick, Add
      // and Remove into no-ops.
      if (disposing)
      {
        timers.Clear();
        TimerEvent = null;
        MidnightEvent = null;
      }
      disposed = true;
    }

    public void SetServerTime(long unixTimeSeconds)
    {
      if (unixTimeSeconds <= 0)
      {
        // A rejected value leaves the previous anchor untouched; the value logged is the old one.
        FrameworkLogger.Error("Server time was set to an invalid time, current time: " + serverLoginTimeSeconds);
        return;
      }
      serverLoginTimeSeconds = unixTimeSeconds;
      serverLoginTimeMilliSeconds = serverLoginTimeSeconds * 1000L;
      // Client ticks are captured at the same moment as the server time, so elapsed client time
      // can later be added to it.
      clientLoginTicks = DateTime.UtcNow.Ticks;
      if (serverLoginTimeMilliSeconds < 0)
      {
        FrameworkLogger.Error("Total milliseconds overflow: " + serverLoginTimeMilliSeconds);
      }
      // Refreshes immediately so HasTime and GetServerTimeSeconds are valid before the next
      // OnTick.
      UpdateTick();
      UpdateMidnightTime();
    }

    public ITimer[] GetTimers()
    {
      lock (timers)
      {
        return timers.ToArray();
      }
    }

    long GetServerTimePrecise()
    {
      var timeSpan = new TimeSpan(DateTime.UtcNow.Ticks - clientLoginTicks);
      // Example: login at server second 1,000 with 2.5 s elapsed gives 1,000,000 + 2,500 =
      // 1,002,500 ms.
      var milliSecsSinceLogin = (long)timeSpan.TotalMilliseconds;
      if (milliSecsSinceLogin < 0)
      {
        FrameworkLogger.Error("Total milliseconds overflow: " + milliSecsSinceLogin);
      }
      return serverLoginTimeMilliSeconds + milliSecsSinceLogin;
    }

    long GetServerTimeNow()
    {
      var timeSpan = new TimeSpan(DateTime.UtcNow.Ticks - clientLoginTicks);
      // The cast truncates to whole seconds, so the same 2.5 s gives 1,000 + 2 = 1,002.
      var secondsSinceLogin = (long)timeSpan.TotalSeconds;
      if (secondsSinceLogin < 0)
      {
        FrameworkLogger.Error("Total seconds overflow: " + secondsSinceLogin);
      }
      return serverLoginTimeSeconds + secondsSinceLogin;
    }

    public static long GetServerTimeMilliSeconds()
    {
      if (instance == null)
      {
        return 0;
      }
      return instance.GetServerTimePrecise();
    }

    public static long GetServerTimeSeconds()
    {
      if (instance == null)
      {
        return 0;
      }
      // Returns the value from the last tick, not a live reading; GetServerTimeMilliSeconds reads
      // the clock live.
      return instance.unityTick;
    }

    public static long GetClientTimeMilliseconds()
    {
      // Counts milliseconds from DateTime's zero tick, not from the Unix epoch, and is not
      // adjusted to server time.
      var timeSpan = new TimeSpan(DateTime.UtcNow.Ticks);
      return (long)timeSpan.TotalMilliseconds;
    }

    public static void AddTimer(ITimer timer)
    {
      if (instance != null)
      {
        instance.Add(timer);
      }
    }

    public static void RemoveTimer(ITimer timer)
    {
      if (instance != null)
      {
        instance.Remove(timer);
      }
    }
  }
}
