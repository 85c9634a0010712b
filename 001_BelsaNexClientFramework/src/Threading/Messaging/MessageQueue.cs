/*
 * Queues event invocations from any thread and runs them as one batch when Dispatch is called. The
 * static Invoke overloads wrap an event in a MessageEvent and put it on the single queue owned by
 * MessageHandler.Instance(), which ProcessQueue drains. Producers touch only the
 * DoubleBufferList's own lock, so adding an event never waits for a running dispatch.
 */
using System;
using BelsaNex.ClientFramework.Log;

namespace BelsaNex.ClientFramework.Threading.Messaging
{
  public class MessageQueue
  {
    DoubleBufferList<MessageEvent> queue;
    bool dispatching;

    public MessageQueue()
    {
      this.queue = new DoubleBufferList<MessageEvent>();
    }

    public static bool Invoke(EventHandler invokeEvent)
    {
      return Invoke(MessageEvent.TryCreate(invokeEvent, null, null));
    }

    public static bool Invoke(EventHandler invokeEvent, object source)
    {
      return Invoke(MessageEvent.TryCreate(invokeEvent, source, null));
    }

    public static bool Invoke(EventHandler invokeEvent, object source, EventArgs eventArgs)
    {
      return Invoke(MessageEvent.TryCreate(invokeEvent, source, eventArgs));
    }

    public static bool Invoke(MessageEvent messageEvent)
    {
      if (messageEvent == null)
      {
        return false;
      }
      var queue = MessageHandler.Instance().GetMessageQueue();
      if (queue == null)
      {
        return false;
      }
      queue.Add(messageEvent);
      return true;
    }

    public void Add(MessageEvent messageEvent)
    {
      this.queue.Add(messageEvent);
    }

    public void Dispatch()
    {
      // Returns at once if nothing is queued, or if a handler calls Dispatch again while a batch
      // is still running.
      if (!queue.HasInput() || dispatching)
      {
        return;
      }
      lock (queue)
      {
        dispatching = true;
        // Events that handlers add during this loop go into the fresh input list and run on the
        // next Dispatch.
        var actions = queue.Swap();
        var actionsCount = actions.Count;
        for (var i = 0; i < actionsCount; i++)
        {
          var messageEvent = actions[i];
          try
          {
            messageEvent.Dispatch();
          }
          catch (Exception ex)
          {
            // Each event is caught separately, so one failing handler does not stop the rest of
            // the batch.
            FrameworkLogger.Instance().GetLogger().MessageLogError("Caught exception in message queue.");
            FrameworkLogger.Instance().GetLogger().MessageLogException(ex);
          }
        }
        dispatching = false;
      }
    }
  }
}
