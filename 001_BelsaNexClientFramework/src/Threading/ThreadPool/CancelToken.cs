/*
 * Cancellation flag shared between threads: once Cancel is called it stays set, and reads and
 * writes use the same lock so every thread sees the change.
 */
using System.Threading;

namespace BelsaNex.ClientFramework.Threading.ThreadPool
{
  public class CancelToken
  {
    readonly object lockObject = new object();
    bool cancelRequested = false;

    public bool IsCancelRequest
    {
      get
      {
        lock (lockObject)
        {
          return cancelRequested;
        }
      }
    }

    public void Cancel()
    {
      lock (lockObject)
      {
        cancelRequested = true;
      }
    }
  }
}
