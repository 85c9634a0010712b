/*
 * Hashes a byte array with MD5 into 32 lowercase hex characters with no dashes; a null array gives
 * null.
 */
using System;
using System.Security.Cryptography;

namespace BelsaNex.ClientFramework.Utils
{
  public static class CryptoUtils
  {
    public static string GetMd5Hash(byte[] data)
    {
      if (data == null)
      {
        return null;
      }
      using (var md5 = new MD5CryptoServiceProvider())
      {
        return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", string.Empty).ToLower();
      }
    }
  }
}
