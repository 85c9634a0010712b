/*
 * Day-boundary helpers in Unix seconds, computed from the installed TimerManager's cached server
 * seconds.
 */
using BelsaNex.ClientFramework.Time;
using BelsaNex.ClientFramework.Log;
using System;

namespace BelsaNex.ClientFramework.Utils {
  public class CommonTimeUtils {
    public static readonly long DaySeconds = (long)new TimeSpan(1, 0, 0, 0).TotalSeconds;

    public static DateTimeOffset FromUnixTimeSeconds(long seconds) {
      // Converts seconds to ticks at 10,000,000 each, adds a fixed tick offset and uses a UTC
      // offset of zero.
      return new DateTimeOffset(seconds * TimeSpan.TicksPerSecond + 621355968000000000, TimeSpan.Zero);
    }

    public static long GetTwoMidnightsAgo() {
      return GetMidnight(-1);
    }

    public static long GetMidnightYesterday() {
      // Offset 0 gives the start of the current day.
      return GetMidnight(0);
    }

    public static long GetMidnight() {
      return GetMidnight(1);
    }

    //Return UTC midnight time
    //Caution: Should use TimerManager
    public static long GetMidnight(int dayoffset) {
      // Returns 0 without a TimerManager. dayoffset counts days from the start of the current day.
      if (TimerManager.Instance() == null) {
        return 0;
      }
      // This is the cached value, so it is 0 until SetServerTime has run.
      var currentTimeSeconds = TimerManager.GetServerTimeSeconds();
      var dateTimeOffset = FromUnixTimeSeconds(currentTimeSeconds);
      var date = dateTimeOffset.DateTime;
      var dateMidnight = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
      var timespan = date - dateMidnight;
      var secondsIntoDay = (long)timespan.TotalSeconds;
      // Example: at 3,600 seconds into the day, midnight = current − 3,600, and an offset of 1
      // then adds 86,400.
      var midnight = currentTimeSeconds - secondsIntoDay;
      return midnight + dayoffset * CommonTimeUtils.DaySeconds;
    }
  }
}
