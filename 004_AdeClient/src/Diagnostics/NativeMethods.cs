/*
 * Declares Windows and enroll.dll entry points for platform invoke. The private constructor
 * prevents instances.
 */
#pragma warning disable 1591
namespace Diagnostics
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    internal class NativeMethods
    {

        /// <summary>
        /// With no CharSet given, the string is marshalled as ANSI and the ANSI variant is bound.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "OutputDebugString")]
        internal static extern void OutputDebugString(string p0);




        /// <summary>
        /// StringBuilder arguments act as output buffers the native side fills, so callers must
        /// give them enough capacity.
        /// </summary>
        [DllImport("enroll.dll", EntryPoint = "newRequest_retval", CharSet = CharSet.Unicode)]
        internal static extern void newRequest_retval(string p0, string p1, StringBuilder p2);

        [DllImport("enroll.dll", EntryPoint = "acceptCertificate_retval", CharSet = CharSet.Unicode)]
        internal static extern void acceptCertificate_retval(string p0, string p1, string p2, StringBuilder p3);

        [DllImport("enroll.dll", CharSet = CharSet.Unicode)]
        internal static extern int deleteContainer(string p0);

        /// <summary>
        /// SetLastError makes a failed call's Win32 error readable through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("CRYPT32", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern IntPtr CertOpenStore(IntPtr p0, int p1, IntPtr p2, int p3, string p4);

        private NativeMethods()
        {
        }
    }
}
#pragma warning restore 1591
