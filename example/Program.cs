// The game's part, as a Unity game plays it: implements the game's side, creates the client's
// classes, runs the loading sequence frame by frame against the server at the address given,
// then loads the updated molds and sends one command.
// Usage: dotnet run --project example -- <server address> <data folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelsaNex.ClientFramework.Net;
using BelsaNex.ClientFramework.Net.Command;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Time;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.ClientUnity.Config.Client;
using BelsaNex.ClientUnity.Core;
using BelsaNex.ClientUnity.Data;
using BelsaNex.ClientUnity.Data.Interfaces;
using BelsaNex.ClientUnity.Loading;
using BelsaNex.ClientUnity.Loading.Process;
using BelsaNex.ClientUnity.Platform;
using LitJson;

namespace BelsaNex.Example
{
  /// <summary>
  /// The player and the platform user carry the same id, so Platform.ValidatePlatformId accepts the
  /// pair during the ValidatePlatform step.
  /// </summary>
  public class Player : IPlayer
  {
    public string platformId = "player-1";
  }

  public class PlatformUser : IPlatformUserData
  {
    public string id = "player-1";
  }

  /// <summary>
  /// The platform accepts the signed-in user when it is the one the player is bound to.
  /// </summary>
  public class Platform : IPlatformProvider
  {
    public bool ValidatePlatformId(IPlatformUserData userData, IPlayer player)
    {
      // The casts hold because Login puts exactly these two types on the loading state. Any other
      // IPlatformUserData or IPlayer would throw InvalidCastException here instead of returning
      // false.
      return ((PlatformUser)userData).id == ((Player)player).platformId;
    }
  }

  /// <summary>
  /// Each instance finishes at once inside Execute. GameInformation returns two of them, named
  /// analytics and push, from GetSDKInitProcesses.
  /// </summary>
  public class Sdk : ISDKInitProcess
  {
    public event LoadEventComplete LoadingComplete;
    public event LoadEventAborted LoadingAborted;
    readonly string name;

    public Sdk(string name)
    {
      this.name = name;
    }

    public void Execute(LoadingStateData state)
    {
      Console.WriteLine("SDK started: " + name);
      // The step completes synchronously, with a null argument. With no subscriber, the ?. skips
      // the call and nothing reports completion.
      LoadingComplete?.Invoke(null);
    }
  }

  /// <summary>
  /// The game's login step: signs the player in and puts them on the loading state.
  /// </summary>
  public class Login : AbstractLoadingProcess
  {
    /// <summary>
    /// The player and platform user are set before Complete is called, so the ValidatePlatform
    /// step, passed after Login in Main, finds both on the state.
    /// </summary>
    public override void Execute(LoadingStateData state)
    {
      state.SetPlayer(new Player());
      state.SetPlatformUserData(new PlatformUser());
      Complete();
    }

    public override LoadingState GetState() => LoadingState.Login;
    public override int GetMaxRetries() => 0;
  }

  /// <summary>
  /// One object serves as the game information provider, the SDK list provider and the platform
  /// list provider, so the loading steps all read from the same store folder and server
  /// environment.
  /// </summary>
  public class GameInformation : IGameInformationProvider, ISDKInitProcessProvider, IPlatformProviderInformation
  {
    readonly string store;
    readonly IServerEnvironment environment;

    public GameInformation(string address, string store)
    {
      this.store = store;
      // A single environment is built from the address given. GetServerEnvironment returns it, and
      // Game builds its NetworkHandler from it, so loading and the later command use the same
      // server.
      environment = new ServerEnvironment(ServerType.Live, address, "bundle", "1.0");
    }

    public string GetUserLanguageCode() => "en";
    public string GetPlatform() => "console";
    public string GetSwrveId() => "example";
    public string GetDeviceUid() => Environment.MachineName;
    public string GetUserAgent() => "BelsaNex example";
    public string GetLoginKey() => null;
    /// <summary>
    /// Every data file, the config file and molds.json included, is read from and written to this
    /// one folder.
    /// </summary>
    public string GetDataStorePath(string fileName) => Path.Combine(store, fileName);
    public IServerEnvironment GetServerEnvironment() => environment;
    /// <summary>
    /// Each call builds a new list with new Sdk instances, so no state carries over between calls.
    /// </summary>
    public List<ISDKInitProcess> GetSDKInitProcesses() => new List<ISDKInitProcess> { new Sdk("analytics"), new Sdk("push") };
    public IPlatformProvider[] GetPlatformProviders() => new IPlatformProvider[] { new Platform() };
  }

  public class Game : IGameManager
  {
    readonly GameInformation information;
    readonly NetworkHandler network;

    public Game(GameInformation information)
    {
      this.information = information;
      // The handler is created once per game and kept, so the loading sequence and the command
      // sent at the end share it.
      network = new NetworkHandler(information.GetServerEnvironment());
    }

    public ConfigFile ConfigFile { get; set; }
    public IGameInformationProvider GetGameInformationProvider() => information;
    public NetworkHandler GetNetworkHandler() => network;

