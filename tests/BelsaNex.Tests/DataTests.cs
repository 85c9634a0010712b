/*
 * These tests check that molds load from JSON into typed instances and clone, and that
 * notifications are parsed, sorted and read by key. Each test builds its input inline and asserts
 * on what the parsers return. One test captures console output to check the printed notification
 * data.
 */
using BelsaNex.ClientUnity.Data;
using LitJson;
using Xunit;

namespace BelsaNex.Tests
{
  public class DataTests
  {
    [Fact]
    public void MoldsLoadIntoInstancesThatCloneAndCloneNew()
    {
      var manager = new MoldManager();
      manager.LoadMolds(JsonMapper.ToObject("""
        {"active_period": [{"start_ts": 10, "end_ts": 20}],
         "alliance_cache_level": [{"xp_required": 100, "stats": [{"stat": "gather", "value": 5}, {"stat": "march", "value": 3}]}],
         "alliance_control": [{"points": 40, "alliance": 12, "_alliance_name": "Ember", "_alliance_tag": "EMB", "_alliance_icon": 3}],
         "alliance_help": [{"player": 77, "quantity": 2, "_player_name": "Rook"}, {"player": 78}],
         "unknown": [{}]}
        """));

      // Each key's list holds instances of that key's mold class, so the casts hold. Nested stat
      // entries come back as molds too.
      var period = (ActivePeriodMold)manager.GetMolds("active_period")[0];
      Assert.Equal(20, period.end_ts);
      var level = (AllianceCacheLevelMold)manager.GetMolds("alliance_cache_level")[0];
      Assert.Equal(100, level.xp_required);
      Assert.Equal("march", level.stats[1].stat);
      Assert.Equal(5, level.stats[0].value);
      Assert.True(level.stats[0].isMold);
      var control = (AllianceControlMold)manager.GetMolds("alliance_control")[0];
      Assert.Equal("EMB", control._alliance_tag);
      var helps = manager.GetMolds("alliance_help");
      Assert.Equal(2, helps.Count);
      // A key with no mold class, such as unknown, yields an empty list rather than failing the
      // load.
      Assert.Empty(manager.GetMolds("unknown"));

      // Clone copies every field, including _player_name into playerName. CloneNew gives a blank
      // instance of the same type, with a null name and a zero player.
      var clone = (AllianceHelpMold)helps[0].Clone();
      Assert.NotSame(helps[0], clone);
      Assert.Equal("Rook", clone.playerName);
      Assert.True(clone.isMold);
      var empty = (AllianceHelpMold)helps[0].CloneNew();
      Assert.Null(empty.playerName);
      Assert.Equal(0, empty.player);
    }

    [Fact]
    public void NotificationsParseSortAndSkipBadEntries()
    {
      var list = Notification.ParseNotifications(JsonMapper.ToObject("""
        [{"subtype": "attack", "sent_ts": 20, "id": 2, "read": true, "data": [{"key": "Target", "value": "Rook"}]},
         {"subtype": "help", "sent_ts": 10, "id": 5, "data": []},
         {"subtype": "bad", "data": [{"key": 1}]},
         {"subtype": "", "sent_ts": 10, "id": 3}]
        """), true);

      // The expected order 3, 5, 2 follows sent_ts, with id breaking the tie at 10. The entry with
      // a numeric data key is skipped, and an empty subtype becomes null.
      Assert.Equal(new long[] { 3, 5, 2 }, list.ConvertAll(n => n.Id));
      Assert.Null(list[0].subtype);
      var attack = list[2];
      Assert.True(attack.Read);
      // Keys match regardless of case. Setting a key that is absent adds nothing, so Count stays
      // 1.
      Assert.Equal("Rook", attack["target"]);
      attack["TARGET"] = "Ash";
      attack["missing"] = "x";
      Assert.Equal("Ash", attack.GetData("Target"));
      Assert.Equal(1, attack.Count());
      // An object instead of an array gives null, not an empty list.
      Assert.Null(Notification.ParseNotifications(JsonMapper.ToObject("{}")));

      using (var log = new ConsoleCapture())
      {
        attack.PrintNotificationData();
        Assert.Contains("Target: Ash", log.Text);
      }
    }

    [Fact]
    public void ChatNotificationKeepsEveryFieldAsText()
    {
      var chat = Notification.ParseChatNotification(JsonMapper.ToObject("{\"id\": 9, \"text\": \"hi\"}"));
      Assert.Equal(9, chat.Id);
      Assert.Equal("9", chat["id"]);
      Assert.Equal("hi", chat["text"]);
      // The int indexer returns the key at that position, so position 1 is text.
      Assert.Equal("text", chat[1]);
    }
  }
}
