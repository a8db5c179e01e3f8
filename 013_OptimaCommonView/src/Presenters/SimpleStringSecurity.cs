/*
 * Turns strings into Base64 DES ciphertext and back, using a fixed key and IV that are built the
 * same way in both methods. Only text produced by Encrypt round-trips through Decrypt.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Optima.Common.View.Presenters
{
  public class SimpleStringSecurity
  {
    public string Encrypt(string textToEncrypt)
    {
      try
      {
        string Result = "";
        string stringKey = "ENCRYPTION-KEY-PLACEHOLDER";
        string varvectorizationkey = "ENCRYPTION-IV-PLACEHOLDER";

        byte[] byteHash = new byte[0];
        // DES needs an 8-byte key and IV, so only the first 8 characters of each string are used.
        // Those characters must each be one byte in UTF-8 for the length to stay 8.
        byteHash = UTF8Encoding.UTF8.GetBytes(varvectorizationkey.Substring(0, 8));
        byte[] byteKey = new byte[0];
        byteKey = UTF8Encoding.UTF8.GetBytes(stringKey.Substring(0, 8));
        byte[] inputByYearray = UTF8Encoding.UTF8.GetBytes(textToEncrypt);

        using (var dES = new DESCryptoServiceProvider())
        {
          MemoryStream mStrem = new MemoryStream();

          CryptoStream cs = new CryptoStream(mStrem, dES.CreateEncryptor(byteKey, byteHash), CryptoStreamMode.Write);
          cs.Write(inputByYearray, 0, inputByYearray.Length);
          // FlushFinalBlock writes the padded last block; reading the stream before this call
          // would leave out the tail of the ciphertext.
          cs.FlushFinalBlock();
          Result = Convert.ToBase64String(mStrem.ToArray());
        }

        return Result;

      }
      catch (Exception ex)
      {
 
        throw new Exception(ex.Message, ex.InnerException);

      }

    }


    public string Decrypt(string textToDecrypt)
    {
      try
      {
        string result = "";
        string stringKey = "ENCRYPTION-KEY-PLACEHOLDER";
        string varvectorizationkey = "ENCRYPTION-IV-PLACEHOLDER";
        byte[] byteHash = new byte[0];
        byteHash = UTF8Encoding.UTF8.GetBytes(varvectorizationkey.Substring(0, 8));
        byte[] byteKey = new byte[0];
        byteKey = UTF8Encoding.UTF8.GetBytes(stringKey.Substring(0, 8));
        MemoryStream mStream = null;

        // Spaces are turned back into '+' so that Base64 text whose plus signs became spaces, as
        // after URL decoding, still parses.
        byte[] inputByYearray = new byte[textToDecrypt.Replace(" ", "+").Length];
        inputByYearray = Convert.FromBase64String(textToDecrypt.Replace(" ", "+"));

        using (var dES = new DESCryptoServiceProvider())
        {
          mStream = new MemoryStream();
          CryptoStream cs = new CryptoStream(mStream, dES.CreateDecryptor(byteKey, byteHash), CryptoStreamMode.Write);
          cs.Write(inputByYearray, 0, inputByYearray.Length);
          // A key, IV or padding mismatch makes this call throw, and the catch below rethrows it
          // with the original message.
          cs.FlushFinalBlock();
          result = UTF8Encoding.UTF8.GetString(mStream.ToArray());
        }

        return result;

      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message, ex.InnerException);

      }



    }

  }

}
