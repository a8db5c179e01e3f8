/*
 * Holds a fixed table of Windows releases, each identified by platform id, major and minor version
 * and, for most entries, a workstation or server product type. The static constructor builds the
 * list once and then calls Lock on every entry.
 */
using System.Collections.Generic;
using Optima.Common.Versioning;
namespace Common.Versioning
{
    internal static class KnownOSVersions
    {
        [System.ComponentModel.Localizable(false)]
        public static readonly List<OSVersionInfo> Versions;
        /// <summary>
        /// The runtime runs this once, before the first access to Versions, so every reader sees
        /// the fully built list.
        /// </summary>
        static KnownOSVersions()
        {
            // Several pairs share a platform and version and differ only in product type, so
            // telling them apart needs the product type too. For example, 6.1 is Windows 7 as
            // Workstation and Server 2008 R2 as Server, and 5.2 is XP 64-Bit or Server 2003. The
            // 2000, NT and 9x entries set no product type and keep its default.
            Versions = new List<OSVersionInfo>{
new OSVersionInfo{Name="Windows 8.1",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=3,OSProductType=OSProductType.Workstation},
new OSVersionInfo{Name="Windows Server 2012 R2",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=3,OSProductType=OSProductType.Server},
new OSVersionInfo{Name="Windows 8",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=2,OSProductType=OSProductType.Workstation},
new OSVersionInfo{Name="Windows Server 2012",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=2,OSProductType=OSProductType.Server},
new OSVersionInfo{Name="Windows 7",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=1,OSProductType=OSProductType.Workstation},
new OSVersionInfo{Name="Windows Server 2008 R2",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=1,OSProductType=OSProductType.Server},
new OSVersionInfo{Name="Windows Server 2008",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=0,OSProductType=OSProductType.Server},
new OSVersionInfo{Name="Windows Vista",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=6,OSMinorVersion=0,OSProductType=OSProductType.Workstation},
new OSVersionInfo{Name="Windows XP 64-Bit Edition",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=5,OSMinorVersion=2,OSProductType=OSProductType.Workstation},
new OSVersionInfo{Name="Windows XP",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=5,OSMinorVersion=1,OSProductType=OSProductType.Workstation},
new OSVersionInfo{Name="Windows Server 2003",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=5,OSMinorVersion=2,OSProductType=OSProductType.Server},
new OSVersionInfo{Name="Windows 2000",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=5,OSMinorVersion=0},
new OSVersionInfo{Name="Windows NT 4",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=4,OSMinorVersion=0},
new OSVersionInfo{Name="Windows NT 3.51",OSPlatformId=OSPlatformId.Win32NT,OSMajorVersion=3,OSMinorVersion=51},
new OSVersionInfo{Name="Windows ME",OSPlatformId=OSPlatformId.Win32Windows,OSMajorVersion=4,OSMinorVersion=90},
new OSVersionInfo{Name="Windows 98",OSPlatformId=OSPlatformId.Win32Windows,OSMajorVersion=4,OSMinorVersion=10},
new OSVersionInfo{Name="Windows 95",OSPlatformId=OSPlatformId.Win32Windows,OSMajorVersion=4,OSMinorVersion=0}};
            // Lock runs only after each object initializer has set every property, so every value
            // is in place before it is called.
            foreach (var osvi in Versions)
            {
                osvi.Lock();
            }
        }
    }
}
