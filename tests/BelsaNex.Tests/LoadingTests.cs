/*
 * Tests the loading steps (version, config, SDK init, data update, platform check) and the step
 * sequencer against the server fixture. Each step runs through TestGame.Run, which starts a
 * LoadingManager and pumps timers and the message queue until an outcome string is set. The
 * possible outcomes are "completed", "failed <state>" or "desync <error>". The captured console
 * log is checked for the requests made, such as "200 /files/schema.gz.md5". Server time is
 * process-wide and the version step writes it, so the constructor installs a fresh TimerManager
 * for every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Time;
using BelsaNex.ClientUnity.Common;
using BelsaNex.ClientUnity.Config.Client;
using BelsaNex.ClientUnity.Core;
using BelsaNex.ClientUnity.Loading;
using BelsaNex.ClientUnity.Loading.Process;
using Xunit;

namespace BelsaNex.Tests
{
  public class LoadingTests : ServerFixture
  {
    readonly TestGame game;

    public LoadingTests()
    {
      game = new TestGame(url);
      // A new manager per test keeps a server time set by one test from leaking into the next.
      TimerManager.SetTimerManager(new TimerManager());
    }

    public override void Dispose()
    {
      game.network.httpHandler.Dispose();
      base.Dispose();
    }

    [Fact]
    public void RetrieveVersionSendsLanguageSetsTimeAndChecksVersion()
    {
      // The language sent comes from the config file, not from GetUserLanguageCode (which returns
      // "en"), as the logged language=fr shows.
      game.ConfigFile = new ConfigFile { LanguageCode = "fr" };
      using (var log = new ConsoleCapture())
      {
        Assert.Equal("completed", game.Run(new RetrieveVersionProcess()));
        Assert.Contains("200 /auth/version language=fr", log.Text);
      }
      // The version step also set the shared server clock; this only checks that the clock now
      // sits above a fixed lower bound.
      Assert.True(TimerManager.GetServerTimeSeconds() > 1700000000);
      Assert.Equal("1.0", game.state.GetVersionResponse().version);

      // A client of version 1.1 meeting a server that reports 1.0 is flagged as a desync through
      // the JSON handler's delegate, not as a failed step.
      var newer = new TestGame(url, ServerType.Live, "1.1");
      Assert.Equal("desync BadServerVersionResponse", newer.Run(new RetrieveVersionProcess()));
    }

    [Fact]
    public void VersionsMustMatchUnlessTheClientIsDev()
    {
      // The comparison is numeric. "1.10" matches client "v1.1" because both read as 1.1, "1.2"
      // does not, a non-number is rejected, and a "dev" client accepts any server version.
      Assert.True(VersionReader.IsVersionFloatValid("1.10", "v1.1"));
      Assert.False(VersionReader.IsVersionFloatValid("1.2", "v1.1"));
      Assert.False(VersionReader.IsVersionFloatValid("beta", "v1.1"));
      Assert.True(VersionReader.IsVersionFloatValid("9", "dev"));
    }

    [Fact]
    public void RetrieveConfigPutsTheServerConfigOnTheState()
    {
      Assert.Equal("completed", game.Run(new RetrieveConfigProcess()));
      Assert.Equal("/files/", game.state.GetConfig().dataUrl);
      Assert.True(LoadingUtils.ValidateMd5Flag(game.state.GetConfig()));

      // With an error body at auth/config.json, the step fails and the sequence reports the Config
      // state.
      Write("auth/config.json", "{\"type\": \"error\", \"error\": 10002}");
      Assert.Equal("failed Config", game.Run(new RetrieveConfigProcess()));
    }

    [Fact]
    public void SdkInitRunsTheGamesProcessesInOrderAndOneFailingAbortsIt()
    {
      // TestStep doubles as an ISDKInitProcess, and the game log records the order the steps ran
      // in.
      game.sdks = new List<ISDKInitProcess> { new TestStep(game, "a"), new TestStep(game, "b") };
      Assert.Equal("completed", game.Run(new SDKInitProcess()));
      Assert.Equal(new[] { "a", "b" }, game.log);

      game.log.Clear();
      game.sdks = new List<ISDKInitProcess> { new TestStep(game, "a", 1), new TestStep(game, "b") };
      var process = new SDKInitProcess();
      var aborts = 0;
      process.LoadingAborted += critical => aborts++;
      // This runs Execute directly rather than through Run, so no sequencer retries or failure
      // handling apply. Step a aborts on its first run, the abort event is seen once, and b never
      // starts.
      process.Execute(new LoadingStateData(new LoadingManager(game)));
      Assert.Equal(1, aborts);
      Assert.Equal(new[] { "a" }, game.log);
    }

    [Fact]
    public void UpdateFetchesMd5FilesThenDataUnzipsAndSavesTheConfig()
    {
      using (var log = new ConsoleCapture())
      {
        Assert.Equal("completed", game.Run(new RetrieveVersionProcess(), new RetrieveConfigProcess(), new UpdateProcess()));
        var files = log.Text.Split(Environment.NewLine).Where(line => line.StartsWith("200 /files/"));
        // Substring(11) strips the 11-character "200 /files/" prefix. Every .md5 file is fetched
        // before any data file.
        Assert.Equal(new[] { "schema.gz.md5", "language.gz.md5", "molds.gz.md5", "schema.gz", "language.gz", "molds.gz" }, files.Select(line => line.Substring(11)));
      }
      // molds.gz was unzipped to molds.json in the data store, and the state's preempted flag for
      // molds is set.
      Assert.Contains("alliance_help", File.ReadAllText(game.GetDataStorePath("molds.json")));
      Assert.True(game.state.IsMoldLoadingPreempted());
      var saved = ConfigFile.Load(game.GetDataStorePath(ConfigFile.ConfigFileName));
      Assert.Equal("1.0", saved.AppVersion);
      Assert.Equal("1", saved.MoldVersion);

      // Feeding the saved config back makes the versions match, so the second update requests
      // nothing under /files/, not even the .md5 files.
      game.ConfigFile = saved;
      using (var log = new ConsoleCapture())
      {
        Assert.Equal("completed", game.Run(new RetrieveVersionProcess(), new RetrieveConfigProcess(), new UpdateProcess()));
        Assert.DoesNotContain("/files/", log.Text);
      }
    }

    [Fact]
    public void Md5MismatchAbortsOnce()
    {
      // Overwrites the served molds checksum, so the downloaded data no longer passes its check.
      Write("files/molds.gz.md5", "00000000000000000000000000000000");
      game.Run(new RetrieveVersionProcess(), new RetrieveConfigProcess());
      var update = new UpdateProcess();
      var aborts = 0;
      update.LoadingAborted += critical => aborts++;
      // Executed directly on the state left by the earlier Run; the download completes later, so
      // Frame.RunUntil has to pump until the abort arrives.
      update.Execute(game.state);

      Assert.True(Frame.RunUntil(() => aborts > 0));
      // Keeps pumping for half a second more, so a second abort would be counted if one were
      // raised.
      Frame.RunUntil(() => false, 500);
      Assert.Equal(1, aborts);
      Assert.False(File.Exists(game.GetDataStorePath("molds.json")));
      Assert.Null(ConfigFile.Load(game.GetDataStorePath(ConfigFile.ConfigFileName)));
    }

    [Fact]
    public void RefusedPlatformTurnsTcpOffAndReloadsAndNoPlayerAborts()
    {
      // The platform refuses one check. ValidatePlatformProcess then disables TCP and reloads, so
      // the login step runs again before the check passes.
      game.refusals = 1;
      Assert.Equal("completed", game.Run(new TestStep(game, "login"), new ValidatePlatformProcess()));
      Assert.Equal(new[] { "login", "login" }, game.log);
      Assert.False(game.network.GetConnectionStateHandler().IsTcpEnabled());

      // Run alone, no step has set a player on the new state, so the check fails.
      Assert.Equal("failed ValidatePlatform", game.Run(new ValidatePlatformProcess()));
    }

    [Fact]
    public void SequenceRunsStepsInOrderRetriesAndFailsPastTheRetries()
    {
      // Step b aborts once and allows one retry, so it runs twice and the sequence still
      // completes.
      Assert.Equal("completed", game.Run(new TestStep(game, "a"), new TestStep(game, "b", 1, 1), new TestStep(game, "c")));
      Assert.Equal(new[] { "a", "b", "b", "c" }, game.log);

      game.log.Clear();
      // Step a aborts three times but allows only two retries, so all three runs are used up and c
      // never starts.
      Assert.Equal("failed Login", game.Run(new TestStep(game, "a", 3, 2), new TestStep(game, "c")));
      Assert.Equal(new[] { "a", "a", "a" }, game.log);
    }
  }
}
