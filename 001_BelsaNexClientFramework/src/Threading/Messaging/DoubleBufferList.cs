/*
 * Two-list buffer that lets producer threads append under a lock while a consumer takes everything
 * at once by swapping the lists. The list returned by Swap stays valid only until the next Swap,
 * which clears it and reuses it for input.
 */
using System.Collections.Generic;

namespace BelsaNex.ClientFramework.Threading.Messaging
{
  public class DoubleBufferList<T>
  {
    List<T> input;
    List<T> output;
    object listLock = new object();
    bool hasInput = false;

    public DoubleBufferList()
    {
      input = new List<T>();
      output = new List<T>();
    }

    public void Add(T data)
    {
      lock (listLock)
      {
        hasInput = true;
        input.Add(data);
      }
    }

    public List<T> Swap()
    {
      lock (listLock)
      {
        var temp = input;
        input = output;
        output = temp;
        input.Clear();
        hasInput = false;
        return output;
      }
    }

    public bool HasInput()
    {
      return hasInput;
    }
  }
}
