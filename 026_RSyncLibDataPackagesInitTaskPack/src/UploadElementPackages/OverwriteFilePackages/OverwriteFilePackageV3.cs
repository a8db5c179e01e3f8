/*
 * Overwrite-file version 3 with its own type code. It adds an encryption type to the version 2
 * arguments but still passes CompressionType.None, no versioning suppression and an empty comment
 * that is not applied. It serializes no extra fields.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages
{
    public class OverwriteFilePackageV3 : OverwriteFilePackage
    {
        private const ushort packageType = 5331;

        public OverwriteFilePackageV3(RawPackage package)
            : base((PackageTypes)OverwriteFilePackageV3.packageType, package)
        {
        }

        public OverwriteFilePackageV3(long fileId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, string localPath, string status, byte encryptionType)
            : base((PackageTypes)OverwriteFilePackageV3.packageType, fileId, fileName, fileSize, lastLocalModificationDate,
                attributes, contentType, localPath, status, encryptionType, CompressionType.None, false, "", false)
        {
        }
    }
}
