/*
 * Captures an event delegate together with its sender and arguments so the call can be made later,
 * for example from a queue on another thread.
 */
using System;

namespace BelsaNex.ClientFramework.Threading.Messaging
{
  public class MessageEvent
  {
    object source;
    EventArgs eventArgs;
    EventHandler StoredEvent;

    protected MessageEvent(EventHandler theEvent, object source, EventArgs eventArgs)
    {
      //Cloning so any subscribers/unsubscribers do not change this event on other threads
      this.source = source;
      this.eventArgs = eventArgs;
      StoredEvent = (EventHandler)theEvent.Clone();
    }

    public static MessageEvent TryCreate(EventHandler theEvent, object source, EventArgs eventArgs)
    {
      // An event with no subscribers is a null delegate; returning null lets queue callers report
      // that nothing was enqueued.
      if (theEvent == null)
      {
        return null;
      }
      return new MessageEvent(theEvent, source, eventArgs);
    }

    public void Dispatch()
    {
      StoredEvent(source, eventArgs);
    }
  }
}
