/*
 * Encodes the request to start a file upload. UploadFilePackage writes the common file fields,
 * AddFilePackageV4 appends the parent folder id after them, and AddFilePackageV6 only fixes the
 * package type and exposes the compression argument. Decoding runs the same chain: the base
 * constructor reads the shared fields and then the subclass reads ParentId. The wire order is
 * therefore base fields first and the id last.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Base of the messages that open an upload: name, size, modification time, attributes,
    /// content type, encryption and compression of the file. LocalPath and Status are kept on the
    /// client only and are not sent.
    /// </summary>
    public abstract class UploadFilePackage : DataPackage
    {
        public string FileName { get; }
        public long FileSize { get; }
        public DateTime LastLocalModificationDate { get; }
        public byte Attributes { get; }
        public string ContentType { get; }
        public string LocalPath { get; }
        /// <summary>
        /// LocalPath and Status have no wire form, so a decoded package always has them null.
        /// </summary>
        public string Status { get; }
        public byte EncryptionType { get; }
        public CompressionType CompressionType { get; }

        protected UploadFilePackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);
            FileName = package.ReadString();
            FileSize = package.ReadInt64();
            // The time is the Int64 from DateTime.ToBinary, so its Kind survives the round trip.
            LastLocalModificationDate = DateTime.FromBinary(package.ReadInt64());
            Attributes = package.ReadByte();
            ContentType = package.ReadString();
            EncryptionType = package.ReadByte();
            // CompressionType is sent as one byte, and a byte with no matching enum member is cast
            // without a check.
            CompressionType = (CompressionType)package.ReadByte();
        }

        protected UploadFilePackage(PackageTypes type, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, string localPath, string status, byte encryptionType,
            CompressionType compressionType) : base(type)
        {
            FileName = fileName;
            FileSize = fileSize;
            LastLocalModificationDate = lastLocalModificationDate;
            Attributes = attributes;
            ContentType = contentType;
            LocalPath = localPath;
            Status = status;
            EncryptionType = encryptionType;
            CompressionType = compressionType;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteString(FileName);
            package.WriteInt64(FileSize);
            package.WriteInt64(LastLocalModificationDate.ToBinary());
            package.WriteByte(Attributes);
            package.WriteString(ContentType);
            package.WriteByte(EncryptionType);
            package.WriteByte((byte)CompressionType);
            return package;
        }
    }

    /// <summary>
    /// Adds a new file under ParentId; the id follows the upload fields.
    /// </summary>
    public class AddFilePackageV4 : UploadFilePackage
    {
        public long ParentId { get; }

        /// <summary>
        /// This constructor is public and takes the package type, so it decodes a V4 or a V6
        /// package, whichever type the caller passes; the base checks that the type matches the raw
        /// type.
        /// </summary>
        public AddFilePackageV4(PackageTypes type, RawPackage package) : base(type, package)
        {
            ParentId = package.ReadInt64();
        }

        /// <summary>
        /// Sending without a compression choice means CompressionType.None.
        /// </summary>
        public AddFilePackageV4(PackageTypes type, long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType)
            : this(type, parentId, fileName, fileSize, lastLocalModificationDate, attributes, contentType, encryptionType, CompressionType.None)
        {
        }

        /// <summary>
        /// Protected so that only subclasses can choose a compression; LocalPath and Status are
        /// passed as null.
        /// </summary>
        protected AddFilePackageV4(PackageTypes type, long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType, CompressionType compressionType)
            : base(type, fileName, fileSize, lastLocalModificationDate, attributes, contentType, null, null, encryptionType, compressionType)
        {
            ParentId = parentId;
        }

        internal override RawPackage GetRawPackage()
        {
            // Builds the shared fields first and then appends ParentId, matching the decoding
            // order.
            RawPackage package = base.GetRawPackage();
            package.WriteInt64(ParentId);
            return package;
        }
    }

    /// <summary>
    /// Adds a new file, with the compression the client may use for its chunks.
    /// </summary>
    public class AddFilePackageV6 : AddFilePackageV4
    {
        /// <summary>
        /// Adds no field of its own and differs from V4 only by its package type, so the wire
        /// layout is the same.
        /// </summary>
        public AddFilePackageV6(RawPackage package) : base(PackageTypes.AddFilePackageV6, package)
        {
        }

        public AddFilePackageV6(long parentId, string fileName, long fileSize, DateTime lastLocalModificationDate,
            byte attributes, string contentType, byte encryptionType, CompressionType compressionType)
            : base(PackageTypes.AddFilePackageV6, parentId, fileName, fileSize, lastLocalModificationDate, attributes,
                contentType, encryptionType, compressionType)
        {
        }
    }
}
