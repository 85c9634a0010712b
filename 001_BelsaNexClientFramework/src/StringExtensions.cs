/// <summary>
/// Ordinal, character-by-character prefix and suffix tests written as string extension methods.
/// Text shorter than the match always gives false, while an empty match string always gives true.
/// </summary>
public static class StringExtensions {
  public static bool StartsWith(this string text, char c) {
    return text.Length > 0 && text[0] == c;
  }

  public static bool StartsWithFast(this string text, string match) {
    int matchLen = match.Length;
    if (text.Length < matchLen) {
      return false;
    }
    for (int index = 0; index < matchLen; index++) {
      if (text[index] != match[index]) {
        return false;
      }
    }
    return true;
  }

  //NOTE Ordinal comparison, for other culture varients, use a different method
  public static bool EndsWithFast(this string text, string match) {
    int matchLen = match.Length;
    int textLen = text.Length;
    if (textLen < matchLen) {
      return false;
    }
    // Index where the suffix would begin: for "data.json" (9 chars) and ".json" (5 chars), the
    // comparison starts at index 4.
    int textStart = textLen - matchLen;
    for (int i = 0; i < matchLen; i++) {
      if (text[i + textStart] != match[i]) {
        return false;
      }
    }
    return true;
  }
}
