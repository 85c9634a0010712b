/*
 * Wraps LitJson parsing so that null input and malformed JSON give a logged null or default result
 * instead of an exception.
 */
using BelsaNex.ClientFramework.Log;
using LitJson;
using System;
using System.IO;

namespace BelsaNex.ClientFramework.Utils
{
  public static class JsonUtils
  {
    public static JsonData ConvertToJsonData(string text)
    {
      if (text == null)
      {
        return null;
      }
      try
      {
        return JsonMapper.ToObject(text);
      }
      catch (JsonException ex)
      {
        // Only JsonException is caught here; any other exception from the parser reaches the
        // caller.
        FrameworkLogger.Exception(ex);
        return null;
      }
    }

    public static JsonData ConvertToJsonDataReader(TextReader textReader)
    {
      if (textReader == null)
      {
        return null;
      }
      try
      {
        return JsonMapper.ToObject(textReader);
      }
      catch (JsonException ex)
      {
        FrameworkLogger.Exception(ex);
        return null;
      }
    }

    public static T ConvertToObject<T>(string text)
    {
      if (text == null)
      {
        return default(T);
      }
      try
      {
        return JsonMapper.ToObject<T>(text);
      }
      catch (JsonException ex)
      {
        FrameworkLogger.Exception(ex);
        return default(T);
      }
      catch (Exception ex)
      {
        // Any other failure also yields default(T), which for value types cannot be told apart
        // from a real zero.
        FrameworkLogger.Exception(ex);
        return default(T);
      }
    }
  }
}