    /// <summary>
    /// One frame of the game: timers, then the events queued by other threads.
    /// </summary>
    public static void RunFrames(Func<bool> done)
    {
      // The condition is checked before each frame, so one that is already true runs no frame.
      // There is no timeout: if no callback ever sets the condition, the loop never ends.
      while (!done())
      {
        TimerManager.Instance().OnTick();
        // Queued events are run here, on this thread. This is why the callbacks that set Main's
        // outcome and reply can only fire while this loop runs.
        MessageHandler.Instance().ProcessQueue();
        // Sleeping 16 ms per frame gives roughly 60 frames a second.
        System.Threading.Thread.Sleep(16);
      }
    }

    public static int Main(string[] args)
    {
      // CreateDirectory returns the folder whether it is new or already there, so a data folder
      // can be reused across runs. Its full path roots every data file. Fewer than two arguments
      // throw here.
      var store = Directory.CreateDirectory(args[1]).FullName;
      var information = new GameInformation(args[0], store);
      var game = new Game(information);
      var configPath = information.GetDataStorePath(ConfigFile.ConfigFileName);
      game.ConfigFile = ConfigFile.Load(configPath);
      // A fresh TimerManager is installed before any frame ticks it, because RunFrames and the
      // server time printed later both go through TimerManager's static access.
      TimerManager.SetTimerManager(new TimerManager());
      // Each file's last write time is recorded now, so that the report after loading can list the
      // files the sequence created or rewrote.
      var before = Directory.GetFiles(store).ToDictionary(file => file, File.GetLastWriteTimeUtc);

      // The steps are passed in the same order as the LoadingState values, Version through
      // ValidatePlatform, with the example's own Login class in the Login slot.
      var loading = new LoadingManager(game, new RetrieveVersionProcess(), new RetrieveConfigProcess(), new SDKInitProcess(), new UpdateProcess(), new Login(), new ValidatePlatformProcess());
      // A null outcome means loading is still running. The first completed, failed or desync
      // callback sets it, and that ends the RunFrames loop on its next check.
      string outcome = null;
      loading.LoadingCompleted += () => outcome = "completed";
      loading.LoadingFailed += state => outcome = "failed at " + state;
      // A desync reported by the JSON response handler also ends the wait, and the error is put
      // into the outcome text.
      game.network.jsonResponseHandler.OnDesyncDelegate += (sender, e) => outcome = "desync: " + e.error;
      loading.Start();
      RunFrames(() => outcome != null);

      Console.WriteLine("Loading " + outcome);
      // Any outcome other than completed exits with 1 before the loading state is read, so the
      // version and config values are only printed after a full run.
      if (outcome != "completed")
      {
        return 1;
      }
      var state = loading.GetStateData();
      Console.WriteLine("Server time: " + CommonTimeUtils.FromUnixTimeSeconds(TimerManager.GetServerTimeSeconds()).ToString("u"));
      Console.WriteLine("Version: " + state.GetVersionResponse().version);
      Console.WriteLine("Server config: data " + state.GetConfig().dataUrl + ", md5 " + state.GetConfig().md5);
      // A file counts as updated if it was not in the snapshot or its write time changed. For
      // example, a molds.json that loading wrote is listed, and a file left untouched is not.
      var updated = Directory.GetFiles(store).Where(file => !before.ContainsKey(file) || before[file] != File.GetLastWriteTimeUtc(file)).Select(Path.GetFileName).ToList();
      Console.WriteLine("Files updated: " + (updated.Count == 0 ? "none" : string.Join(", ", updated.OrderBy(name => name))));
      Console.WriteLine("Config saved: " + FileUtils.ReadTextFile(configPath));

      var molds = new MoldManager();
      // The molds come from the molds.json that loading left in the store folder.
      molds.LoadMolds(JsonUtils.ConvertToJsonData(FileUtils.ReadTextFile(information.GetDataStorePath("molds.json"))));
      // Every mold of four types is printed. A type with no molds prints nothing.
      foreach (var name in new[] { "active_period", "alliance_cache_level", "alliance_control", "alliance_help" })
      {
        foreach (var mold in molds.GetMolds(name))
        {
          Console.WriteLine("Mold " + name + ": " + JsonMapper.ToJson(mold));
        }
      }

      // As the tests show, this command posts to /player/info with id=1 as its form data.
      var command = new NetCommand(CommandInterface.Player + "info", "id=1");
      string reply = null;
      // The sender of ResponseReceived is the NetCommandRequest for this command, which holds the
      // parsed reply.
      command.ResponseReceived += (sender, e) => reply = "reply " + ((NetCommandRequest)sender).response.ToJson();
      command.ResponseFailed += (sender, e) => reply = "failed";
      game.network.commandHandler.SendCommand(command);
      // This second loop runs frames until the command either gets a reply or fails.
      RunFrames(() => reply != null);
      Console.WriteLine("Command " + command.Command + ": " + reply);

      game.network.httpHandler.Dispose();
      // Only a failed command exits with 1. A reply of any content, even an error type, gives 0.
      return reply == "failed" ? 1 : 0;
    }
  }
}
