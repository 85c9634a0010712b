using System;
using System.IO;
using System.Text;

namespace BelsaNex.ClientFramework.Utils
{
  /// <summary>
  /// Text is UTF-8 throughout.
  /// </summary>
  public static class FileUtils
  {
    public static byte[] GetBytes(string text)
    {
      return Encoding.UTF8.GetBytes(text);
    }

    public static string GetString(byte[] data, int index, int count)
    {
      return Encoding.UTF8.GetString(data, index, count);
    }

    /// <summary>
    /// The last segment of the path, so http://host/data/molds.gz gives "molds.gz".
    /// </summary>
    public static string GetFileNameFromUri(Uri uri)
    {
      return Path.GetFileName(uri.AbsolutePath);
    }

    public static string ReadTextFile(string path)
    {
      return File.ReadAllText(path, Encoding.UTF8);
    }

    public static byte[] ReadFile(string path)
    {
      return File.ReadAllBytes(path);
    }
  }
}
