/*
 * Fills the inherited OSVersionInfo properties from the Win32 GetVersionEx and GetNativeSystemInfo
 * calls. The constructor first calls GetVersionEx with the basic structure. From its major, minor
 * and service-pack values it decides whether to read again with the extended structure, which adds
 * suite flags, product type and service-pack numbers and sets ExtendedPropertiesAreSet. It then
 * reads the native processor architecture. Small converters map raw values to the OSPlatformId,
 * OSSuites, OSProductType and OSArchitecture enums, and Current builds one instance on first read
 * and returns it afterwards.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Optima.Common.Versioning
{
    /// <summary>
    /// Provides the version of the operating system hosting the Optima application.
    /// </summary>
    public class OperatingSystemVersion : OSVersionInfo
    {
        private static OperatingSystemVersion _current;
        /// <summary>
        /// Created on first read; later reads return the same instance, so its values reflect that
        /// first query.
        /// </summary>
        public static OperatingSystemVersion Current
        {
            get
            {
                if (_current == null) _current = new OperatingSystemVersion();
                return _current;
            }
        }

        /// <summary>
        /// A failing GetVersionEx call throws InvalidOperationException out of this constructor, so
        /// no partly filled instance is returned.
        /// </summary>
        public OperatingSystemVersion()
        {
            var info = new OsVersionInfo();
            // The basic read always happens first; its result either feeds init_unextended
            // directly or only decides that init_extended must query again.
            if (!IsMoreThanServicePack6(info))
                init_unextended(info);
            else
                init_extended();

            DetectX64();
        }

        /// <summary>
        /// Reads the basic version information and indicates whether Service Pack 6 or a later version is installed.
        /// </summary>
        /// <param name="info">An <see cref="OsVersionInfo"/> structure that receives the operating system version information.</param>
        /// <returns>
        /// <b>true</b> if Service Pack 6 or a later version is installed; otherwise <b>false</b>.
        /// </returns>
        private static bool IsMoreThanServicePack6(OsVersionInfo info)
        {
            // StructSize was set by the OsVersionInfo constructor; GetVersionEx uses that size to
            // tell which structure layout it has been given.
            bool ok = NativeMethods.GetVersionEx(info);
            if (!ok)
            {
                int error = Marshal.GetLastWin32Error();
                // The last Win32 error is formatted as eight hex digits, e.g. 5 becomes
                // 0x00000005.
                throw new System.InvalidOperationException("Failed to get OSVersionInfo. Error = 0x" + error.ToString("X8", CultureInfo.CurrentCulture));
            }

            // Worked cases: version 5.1 returns true at the major check; 4.0 with "Service Pack 6"
            // returns true; 4.0 with "Service Pack 5" returns false. The string match is exact, so
            // any other text, even a longer one, also gives false.
            if (info.MajorVersion < 4) return false;
            if (info.MajorVersion > 4) return true;
            if (info.MinorVersion < 0) return false;
            if (info.MinorVersion > 0) return true;
            if (info.CsdVersion == "Service Pack 6") return true;
            return false;
        }

        /// <summary>
        /// Copies only the basic fields; suite, product type, service-pack numbers and
        /// ExtendedPropertiesAreSet keep whatever values they already had.
        /// </summary>
        private void init_unextended(OsVersionInfo info)
        {
            this.OSPlatformId = ConvertPlatform(info.PlatformId);
            OSMajorVersion = info.MajorVersion;
            OSMinorVersion = info.MinorVersion;
            BuildNumber = info.BuildNumber;
            OSCSDVersion = info.CsdVersion;
        }

        private void init_extended()
        {
            // A separate, separately sized structure is needed because the extended layout is
            // larger than the basic one.
            OsVersionInfoEx infoEx = new OsVersionInfoEx();

            bool ok = NativeMethods.GetVersionEx(infoEx);
            if (!ok)
            {
                int error = Marshal.GetLastWin32Error();
                throw new System.InvalidOperationException("Failed to get OSVersionInfoEx. Error = 0x" + error.ToString("X8", CultureInfo.CurrentCulture));
            }

            this.OSPlatformId = ConvertPlatform(infoEx.PlatformId);

            OSMajorVersion = infoEx.MajorVersion;
            OSMinorVersion = infoEx.MinorVersion;
            BuildNumber = infoEx.BuildNumber;
            OSCSDVersion = infoEx.CsdVersion;

            OSSuiteFlags = ConvertSuite(infoEx.SuiteMask);
            this.OSProductType = ConvertProductType(infoEx.ProductType);
            OSServicePackMajor = infoEx.ServicePackMajor;
            OSServicePackMinor = infoEx.ServicePackMinor;
            OSReserved = infoEx.Reserved;

            // Marks that the suite, product type and service-pack properties now hold values read
            // from the system.
            ExtendedPropertiesAreSet = true;
        }

        /// <summary>
        /// Maps the VER_PLATFORM values to the <see cref="OSPlatformId"/> elements.
        /// </summary>
        /// <param name="p">The VER_PLATFORM value to convert.</param>
        /// <returns>An OSPlatformId element.</returns>
        private static OSPlatformId ConvertPlatform(int p)
        {
            // Example: 2 maps to Win32NT; any value outside 0 to 3 gives Unknown instead of
            // throwing.
            switch (p)
            {
                case 0:
                    return OSPlatformId.Win32s;
                case 1:
                    return OSPlatformId.Win32Windows;
                case 2:
                    return OSPlatformId.Win32NT;
                case 3:
                    return OSPlatformId.WinCE;
                default:
                    return OSPlatformId.Unknown;
            }
        }

        /// <summary>
        /// Maps the suite mask to the <see cref="OSSuites"/> flags.
        /// </summary>
        /// <param name="suite">The suite mask to convert.</param>
        /// <returns>An OSSuites flag.</returns>
        private static OSSuites ConvertSuite(ushort suite)
        {
            // Plain cast: every bit of the mask is kept as is, including bits with no named
            // OSSuites member.
            return (OSSuites)suite;
        }

        /// <summary>
        /// Maps the product type value to the OSProductType elements.
        /// </summary>
        /// <param name="p">The product type value to convert.</param>
        /// <returns>An OSProductType element.</returns>
        private static OSProductType ConvertProductType(byte p)
        {
            // Example: 3 maps to Server; 0 and any value above 3 give Invalid.
            switch (p)
            {
                case 1:
                    return OSProductType.Workstation;
                case 2:
                    return OSProductType.DomainController;
                case 3:
                    return OSProductType.Server;
                default:
                    return OSProductType.Invalid;
            }
        }

        private void DetectX64()
        {
            // Starts from a zeroed structure that GetNativeSystemInfo fills by reference.
            SystemInfo m;
            m = default(SystemInfo);
            NativeMethods.GetSystemInfo(ref m);
            // GetNativeSystemInfo reports the machine's architecture rather than the process's, so
            // a 32-bit process on a 64-bit system still gets x64. Both 64-bit codes map to x64,
            // and any other code gives Unknown.
            switch (m.ArchitectureUnion.ProcessorArchitecture)
            {
                case 0: // PROCESSOR_ARCHITECTURE_INTEL
                    this.OSArchitecture = OSArchitecture.x86;
                    break;
                case 6: // PROCESSOR_ARCHITECTURE_IA64
                case 9: // PROCESSOR_ARCHITECTURE_AMD64
                    this.OSArchitecture = OSArchitecture.x64;
                    break;
                default:
                    this.OSArchitecture = OSArchitecture.Unknown;
                    break;
            }
        }

        /// <summary>
        /// Managed mirror of the basic version structure; being a class it is passed by reference,
        /// and [In, Out] copies the filled fields back. Field order must match the native layout,
        /// and CharSet.Auto sets the character width of the 128-character CsdVersion buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class OsVersionInfo
        {
            public int StructSize;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string CsdVersion;
            public OsVersionInfo()
            {
                // Marshal.SizeOf gives the unmanaged size, which depends on the character width
                // used for CsdVersion, not the managed object size.
                StructSize = Marshal.SizeOf<OperatingSystemVersion.OsVersionInfo>(this);
            }
        }

        /// <summary>
        /// Extends the basic layout with service-pack, suite, product-type and reserved fields in
        /// native order; changing the order or a field type would shift every later field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class OsVersionInfoEx
        {
            public int StructSize;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string CsdVersion;
            public short ServicePackMajor;
            public short ServicePackMinor;
            public ushort SuiteMask;
            public byte ProductType;
            public byte Reserved;
            public OsVersionInfoEx()
            {
                StructSize = Marshal.SizeOf<OperatingSystemVersion.OsVersionInfoEx>(this);
            }
        }

        private class NativeMethods
        {
            /// <summary>
            /// Two overloads bind the same entry point, and the argument's type picks which
            /// structure is marshalled.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "GetVersionEx")]
            public static extern bool GetVersionEx([In, Out] OsVersionInfo p0);
            [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "GetVersionEx")]
            public static extern bool GetVersionEx([In, Out] OsVersionInfoEx p0);
            /// <summary>
            /// Bound to GetNativeSystemInfo under the managed name GetSystemInfo.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetNativeSystemInfo")]
            public static extern void GetSystemInfo([MarshalAs(UnmanagedType.Struct)] ref SystemInfo p0);

            /// <summary>
            /// Private constructor: the class only carries static extern declarations.
            /// </summary>
            private NativeMethods()
            {
            }
        }

        /// <summary>
        /// Explicit layout overlays Value with ProcessorArchitecture in its first two bytes and
        /// Reserved in the next two, so the 16-bit architecture code can be read directly.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct VersionUnion
        {
            [FieldOffset(0)]
            internal uint Value;
            [FieldOffset(0)]
            internal ushort ProcessorArchitecture;
            [FieldOffset(2)]
            internal ushort Reserved;
        }

        /// <summary>
        /// Mirrors the native system information structure field by field; a struct without
        /// StructLayout is sequential, so declaration order is the native order and must not
        /// change.
        /// </summary>
        private struct SystemInfo
        {
            internal OperatingSystemVersion.VersionUnion ArchitectureUnion;
            public uint PageSize;
            public IntPtr MinimumApplicationAddress;
            public IntPtr MaximumApplicationAddress;
            public IntPtr ActiveProcessorMask;
            public uint NumberOfProcessors;
            public uint ProcessorType;
            public uint AllocationGranularity;
            public ushort ProcessorLevel;
            public ushort ProcessorRevision;
        }
    }
}
