/*
 * P/Invoke declarations. OutputDebugString from kernel32 serves Log, and the enroll.dll entry
 * points marshal strings as UTF-16. StringBuilder parameters are passed as writable buffers, so
 * their capacity must be set before the call. CertOpenStore returns a store handle, and
 * SetLastError lets Marshal.GetLastWin32Error report why it failed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;

namespace AdeClient
{
	class NativeMethods
	{
		private NativeMethods()
		{
		}

		#region Methoden

		[DllImport("kernel32.dll")]
		internal static extern void OutputDebugString(string str);

		[DllImport("enroll.dll", CharSet = CharSet.Unicode)]
		internal static extern void newRequest_retval(string dn, string containername, StringBuilder retval);

		[DllImport("enroll.dll", CharSet = CharSet.Unicode)]
		internal static extern void acceptCertificate_retval(string cert, string storename, string containername, StringBuilder retval);

		[DllImport("enroll.dll", CharSet = CharSet.Unicode)]
		internal static extern int deleteContainer(string containername);

		[DllImport("CRYPT32", SetLastError = true, CharSet = CharSet.Unicode)]
		internal static extern IntPtr CertOpenStore(
			int storeProvider,
			int encodingType,
			int hcryptProv,
			int flags,
			string pvPara
			);

		#endregion
	}
}
