/*
 * Abstract base for overwrite-file packages that appends an Int64 file id after the upload-file
 * payload. It also holds a versioning-suppression flag, a comment and a comment-apply flag, which
 * this class never writes or reads. These three are set by the building constructor or by
 * subclasses that serialize them. A package read by a version that does not read them keeps false,
 * an empty comment and false.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages
{
    public abstract class OverwriteFilePackage : UploadFilePackage
    {
        private readonly Int64 _fileId;

        protected bool isVersioningSuppressed;

        protected bool isCommentToBeApplied;

        protected string comment = "";

        protected OverwriteFilePackage(PackageTypes type, RawPackage package) : base(type, package)
        {
            // The file id is read after the base constructor, mirroring GetRawPackage, which
            // appends it after the base output.
            _fileId = package.ReadInt64();
        }

        protected OverwriteFilePackage(PackageTypes type, long fileId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, string localPath, string status, byte encryptionType, CompressionType compressionType,
            bool isVersioningSuppressed, string comment, bool isCommentToBeApplied)
            : base(type, fileName, fileSize, lastLocalModificationDate, attributes, contentType, localPath, status, encryptionType,
            compressionType)
        {
            _fileId = fileId;
            this.isVersioningSuppressed = isVersioningSuppressed;
            this.comment = comment;
            this.isCommentToBeApplied = isCommentToBeApplied;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteInt64(this._fileId);
            return package;
        }

        public long FileId
        {
            get { return this._fileId; }
        }

        public bool IsVersioningSuppressed => isVersioningSuppressed;

        public string Comment => comment;
        public bool IsCommentToBeApplied => isCommentToBeApplied;
    }
}
