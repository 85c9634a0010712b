using System.Collections.Generic;
using IEnumerator = System.Collections.IEnumerator;
using System.Runtime.CompilerServices;

namespace BelsaNex.ClientFramework.Threading.Messaging
{
  public class MessageHandler
  {
    MessageQueue messageQueue;
    static MessageHandler instance;
    static readonly object instanceLock = new object();

    /// <summary>
    /// Created on first use. Every static MessageQueue.Invoke goes through this instance, so all
    /// events share one queue, even when several threads make the first call at once.
    /// </summary>
    public static MessageHandler Instance()
    {
      lock (instanceLock)
      {
        if (instance == null)
        {
          instance = new MessageHandler();
        }
        return instance;
      }
    }

    public MessageHandler()
    {
      messageQueue = new MessageQueue();
    }

    public MessageQueue GetMessageQueue()
    {
      return messageQueue;
    }

    /// <summary>
    /// Queued events run on whichever thread calls this.
    /// </summary>
    public void ProcessQueue()
    {
      messageQueue.Dispatch();
    }
  }
}
