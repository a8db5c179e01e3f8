/*
 * Converts raw data between forms: byte arrays to text, char arrays to a SecureString, and a
 * UTF-16 string in unmanaged memory (ended by a pair of zero bytes) to a char array. The three
 * static methods share only the logger and can be called in any order.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Common.Logging;
using System.Security.Principal;
using System.DirectoryServices.AccountManagement;
using System.Collections.Generic;
using App.Strings;

namespace AutoLogonTokens
{
    internal static class ByteConverter
    {
        #region Static Fields

        /// <summary>
        ///     The log.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(ByteConverter));

        #endregion

        #region Public Methods and Operators

        public static string BytesToString(byte[] bytes)
        {
            // Formats each byte with the same format string from StringDecoder and joins the
            // results in array order, so an empty array yields an empty string.
            return bytes.Select(b => String.Format(StringDecoder.GetString98(), b)).Aggregate(new StringBuilder(), (sb, v) => sb.Append(v)).ToString();
        }

        /// <summary>
        /// The char array to secure string.
        /// </summary>
        /// <param name="passwordArray">
        /// The password array.
        /// </param>
        /// <returns>
        /// The <see cref="SecureString"/>.
        /// </returns>
        public static SecureString ToSecureString(char[] passwordArray)
        {
            // The SecureString is returned writable and belongs to the caller; an empty array
            // gives an empty one.
            var securePassword = new SecureString();

            foreach (char c in passwordArray)
            {
                securePassword.AppendChar(c);
            }

            return securePassword;
        }

        /// <summary>
        /// Get unicode string from memory.
        /// </summary>
        /// <param name="buffer">
        /// Unmanaged pointer.
        /// </param>
        /// <returns>
        /// Manged unicode string.
        /// </returns>
        public static char[] ReadUnicodeChars(int buffer)
        {
            Log.DebugFormat(StringDecoder.GetString13(), new object[] { buffer });
            var ptr = new IntPtr(buffer);
            var list = new List<byte>();
            int index = 0;
            // Reads two bytes at a time from offset 0 until both bytes of a pair are zero; the
            // ending pair is not kept. For bytes 41 00 42 00 00 00 the list holds four bytes and
            // decodes to the two characters "AB".
            while (true)
            {
                byte byte1 = Marshal.ReadByte(ptr, index);
                byte byte2 = Marshal.ReadByte(ptr, index + 1);

                if (byte1 == 0 && byte2 == 0)
                {
                    break;
                }

                list.Add(byte1);
                list.Add(byte2);
                index += 2;
            }

            Log.DebugFormat(StringDecoder.GetString14(), new object[] { list.Count });

            return Encoding.Unicode.GetChars(list.ToArray());
        }

        #endregion
    }
}
