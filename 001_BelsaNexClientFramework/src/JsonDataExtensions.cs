using LitJson;

/// <summary>
/// Safe readers for JsonData: each one takes a null JsonData and gives null, 0 or false.
/// </summary>
public static class JsonDataExtensions {
  /// <summary>
  /// Null when the data is null, not an object, or has no such key.
  /// </summary>
  public static JsonData Get(this JsonData data, string key) {
    if (data == null || !data.IsObject || !data.ContainsKey(key)) {
      return null;
    }
    return data[key];
  }

  public static string GetString(this JsonData data) {
    return data.GetString(false);
  }

  /// <summary>
  /// Only a JSON string gives text; with nullIfEmpty an empty string gives null too.
  /// </summary>
  public static string GetString(this JsonData data, bool nullIfEmpty) {
    if (data == null || !data.IsString) {
      return null;
    }
    var text = (string)data;
    return nullIfEmpty && text.Length == 0 ? null : text;
  }

  public static int GetInt(this JsonData data) {
    return (int)data.GetLong();
  }

  /// <summary>
  /// Reads any JSON number, or a string that holds a whole number; anything else gives 0.
  /// </summary>
  public static long GetLong(this JsonData data) {
    if (data == null) {
      return 0;
    }
    if (data.IsLong) {
      return (long)data;
    }
    if (data.IsInt) {
      return (int)data;
    }
    if (data.IsDouble) {
      return (long)(double)data;
    }
    long value;
    return data.IsString && long.TryParse((string)data, out value) ? value : 0;
  }

  public static bool GetBoolean(this JsonData data) {
    return data != null && data.IsBoolean && (bool)data;
  }
}
