/*
 * Tests that MessageQueue.Invoke defers listeners until some thread calls
 * MessageHandler.Instance().ProcessQueue, and that they then run on that thread. A throwing
 * listener is logged without skipping the rest of the batch, and an event with no listeners is not
 * queued. Each test first drains the shared queue so that leftovers from other tests do not run
 * inside it.
 */
using System;
using System.Threading;
using BelsaNex.ClientFramework.Threading.Messaging;
using Xunit;

namespace BelsaNex.Tests
{
  public class MessageQueueTests
  {
    event EventHandler Ping;

    [Fact]
    public void EventFromAnotherThreadRunsWhenTheMainThreadProcesses()
    {
      MessageHandler.Instance().ProcessQueue();
      int mainThread = Thread.CurrentThread.ManagedThreadId, ranOn = 0;
      Ping += (sender, e) => ranOn = Thread.CurrentThread.ManagedThreadId;

      var worker = new Thread(() => MessageQueue.Invoke(Ping, this));
      worker.Start();
      worker.Join();
      // Nothing has run yet, because the worker only queued the call.
      Assert.Equal(0, ranOn);

      MessageHandler.Instance().ProcessQueue();
      Assert.Equal(mainThread, ranOn);
    }

    [Fact]
    public void ThrowingListenerDoesNotStopTheBatch()
    {
      MessageHandler.Instance().ProcessQueue();
      var reached = false;
      MessageQueue.Invoke((sender, e) => { throw new InvalidOperationException("boom"); });
      MessageQueue.Invoke((sender, e) => reached = true);
      using (var log = new ConsoleCapture())
      {
        MessageHandler.Instance().ProcessQueue();
        Assert.Contains("boom", log.Text);
      }
      Assert.True(reached);
    }

    [Fact]
    public void EventWithoutListenersIsNotQueued()
    {
      Assert.False(MessageQueue.Invoke(Ping));
    }
  }
}
