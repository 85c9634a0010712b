using System;
using System.IO;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Time;
using Xunit;

// The message queue and the timer manager are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelsaNex.Tests
{
  /// <summary>
  /// Captures what the loggers write to the console while it is alive.
  /// </summary>
  public sealed class ConsoleCapture : IDisposable
  {
    readonly TextWriter original = Console.Out;
    readonly StringWriter writer = new StringWriter();

    public ConsoleCapture()
    {
      Console.SetOut(writer);
    }

    public string Text
    {
      get { return writer.ToString(); }
    }

    public void Dispose()
    {
      Console.SetOut(original);
    }
  }

  /// <summary>
  /// A timer that completes at a set server time.
  /// </summary>
  public class TestTimer : ITimer
  {
    readonly long completeAt;
    bool completed;

    public TestTimer(long completeAt)
    {
      this.completeAt = completeAt;
    }

    public void CheckComplete(long serverTimeSeconds)
    {
      completed = serverTimeSeconds >= completeAt;
    }

    public bool IsAllianceHelpAllowed()
    {
      return false;
    }

    public bool IsCompleted()
    {
      return completed;
    }
  }

  public static class Frame
  {
    /// <summary>
    /// Runs the game's frame loop until the condition holds or the time runs out.
    /// </summary>
    public static bool RunUntil(Func<bool> condition, int milliseconds = 10000)
    {
      var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
      while (!condition() && DateTime.UtcNow < end)
      {
        if (TimerManager.Instance() != null)
        {
          TimerManager.Instance().OnTick();
        }
        MessageHandler.Instance().ProcessQueue();
        System.Threading.Thread.Sleep(5);
      }
      return condition();
    }
  }
}
