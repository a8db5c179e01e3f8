/*
 * Unlike versions 2 to 6, overwrite-file version 8 serializes the versioning-suppression flag, the
 * comment and the comment-apply flag. They follow the base payload and the file id as bool,
 * string, bool. The reading constructor replaces the defaults from OverwriteFilePackage with them,
 * and GetRawPackage appends them in the same order.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages
{
    public class OverwriteFilePackageV8 : OverwriteFilePackage
    {
        private const ushort packageType = 10006;

        public OverwriteFilePackageV8(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
            // These reads must come after the base constructor has consumed the file id, in the
            // same bool, string, bool order that GetRawPackage writes.
            this.isVersioningSuppressed = package.ReadBool();
            comment = package.ReadString();
            isCommentToBeApplied = package.ReadBool();
        }

        public OverwriteFilePackageV8(long fileId, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType, CompressionType compression, bool isVersioningSuppressed
            , string comment, bool isCommentToBeApplied)
            : base((PackageTypes)packageType, fileId, null, fileSize, lastLocalModificationDate,
                attributes, contentType, null, null, encryptionType, compression, isVersioningSuppressed, comment, isCommentToBeApplied)
        {
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteBool(this.isVersioningSuppressed);
            package.WriteString(this.comment);
            package.WriteBool(this.isCommentToBeApplied);
            return package;
        }
    }
}
