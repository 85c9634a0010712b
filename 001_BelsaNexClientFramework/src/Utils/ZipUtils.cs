/*
 * Decompresses gzip data, either from a byte range into a string or from a file into a sibling
 * file with a new extension. Both read the gzip stream in 4,096-byte chunks and treat an empty
 * decompressed result as failure. Errors are logged and returned as null or false rather than
 * thrown.
 */
using Unity.IO.Compression;
using System.IO;
using BelsaNex.ClientFramework.Log;
using System;

namespace BelsaNex.ClientFramework.Utils
{
  public static class ZipUtils
  {
    public static string GetString(byte[] data, int index, int count)
    {
      try
      {
        using (var memStream = new MemoryStream())
        {
          using (var gzipStream = new GZipStream(new MemoryStream(data, index, count), CompressionMode.Decompress))
          {
            var buffer = new byte[0x1000];
            var numRead = gzipStream.Read(buffer, 0, buffer.Length);
            // Empty output returns null, as does any exception below.
            if (numRead == 0)
            {
              return null;
            }
            do
            {
              memStream.Write(buffer, 0, numRead);
            } while ((numRead = gzipStream.Read(buffer, 0, buffer.Length)) > 0);
          }
          // GetBuffer can be longer than the data written, so only Length bytes are passed on.
          return FileUtils.GetString(memStream.GetBuffer(), 0, (int)memStream.Length);
        }
      }
      catch (Exception ex)
      {
        FrameworkLogger.Exception(ex);
        return null;
      }
    }

    public static bool ExtractGZipToJsonFile(string path)
    {
      return ExtractGZipToFile(path, ".json");
    }

    public static bool ExtractGZipToFile(string path, string unzipExtension)
    {
      return ExtractGZipToFile(path, ".gz", unzipExtension);
    }

    //Returns if path is valid, or not a zip file with the zip extenstion
    public static bool ExtractGZipToFile(string path, string zipExtension, string unzipExtension)
    {
      // A null path or missing file returns false with nothing logged.
      if (path == null || !File.Exists(path))
      {
        return false;
      }
      if (zipExtension == null)
      {
        FrameworkLogger.Warning("No zip extension provided!");
        return false;
      }
      if (unzipExtension == null)
      {
        FrameworkLogger.Warning("No unzip extension provided!");
        return false;
      }
      // This comparison is ordinal and case-sensitive; equal extensions would make the output path
      // overwrite the input.
      if (zipExtension.Equals(unzipExtension))
      {
        FrameworkLogger.Warning("Zip extension is the same as the unzip extension!");
        return false;
      }
      // Path.GetExtension includes the dot, so zipExtension must too, for example ".gz". A file
      // that does not match counts as success, with no work done.
      if (!Path.GetExtension(path).Equals(zipExtension, StringComparison.OrdinalIgnoreCase))
      {
        FrameworkLogger.Warning("Zip extension does not match, ignoring...");
        return true;
      }
      try
      {
        using (var fileStreamIn = File.OpenRead(path))
        {
          // Example: "data.gz" becomes "data.json"; FileMode.Create replaces any existing file of
          // that name.
          using (var fileStreamOut = new FileStream(Path.ChangeExtension(path, unzipExtension), FileMode.Create))
          {
            using (var zipStreamIn = new GZipStream(fileStreamIn, CompressionMode.Decompress))
            {
              var buffer = new byte[0x1000];
              var numRead = zipStreamIn.Read(buffer, 0, buffer.Length);
              if (numRead == 0)
              {
                // The output file has already been created at this point, so an empty archive
                // leaves an empty output file.
                return false;
              }
              do
              {
                fileStreamOut.Write(buffer, 0, numRead);
              } while ((numRead = zipStreamIn.Read(buffer, 0, buffer.Length)) > 0);
            }
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        FrameworkLogger.Exception(ex);
        return false;
      }
    }
  }
}
