using System;

namespace BelsaNex.ClientFramework.Log
{
  /// <summary>
  /// FrameworkLogger under the names the game data code uses.
  /// </summary>
  public static class LogUtils
  {
    public static void LogError(string message)
    {
      FrameworkLogger.Error(message);
    }

    public static void LogWarning(string message)
    {
      FrameworkLogger.Warning(message);
    }

    public static void LogException(Exception ex)
    {
      FrameworkLogger.Exception(ex);
    }
  }
}
