using System.IO;

namespace BelsaNex.ClientFramework.Utils
{
  /// <summary>
  /// Reads a string line by line.
  /// </summary>
  public class FastStringReader : StringReader
  {
    public FastStringReader(string text) : base(text)
    {
    }
  }
}
