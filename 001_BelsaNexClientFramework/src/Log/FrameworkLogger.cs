/*
 * Writes log lines to the console, each prefixed with its level in brackets. The static methods do
 * the writing, and the instance methods, reached through the one shared instance, forward to them.
 */
using System;

namespace BelsaNex.ClientFramework.Log
{
  /// <summary>
  /// The framework's logger: every line goes to the console with its level in front.
  /// </summary>
  public class FrameworkLogger
  {
    static readonly FrameworkLogger instance = new FrameworkLogger();

    public static FrameworkLogger Instance()
    {
      return instance;
    }

    public FrameworkLogger GetLogger()
    {
      return this;
    }

    public static void Log(string message)
    {
      Write("INFO", message);
    }

    public static void Warning(string message)
    {
      Write("WARNING", message);
    }

    public static void Error(string message)
    {
      Write("ERROR", message);
    }

    /// <summary>
    /// Uses ex.ToString(), so the exception's type, message and stack trace go into one entry.
    /// </summary>
    public static void Exception(Exception ex)
    {
      Write("EXCEPTION", ex.ToString());
    }

    public void MessageLogError(string message)
    {
      Error(message);
    }

    public void MessageLogException(Exception ex)
    {
      Exception(ex);
    }

    /// <summary>
    /// An error "x" prints as "[ERROR] x".
    /// </summary>
    static void Write(string level, string message)
    {
      Console.WriteLine("[" + level + "] " + message);
    }
  }
}
