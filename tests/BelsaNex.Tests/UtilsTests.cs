/*
 * Tests the shared utilities: gzip extraction and decoding, MD5 hashing, JSON parsing and key
 * paths, POST parameter building, and how ServerEnvironment reports dev status and client version.
 * Gzip builds gzip bytes in memory for the extraction tests. Most cases pin down what a helper
 * gives on bad input: false for missing or corrupt files, null for unparsable text or null
 * arguments, and exceptions only from the JsonPath constructor.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Utils;
using LitJson;
using Xunit;

namespace BelsaNex.Tests
{
  public class UtilsTests
  {
    public static byte[] Gzip(string text)
    {
      using (var memory = new MemoryStream())
      {
        // Disposing the GZipStream writes its last block and trailer and closes memory;
        // MemoryStream.ToArray still works after closing.
        using (var gzip = new GZipStream(memory, CompressionLevel.Optimal))
        {
          var bytes = Encoding.UTF8.GetBytes(text);
          gzip.Write(bytes, 0, bytes.Length);
        }
        return memory.ToArray();
      }
    }

    [Fact]
    public void GzipFileIsUnzippedToJsonAndGzipBytesToText()
    {
      var folder = Directory.CreateTempSubdirectory().FullName;
      var path = Path.Combine(folder, "molds.gz");
      File.WriteAllBytes(path, Gzip("{\"a\":1}"));

      // The .gz file is unzipped beside itself, with its extension changed to .json.
      Assert.True(ZipUtils.ExtractGZipToJsonFile(path));
      Assert.Equal("{\"a\":1}", File.ReadAllText(Path.Combine(folder, "molds.json")));

      var data = Gzip("hello");
      // Placing the data at offset 1 in a longer buffer checks that GetString honours both offset
      // and length.
      var buffer = new byte[data.Length + 1];
      data.CopyTo(buffer, 1);
      Assert.Equal("hello", ZipUtils.GetString(buffer, 1, data.Length));
    }

    [Fact]
    public void UnzipRejectsBadInputAndSkipsOtherExtensions()
    {
      var folder = Directory.CreateTempSubdirectory().FullName;
      var text = Path.Combine(folder, "notes.txt");
      File.WriteAllText(text, "plain");
      var broken = Path.Combine(folder, "broken.gz");
      File.WriteAllText(broken, "not gzip");

      // A missing file gives false. A non-.gz file is skipped yet counts as success, with no JSON
      // written. Corrupt gzip data gives false, or null from GetString.
      Assert.False(ZipUtils.ExtractGZipToJsonFile(Path.Combine(folder, "missing.gz")));
      Assert.True(ZipUtils.ExtractGZipToJsonFile(text));
      Assert.False(File.Exists(Path.Combine(folder, "notes.json")));
      Assert.False(ZipUtils.ExtractGZipToFile(broken, ".gz", ".gz"));
      Assert.False(ZipUtils.ExtractGZipToJsonFile(broken));
      Assert.Null(ZipUtils.GetString(Encoding.UTF8.GetBytes("not gzip"), 0, 8));
    }

    [Fact]
    public void Md5IsLowercaseHex()
    {
      // The result is the digest as lowercase hex, and null input returns null instead of
      // throwing.
      Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CryptoUtils.GetMd5Hash(Encoding.UTF8.GetBytes("abc")));
      Assert.Null(CryptoUtils.GetMd5Hash(null));
    }

    [Fact]
    public void JsonUtilsParsesAndGivesNullOrDefaultOnBadText()
    {
      Assert.Equal(3, (int)JsonUtils.ConvertToJsonData("{\"a\":3}")["a"]);
      // Bad or null text yields null rather than an exception, and ConvertToObject does the same
      // for typed results.
      Assert.Null(JsonUtils.ConvertToJsonData("{broken"));
      Assert.Null(JsonUtils.ConvertToJsonData(null));
      Assert.Equal(new[] { 1, 2 }, JsonUtils.ConvertToObject<int[]>("[1,2]"));
      Assert.Null(JsonUtils.ConvertToObject<int[]>("{broken"));
      Assert.Equal(2, JsonUtils.ConvertToJsonDataReader(new StringReader("[1,2]")).Count);
    }

    [Fact]
    public void PostParamsAreEscapedAndJoined()
    {
      var builder = new HttpPostParamBuilder();
      Assert.Equal("", builder.ToString());
      builder.AddParam("a b", 5);
      builder.AddParam("c", "d&e");
      builder.AddParam("t", 1700000000000L);
      // Keys and values are percent-escaped (space as %20, & as %26), pairs are joined with &, and
      // a long value keeps all its digits.
      Assert.Equal("a%20b=5&c=d%26e&t=1700000000000", builder.ToString());
    }

    [Fact]
    public void JsonPathWalksKeysAndStopsAtTheFirstMissing()
    {
      var json = JsonMapper.ToObject("{\"data\":{\"result\":{\"x\":1}},\"n\":5}");
      // ResultPath walks "data" and then "result".
      Assert.Equal(1, (int)JsonPath.ResultPath.Get(json)["x"]);
      Assert.Null(new JsonPath("data", "missing", "x").Get(json));
      // A key asked of a non-object (n is a number) also yields null, and an empty path returns
      // the root itself.
      Assert.Null(new JsonPath("n", "x").Get(json));
      Assert.Same(json, new JsonPath().Get(json));
      // Empty keys and a null key array are rejected when the path is built, not when it is
      // walked.
      Assert.Throws<ArgumentException>(() => new JsonPath("data", ""));
      Assert.Throws<ArgumentNullException>(() => new JsonPath(null));
    }

    [Fact]
    public void OnlyLiveIsNotDevAndReportsItsVersion()
    {
      var live = new ServerEnvironment(ServerType.Live, "http://x", "bundle", "1.2");
      var staging = new ServerEnvironment(ServerType.Staging, "http://x", "bundle", "1.2");
      // Staging counts as dev and reports "dev", which IsVersionFloatValid accepts against any
      // server version; Live reports its version prefixed with v.
      Assert.False(live.IsDevEnvironment());
      Assert.Equal("v1.2", live.GetClientVersion());
      Assert.True(staging.IsDevEnvironment());
      Assert.Equal("dev", staging.GetClientVersion());
    }
  }
}
