/*
 * These tests run requests against a local game server on a loopback port, fed with files each
 * test writes, and check the HTTP handler, the command handler and download sets. xUnit builds a
 * new instance for each test, so every test gets its own temp folder, server and NetworkHandler,
 * and Dispose tears them down handler first. Replies reach listeners only when the shared message
 * queue is processed, which the tests drive through Frame.RunUntil.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BelsaNex.ClientFramework.Net;
using BelsaNex.ClientFramework.Net.Command;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Net.Http;
using BelsaNex.ClientFramework.Net.Http.Common;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.GameServer;
using Xunit;

namespace BelsaNex.Tests
{
  /// <summary>
  /// Runs the game-server stand-in on a free loopback port, serving a copy of its data folder.
  /// </summary>
  public class ServerFixture : IDisposable
  {
    /// <summary>
    /// A new temp folder for each instance keeps files written by one test out of another.
    /// </summary>
    public readonly string folder = Directory.CreateTempSubdirectory().FullName;
    public readonly string url;
    readonly GameServer.GameServer server;

    public ServerFixture()
    {
      // The serverdata folder is copied from the build output with its subfolders kept, so tests
      // can add files or overwrite them without touching the originals.
      var data = Path.Combine(AppContext.BaseDirectory, "serverdata");
      foreach (var file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
      {
        Write(Path.GetRelativePath(data, file), File.ReadAllBytes(file));
      }
      // Binding port 0 lets the system pick an unused port. The listener is then stopped so the
      // game server can bind that port.
      var port = FreePort();
      url = "http://127.0.0.1:" + port;
      server = new GameServer.GameServer(port, folder);
      // MessageHandler is reached through a shared Instance, so draining its queue here keeps
      // events left over from an earlier test from firing into this one.
      MessageHandler.Instance().ProcessQueue();
    }

    public static int FreePort()
    {
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      var port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
    }

    public void Write(string path, string text)
    {
      Write(path, System.Text.Encoding.UTF8.GetBytes(text));
    }

    public void Write(string path, byte[] data)
    {
      path = Path.Combine(folder, path);
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      // Parent folders are created first, so nested paths such as auth/version.json can be
      // written.
      File.WriteAllBytes(path, data);
    }

    public virtual void Dispose()
    {
      server.Dispose();
    }
  }

  public class HttpTests : ServerFixture
  {
    readonly NetworkHandler network;

    public HttpTests()
    {
      network = new NetworkHandler(new ServerEnvironment(ServerType.Dev, url, "", "1.0"));
    }

    public override void Dispose()
    {
      network.httpHandler.Dispose();
      base.Dispose();
    }

    HttpResponse Fetch(HttpRequestData requestData)
    {
      HttpResponse response = null;
      requestData.ResponseEvent += (sender, e) => response = ((HttpEventArgs)e).response;
      network.httpHandler.QueueHttpRequest(requestData);
      // Frames run until the response is set, so the caller gets the response the listener
      // received.
      Frame.RunUntil(() => response != null);
      return response;
    }

    [Fact]
    public void ReplyTextReachesItsListenerThroughTheQueue()
    {
      Write("auth/version.json", "{\"type\": \"success\"}");
      string text = null;
      var request = new HttpRequestData(url + "/auth/version", FileUtils.GetBytes("language=en"));
      request.ResponseEvent += (sender, e) => text = HttpEventArgs.GetText(e);
      network.httpHandler.QueueHttpRequest(request);
      // The 300 ms sleep processes no queue, so text still being null shows the reply is not
      // delivered on the request's own thread. It arrives only once RunUntil runs the queue.
      System.Threading.Thread.Sleep(300);
      Assert.Null(text);

      Assert.True(Frame.RunUntil(() => text != null));
      // The server adds a time field to every JSON reply, and the test only checks it is above a
      // fixed bound.
      Assert.True(JsonUtils.ConvertToJsonData(text).Get("time").GetLong() > 1700000000);
    }

    [Fact]
    public void UnansweredSlowAndMissingRequestsFail()
    {
      // A port that was just freed has no listener, so the connection is refused and the result is
      // Error.
      Assert.Equal(NetworkResult.Error, Fetch(new HttpRequestData("http://127.0.0.1:" + FreePort() + "/x")).Result);

      var silent = new TcpListener(IPAddress.Loopback, 0);
      silent.Start();
      // This listener accepts connections but never answers. With 300 passed as the third
      // argument, the request ends as TimedOut rather than Error.
      var slow = Fetch(new HttpRequestData("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/x", null, 300));
      silent.Stop();
      Assert.Equal(NetworkResult.TimedOut, slow.Result);

      // A missing file gets a 404, giving Error. GetText of an error response is null.
      var missing = new HttpRequestData(url + "/missing.gz");
      Assert.Equal(NetworkResult.Error, Fetch(missing).Result);
      Assert.Null(HttpEventArgs.GetText(new HttpEventArgs(HttpResponse.Error)));
    }

    [Fact]
    public void CommandReplyReachesResponseReceived()
    {
      Write("player/info.json", "{\"type\": \"success\", \"data\": {\"name\": \"Rook\"}}");
      var command = new NetCommand(CommandInterface.Player + "info", "id=5");
      NetCommandRequest received = null;
      command.ResponseReceived += (sender, e) => received = (NetCommandRequest)sender;

      // SendCommand returns the request that later arrives as the sender. The server echoes the
      // request_id from the form, and once the reply is handled the request is gone from the
      // queue.
      var request = network.commandHandler.SendCommand(command);
      Assert.True(Frame.RunUntil(() => received != null));
      Assert.Same(request, received);
      Assert.Equal("Rook", (string)received.response["data"]["name"]);
      Assert.Equal(request.requestId, (int)received.response["data"]["request_id"]);
      Assert.Null(network.commandHandler.GetRequestQueue().GetByRequestId(request.requestId));
    }

    [Fact]
    public void ErrorReplyFailsTheCommandAndLogsItsCallLine()
    {
      // An error type with code 404 inside a 200 reply still fails the command. The log line names
      // HttpError_PageNotFound together with the command's path and form.
      Write("player/info.json", "{\"type\": \"error\", \"error\": 404}");
      var command = new NetCommand(CommandInterface.Player + "info", "id=5");
      var failed = false;
      command.ResponseFailed += (sender, e) => failed = true;
      using (var log = new ConsoleCapture())
      {
        network.commandHandler.SendCommand(command);
        Assert.True(Frame.RunUntil(() => failed));
        Assert.Contains("Http Error: HttpError_PageNotFound request: /player/info id=5", log.Text);
      }
    }

    [Fact]
    public void CommandWithoutHttpFailsAtOnce()
    {
      var command = new NetCommand(CommandInterface.Player + "info");
      var failed = false;
      command.ResponseFailed += (sender, e) => failed = true;
      var http = network.httpHandler;
      // With no HTTP handler the command fails, but the failure is only delivered by ProcessQueue.
      // The handler is put back first so that Dispose can still close it.
      network.httpHandler = null;
      network.commandHandler.SendCommand(command);
      network.httpHandler = http;
      MessageHandler.Instance().ProcessQueue();
      Assert.True(failed);
    }

    HttpDownloadSet Download(params string[] names)
    {
      var target = Directory.CreateTempSubdirectory().FullName;
      // Each download saves to a fresh temp folder under its own name.
      var downloads = Array.ConvertAll(names, name => new HttpDownload(network.httpHandler, new HttpRequestData(url + "/files/" + name), Path.Combine(target, name)));
      return new HttpDownloadSet(downloads);
    }

    [Fact]
    public void DownloadSetSavesEveryFile()
    {
      Write("files/a.gz", "first");
      Write("files/b.gz", "second");
      var set = Download("a.gz", "b.gz");
      object completed = null;
      set.DownloadsCompleted += (sender, e) => completed = sender;
      set.Run();

      Assert.True(Frame.RunUntil(() => completed != null));
      Assert.Same(set, completed);
      Assert.Equal(2, set.DownloadedFiles.Count);
      Assert.Equal("second", File.ReadAllText(set.DownloadedFiles.Find(path => path.EndsWith("b.gz"))));
    }

    [Fact]
    public void OneMissingFileFailsTheSet()
    {
      Write("files/a.gz", "first");
      // a.gz appears twice, so both downloads write the same target path. The set should still
      // fail exactly once, for gone.gz, and never complete.
      var set = Download("a.gz", "gone.gz", "a.gz");
      int completed = 0, failed = 0;
      set.DownloadsCompleted += (sender, e) => completed++;
      set.DownloadsFailed += (sender, e) => failed++;
      set.Run();

      // This waits up to 3000 for the two a.gz downloads. The result is ignored, so the asserts
      // run even if the count never reaches 2.
      Frame.RunUntil(() => set.DownloadedFiles.Count == 2, 3000);
      Assert.Equal(0, completed);
      Assert.Equal(1, failed);
    }
  }
}
