/*
 * Overwrite-file version 2 with its own type code. Its building constructor takes no encryption or
 * compression arguments. It passes encryption 0, CompressionType.None, no versioning suppression
 * and an empty comment that is not applied.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages
{
    public class OverwriteFilePackageV2 : OverwriteFilePackage
    {
        private const ushort packageType = 5010;

        public OverwriteFilePackageV2(RawPackage package)
            : base((PackageTypes)OverwriteFilePackageV2.packageType, package)
        {
        }

        public OverwriteFilePackageV2(long fileId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, string localPath, string status)
            : base((PackageTypes)OverwriteFilePackageV2.packageType, fileId, fileName, fileSize, lastLocalModificationDate, 
                attributes, contentType, localPath, status, 0, CompressionType.None, false, "", false)
        {
        }
    }
}
