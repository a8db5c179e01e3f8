/*
 * Overwrite-file version 4 with its own type code. Its building constructor drops the file name,
 * local path and status and passes null for each. It fixes compression to None, leaves versioning
 * unsuppressed and sends an empty, unapplied comment.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages
{
    public class OverwriteFilePackageV4 : OverwriteFilePackage
    {
        private const ushort packageType = 5431;

        public OverwriteFilePackageV4(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
        }

        public OverwriteFilePackageV4(long fileId, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType)
            : base((PackageTypes)packageType, fileId, null, fileSize, lastLocalModificationDate,
                attributes, contentType, null, null, encryptionType, CompressionType.None, false, "", false)
        {
        }
       
    }
}
