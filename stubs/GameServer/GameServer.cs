// Stand-in for the game's server, which can't be had here: a plain HttpListener on 127.0.0.1 that
// serves the files of a data folder. A request path maps to a file in the folder ("/auth/version"
// to "auth/version.json" where no file of that name stands). A JSON reply gets the current Unix
// time as "time" and the posted request_id echoed as data.request_id; other files go out as they
// are; a missing file is a 404.
// Usage: dotnet run --project stubs/GameServer -- <port> <data folder>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace BelsaNex.GameServer
{
  public class GameServer : IDisposable
  {
    readonly HttpListener listener = new HttpListener();
    readonly string folder;

    public GameServer(int port, string folder)
    {
      this.folder = Path.GetFullPath(folder);
      listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
      listener.Start();
      new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
      using (new GameServer(int.Parse(args[0]), args[1]))
      {
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + args[0] + "/ serving " + args[1]);
        Thread.Sleep(Timeout.Infinite);
      }
    }

    void Serve()
    {
      while (listener.IsListening)
      {
        HttpListenerContext context;
        try
        {
          context = listener.GetContext();
        }
        catch (HttpListenerException)
        {
          return;
        }
        catch (ObjectDisposedException)
        {
          return;
        }
        string form;
        using (var reader = new StreamReader(context.Request.InputStream))
        {
          form = reader.ReadToEnd();
        }
        using (var response = context.Response)
        {
          var body = Reply(context.Request.Url.AbsolutePath, form);
          response.StatusCode = body == null ? 404 : 200;
          Console.WriteLine(response.StatusCode + " " + context.Request.Url.AbsolutePath + (form.Length > 0 ? " " + form : ""));
          if (body != null)
          {
            response.OutputStream.Write(body, 0, body.Length);
          }
        }
      }
    }

    byte[] Reply(string requestPath, string form)
    {
      var path = Path.Combine(folder, requestPath.TrimStart('/'));
      if (!File.Exists(path))
      {
        path += ".json";
      }
      if (!File.Exists(path))
      {
        return null;
      }
      if (Path.GetExtension(path) != ".json")
      {
        return File.ReadAllBytes(path);
      }

      var json = JsonNode.Parse(File.ReadAllText(path));
      json["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
      int requestId;
      if (int.TryParse(HttpUtility.ParseQueryString(form)["request_id"], out requestId))
      {
        if (json["data"] == null)
        {
          json["data"] = new JsonObject();
        }
        json["data"]["request_id"] = requestId;
      }
      return Encoding.UTF8.GetBytes(json.ToJsonString());
    }

    public void Dispose()
    {
      listener.Close();
    }
  }
}
