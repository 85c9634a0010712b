/*
 * These tests feed JSON text straight to JsonResponseHandler.HandleResponse, with no server. They
 * check the parsed success, error, message and time, and the side effects: deauthenticate and
 * desync callbacks, queued error events, the one-time server time sync, and the call line logged
 * for HTTP errors. Desyncs are collected in a list for each test instance.
 */
using System;
using System.Collections.Generic;
using BelsaNex.ClientFramework.Net;
using BelsaNex.ClientFramework.Net.Command;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Net.Event;
using BelsaNex.ClientFramework.Net.Response;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Time;
using BelsaNex.ClientFramework.Utils;
using Xunit;

namespace BelsaNex.Tests
{
  public class JsonResponseTests
  {
    /// <summary>
    /// No server environment is given, since these tests only parse replies and never send.
    /// </summary>
    readonly NetworkHandler network = new NetworkHandler(null);
    readonly List<DesyncEventArgs> desyncs = new List<DesyncEventArgs>();

    public JsonResponseTests()
    {
      // Draining the shared queue first keeps events from earlier tests out of this one's
      // listeners.
      MessageHandler.Instance().ProcessQueue();
      network.jsonResponseHandler.OnDesyncDelegate += (sender, e) => desyncs.Add(e);
    }

    JsonResponse Handle(string json)
    {
      return network.jsonResponseHandler.HandleResponse(JsonUtils.ConvertToJsonData(json));
    }

    [Fact]
    public void ReadsSuccessErrorMessageAndTime()
    {
      var ok = Handle("{\"type\":\"success\",\"time\":1700000000,\"data\":{}}");
      Assert.True(ok.success);
      Assert.Equal(Error.None, ok.error);
      Assert.Equal(1700000000L, ok.time);

      var failed = Handle("{\"type\":\"error\",\"time\":5,\"error\":10008,\"debug\":{\"message\":\"tag taken\"}}");
      Assert.False(failed.success);
      // Code 10008 becomes AllianceTagTaken, and the message comes from debug.message.
      Assert.Equal(Error.AllianceTagTaken, failed.error);
      Assert.Equal("tag taken", failed.errorMessage);
      Assert.Empty(desyncs);
    }

    [Fact]
    public void ReloginErrorsDeauthenticate()
    {
      var count = 0;
      network.jsonResponseHandler.OnDeauthenticateDelegate += () => count++;
      Handle("{\"type\":\"error\",\"error\":10006}");
      Handle("{\"type\":\"error\",\"error\":10007}");
      Handle("{\"type\":\"error\",\"error\":10008}");
      // 10006 and 10007 deauthenticate and 10008 does not, so the count ends at 2.
      Assert.Equal(2, count);
    }

    [Fact]
    public void DesyncErrorsCarryReloadAndSecondsRemaining()
    {
      Handle("{\"type\":\"error\",\"error\":10020}");
      Handle("{\"type\":\"error\",\"error\":10098,\"data\":{\"seconds_remaining\":120}}");
      Handle("{\"type\":\"error\",\"error\":10002}");

      // 10020 and 10098 raise desyncs and 10002 does not. CallHistoryLost forces an instant
      // reload. Suspended does not, and it carries seconds_remaining of 120 from data.
      Assert.Equal(2, desyncs.Count);
      Assert.Equal(Error.CallHistoryLost, desyncs[0].error);
      Assert.True(desyncs[0].forceInstantReload);
      Assert.Equal(Error.Suspended, desyncs[1].error);
      Assert.False(desyncs[1].forceInstantReload);
      Assert.Equal(120, desyncs[1].secondsRemaining);
    }

    [Fact]
    public void ErrorEventReachesListenersThroughTheQueue()
    {
      object received = null;
      network.jsonResponseHandler.ErrorReceived += (sender, e) => received = sender;
      var response = Handle("{\"type\":\"error\",\"error\":10002}");
      // Unlike the desync callback, ErrorReceived waits for the queue, and its sender is the
      // returned JsonResponse.
      Assert.Null(received);
      MessageHandler.Instance().ProcessQueue();
      Assert.Same(response, received);
    }

    [Fact]
    public void TimeSyncSetsServerTimeOnce()
    {
      // A fresh TimerManager keeps times set by other tests out of this check.
      TimerManager.SetTimerManager(new TimerManager());
      Handle("{\"type\":\"success\",\"time\":1000}");
      // Replies set no time until TriggerTimeSync is called.
      Assert.False(TimerManager.Instance().HasTime());

      network.jsonResponseHandler.TriggerTimeSync();
      // An error reply does not use up the sync. The first success after the trigger sets 2000,
      // and the later 3000 is ignored.
      Handle("{\"type\":\"error\",\"error\":10002,\"time\":1500}");
      Assert.False(TimerManager.Instance().HasTime());
      Handle("{\"type\":\"success\",\"time\":2000}");
      Handle("{\"type\":\"success\",\"time\":3000}");
      Assert.Equal(2000, TimerManager.GetServerTimeSeconds());
    }

    [Fact]
    public void HttpErrorIsLoggedWithTheRequestsCallLine()
    {
      var request = new NetCommandRequest(7, new NetCommand(CommandInterface.Player + "info", "id=5"), NetCommandProtocol.Http);
      network.commandHandler.GetRequestQueue().Add(request);
      using (var log = new ConsoleCapture())
      {
        // Request 7 is in the queue, so its call line is logged. Request 8 is not, so that log
        // line ends right after the error name.
        Handle("{\"type\":\"error\",\"error\":404,\"data\":{\"request_id\":7}}");
        Handle("{\"type\":\"error\",\"error\":500,\"data\":{\"request_id\":8}}");
        Assert.Contains("Http Error: HttpError_PageNotFound request: /player/info id=5", log.Text);
        Assert.Contains("Http Error: HttpError_InternalServerError" + Environment.NewLine, log.Text);
      }
    }

    [Fact]
    public void NullReplyGivesNull()
    {
      // A null reply returns null without raising any event.
      Assert.Null(network.jsonResponseHandler.HandleResponse(null));
    }
  }
}
