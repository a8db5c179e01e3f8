/*
 * Converts passwords between SecureString, plain string or char array, and UTF-8 base64 text.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Moves passwords between SecureString and plain text/chars, and to and from the base64 form they are stored in.
	/// </summary>
	public static class SecureStringHelper
	{
		public static SecureString ToSecureString(string text)
		{
			return text.ToSecureString();
		}

		/// <summary>
		/// Null gives null. The contents are copied to an unmanaged UTF-16 buffer and read back as
		/// Length characters; finally zeroes and frees that buffer even if reading fails.
		/// </summary>
		public static string ToInsecureString(this SecureString secure)
		{
			if (secure == null)
				return null;
			IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(secure);
			try
			{
				return Marshal.PtrToStringUni(ptr, secure.Length);
			}
			finally
			{
				Marshal.ZeroFreeGlobalAllocUnicode(ptr);
			}
		}

		public static char[] ToInsecureCharArray(SecureString secure)
		{
			return secure == null ? null : ToInsecureString(secure).ToCharArray();
		}

		public static string SecureStringToBase64(SecureString secure)
		{
			return secure == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(ToInsecureString(secure)));
		}

		public static SecureString SecureStringFromBase64(string base64)
		{
			// Null or empty input yields an empty SecureString, never null; malformed base64 makes
			// FromBase64String throw FormatException.
			return string.IsNullOrEmpty(base64) ? new SecureString() : ToSecureString(Encoding.UTF8.GetString(Convert.FromBase64String(base64)));
		}
	}
}
