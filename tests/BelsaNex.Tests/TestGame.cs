/*
 * Supplies the game-side answers the loading code reads: fixed identity strings and a data store
 * in a fresh temp folder. Run drives loading by wiring LoadingManager's completed and failed
 * events, plus the network's desync delegate, into one outcome string. TestStep is the scripted
 * step: it logs its name, aborts a set number of runs, and otherwise sets TestGame as player and
 * platform user data before completing. Tests reuse the log and state fields across runs, so they
 * clear the log themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelsaNex.ClientFramework.Net;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientUnity.Config.Client;
using BelsaNex.ClientUnity.Core;
using BelsaNex.ClientUnity.Data.Interfaces;
using BelsaNex.ClientUnity.Loading;
using BelsaNex.ClientUnity.Platform;

namespace BelsaNex.Tests
{
  /// <summary>
  /// The game's side for the loading tests, all in one: manager, information provider, SDK and
  /// platform providers, a platform that refuses the first `refusals` checks, and the player.
  /// </summary>
  public class TestGame : IGameManager, IGameInformationProvider, ISDKInitProcessProvider, IPlatformProviderInformation, IPlatformProvider, IPlayer, IPlatformUserData
  {
    /// <summary>
    /// Each TestGame gets its own temp folder, so files written through GetDataStorePath start from
    /// an empty store.
    /// </summary>
    public readonly string store = Directory.CreateTempSubdirectory().FullName;
    public readonly ServerEnvironment environment;
    public readonly NetworkHandler network;
    public readonly List<string> log = new List<string>();
    public List<ISDKInitProcess> sdks;
    public int refusals;
    public string outcome;
    public LoadingStateData state;

    public TestGame(string url, ServerType type = ServerType.Live, string version = "1.0")
    {
      environment = new ServerEnvironment(type, url, "", version);
      network = new NetworkHandler(environment);
      // A desync also ends Run, because Run waits for any non-null outcome.
      network.jsonResponseHandler.OnDesyncDelegate += (sender, e) => outcome = "desync " + e.error;
    }

    public ConfigFile ConfigFile { get; set; }
    public IGameInformationProvider GetGameInformationProvider() => this;
    public NetworkHandler GetNetworkHandler() => network;
    public string GetUserLanguageCode() => "en";
    public string GetPlatform() => "test";
    public string GetSwrveId() => "swrve";
    public string GetDeviceUid() => "device";
    public string GetUserAgent() => "tests";
    public string GetLoginKey() => "key";
    public string GetDataStorePath(string fileName) => Path.Combine(store, fileName);
    public IServerEnvironment GetServerEnvironment() => environment;
    public List<ISDKInitProcess> GetSDKInitProcesses() => sdks;
    public IPlatformProvider[] GetPlatformProviders() => new IPlatformProvider[] { this };
    /// <summary>
    /// Post-decrement: with refusals = 1, the first call sees 1 and refuses, and later calls see 0
    /// or less and accept. The count keeps falling below zero.
    /// </summary>
    public bool ValidatePlatformId(IPlatformUserData userData, IPlayer player) => refusals-- <= 0;

    /// <summary>
    /// Runs the steps as the game does, frame by frame, until the sequence ends.
    /// </summary>
    public string Run(params ILoadingProcess[] processes)
    {
      // Cleared so an outcome left by a previous Run does not end this one at once.
      outcome = null;
      var manager = new LoadingManager(this, processes);
      manager.LoadingCompleted += () => outcome = "completed";
      manager.LoadingFailed += failed => outcome = "failed " + failed;
      manager.Start();
      // If nothing sets an outcome within RunUntil's 10-second default, Run returns null.
      Frame.RunUntil(() => outcome != null);
      // Kept so tests can inspect the state afterwards or execute further steps against it.
      state = manager.GetStateData();
      return outcome;
    }
  }

  /// <summary>
  /// A step that logs each run, aborts its first `failures` runs, and then signs the player in.
  /// </summary>
  public class TestStep : AbstractLoadingProcess, ISDKInitProcess
  {
    readonly TestGame game;
    readonly string name;
    public int failures;
    public int maxRetries;

    public TestStep(TestGame game, string name, int failures = 0, int maxRetries = 0)
    {
      this.game = game;
      this.name = name;
      this.failures = failures;
      this.maxRetries = maxRetries;
    }

    public override void Execute(LoadingStateData state)
    {
      game.log.Add(name);
      // Post-decrement: failures = 1 aborts the first run and lets every later run complete.
      if (failures-- > 0)
      {
        Abort();
        return;
      }
      // Setting the player here is what lets ValidatePlatformProcess find one later.
      state.SetPlayer(game);
      state.SetPlatformUserData(game);
      Complete();
    }

    public override LoadingState GetState() => LoadingState.Login;
    public override int GetMaxRetries() => maxRetries;
  }
}
