// Stands in for the LumiSoft.Net helper classes the mail classes call (Net_Utils, TextUtils, EventArgs<T>) and the
// event-argument classes the library's delegate declarations name.
using System;
using System.Security.Cryptography;
using System.Text;

namespace LumiSoft.Net
{
    public static class Net_Utils
    {
        /// <summary>The earliest date the mail classes hand on (a floor that SQL datetime columns take).</summary>
        public static DateTime MinDateTime()
        {
            return new DateTime(1900, 1, 1);
        }

        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>The hash of the data, as lower-case hex.</summary>
        public static string GetHashAsString(HashAlgorithm hashAlgorithm, byte[] data)
        {
            if (hashAlgorithm == null)
                throw new ArgumentNullException("hashAlgorithm");
            StringBuilder hex = new StringBuilder();
            foreach (byte b in hashAlgorithm.ComputeHash(data ?? new byte[0]))
                hex.Append(b.ToString("x2"));
            return hex.ToString();
        }
    }

    public static class TextUtils
    {
        /// <summary>Decodes RFC 2047 encoded words (=?charset?Q|B?...?=) in the text; other text stays.</summary>
        public static string DecodeQBEncodedText(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf("=?", StringComparison.Ordinal) < 0)
                return text ?? "";
            return MimeKit.Utils.Rfc2047.DecodeText(Encoding.UTF8.GetBytes(text));
        }
    }

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>Argument of ErrorEventHandler.</summary>
    public class Error_EventArgs : EventArgs
    {
        public Error_EventArgs(Exception x)
        {
            Exception = x;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>Argument of ValidateIPHandler: whether a connecting end point is let in.</summary>
    public class ValidateIP_EventArgs : EventArgs
    {
        public ValidateIP_EventArgs(System.Net.IPEndPoint localEndPoint, System.Net.IPEndPoint remoteEndPoint)
        {
            LocalEndPoint = localEndPoint;
            RemoteEndPoint = remoteEndPoint;
            Validated = true;
        }

        public System.Net.IPEndPoint LocalEndPoint { get; private set; }
        public System.Net.IPEndPoint RemoteEndPoint { get; private set; }
        public bool Validated { get; set; }
    }

    /// <summary>Argument of LogEventHandler.</summary>
    public class Log_EventArgs : EventArgs
    {
        public Log_EventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
