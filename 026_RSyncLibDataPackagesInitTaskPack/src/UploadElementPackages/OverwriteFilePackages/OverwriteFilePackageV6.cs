/*
 * Overwrite-file version 6 passes a null file name, local path and status, as version 4 does, but
 * takes the compression type from the caller. Versioning is not suppressed, and the comment is
 * empty and not applied.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages
{
    public class OverwriteFilePackageV6 : OverwriteFilePackage
    {
        private const ushort packageType = 5668;

        public OverwriteFilePackageV6(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
        }

        public OverwriteFilePackageV6(long fileId, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType, CompressionType compression)
            : base((PackageTypes)packageType, fileId, null, fileSize, lastLocalModificationDate,
                attributes, contentType, null, null, encryptionType, compression, false, "", false)
        {
        }
    }
}
