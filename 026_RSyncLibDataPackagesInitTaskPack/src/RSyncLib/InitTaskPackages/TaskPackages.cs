/*
 * Message packages for setting up remote work: abstract bases for per-file, database-backup and
 * text-message packages, and concrete packages for adding a folder, deleting files and signing a
 * session on. Every class pairs a decoding constructor with a GetRawPackage. The constructor
 * checks the type with ThrowIfPackageTypeDiffers and reads the fields in order, and GetRawPackage
 * writes the same fields in the same order. Subclasses that add fields append them after the base
 * ones.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Base of the messages about one remote file: its Int64 id.
    /// </summary>
    public abstract class SingleFileOperationPackage : DataPackage
    {
        public long FileId { get; }

        /// <summary>
        /// A subclass reading more fields must do so after this constructor, which has already
        /// consumed the Int64 id.
        /// </summary>
        protected SingleFileOperationPackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);
            FileId = package.ReadInt64();
        }

        protected SingleFileOperationPackage(PackageTypes type, long fileId) : base(type)
        {
            FileId = fileId;
        }

        /// <summary>
        /// Subclasses can call this and append their own fields after the id.
        /// </summary>
        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt64(FileId);
            return package;
        }
    }

    /// <summary>
    /// Base of the messages that set up a database backup: user sid, server, database and the
    /// number of backups kept. The schedule name is sent only by the versions that have one.
    /// </summary>
    public abstract class SetUpNewDatabaseBackupPackage : DataPackage
    {
        /// <summary>
        /// Protected and separate from the read-only properties, so a subclass can assign it; the
        /// decoding constructor here leaves it null.
        /// </summary>
        protected string _scheduleName;

        public string Sid { get; }
        public string ServerName { get; }
        public string DatabaseName { get; }
        public uint MaxAmountOfBackups { get; }
        /// <summary>
        /// Read-only view of the protected field, so only this class hierarchy can change it.
        /// </summary>
        public string ScheduleName => _scheduleName;

        protected SetUpNewDatabaseBackupPackage(PackageTypes type, string sid, string serverName, string databaseName,
            uint maxAmountOfBackups, string scheduleName) : base(type)
        {
            Sid = sid;
            ServerName = serverName;
            DatabaseName = databaseName;
            MaxAmountOfBackups = maxAmountOfBackups;
            _scheduleName = scheduleName;
        }

        /// <summary>
        /// Reads the four common fields only; ScheduleName stays null unless a subclass fills
        /// _scheduleName.
        /// </summary>
        protected SetUpNewDatabaseBackupPackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);
            Sid = package.ReadString();
            ServerName = package.ReadString();
            DatabaseName = package.ReadString();
            MaxAmountOfBackups = package.ReadUInt32();
        }

        internal override RawPackage GetRawPackage()
        {
            // Writes only the four common fields; ScheduleName is not part of this encoding.
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteString(Sid);
            package.WriteString(ServerName);
            package.WriteString(DatabaseName);
            package.WriteUInt32(MaxAmountOfBackups);
            return package;
        }
    }

    /// <summary>
    /// Base of the messages that carry a text message first.
    /// </summary>
    public abstract class BaseSendMessagePackage : DataPackage
    {
        public string Message { get; }

        /// <summary>
        /// Here the arguments come in the order (package, type), the reverse of the other bases in
        /// this file.
        /// </summary>
        protected BaseSendMessagePackage(RawPackage package, PackageTypes type) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);
            // The message is the first field, so a subclass reads its own fields after it.
            Message = package.ReadString();
        }

        protected BaseSendMessagePackage(string message, PackageTypes type) : base(type)
        {
            Message = message;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteString(Message);
            return package;
        }
    }

    /// <summary>
    /// Creates a folder under ParentId; the server answers with the new id and OK.
    /// </summary>
    public class AddDirectoryPackageV4 : DataPackage
    {
        public long ParentId { get; }
        public string Name { get; }
        public DateTime LastLocalModificationDate { get; }
        public byte Attributes { get; }
        public byte EncryptionType { get; }

        public AddDirectoryPackageV4(long parentId, string name, DateTime lastLocalModificationDate, byte attributes,
            byte encryptionType) : base(PackageTypes.AddDirectoryPackageV4)
        {
            ParentId = parentId;
            Name = name;
            LastLocalModificationDate = lastLocalModificationDate;
            Attributes = attributes;
            EncryptionType = encryptionType;
        }

        public AddDirectoryPackageV4(RawPackage package) : base(PackageTypes.AddDirectoryPackageV4)
        {
            ThrowIfPackageTypeDiffers(package);
            ParentId = package.ReadInt64();
            Name = package.ReadString();
            // The date travels as DateTime.ToBinary, which keeps the Kind, so a local time comes
            // back as local and a UTC time as UTC.
            LastLocalModificationDate = DateTime.FromBinary(package.ReadInt64());
            // Attributes and EncryptionType are single raw bytes whose meaning is not interpreted
            // here.
            Attributes = package.ReadByte();
            EncryptionType = package.ReadByte();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt64(ParentId);
            package.WriteString(Name);
            package.WriteInt64(LastLocalModificationDate.ToBinary());
            package.WriteByte(Attributes);
            package.WriteByte(EncryptionType);
            return package;
        }
    }

    /// <summary>
    /// Deletes the remote files with the given ids.
    /// </summary>
    public class DeleteFilesPackage : DataPackage
    {
        public long[] FileIds { get; }

        public DeleteFilesPackage(long[] fileIds) : base(PackageTypes.DeleteFilesPackage)
        {
            FileIds = fileIds;
        }

        public DeleteFilesPackage(RawPackage package) : base(PackageTypes.DeleteFilesPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            // The count comes first; a negative count makes the array allocation throw
            // OverflowException.
            FileIds = new long[package.ReadInt32()];
            for (int i = 0; i < FileIds.Length; i++)
                FileIds[i] = package.ReadInt64();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteInt32(FileIds.Length);
            foreach (long fileId in FileIds)
                package.WriteInt64(fileId);
            return package;
        }
    }

    /// <summary>
    /// Signs the connection on with the web session id; the server answers OK.
    /// </summary>
    public class SessionAuthenticationDataPackage : DataPackage
    {
        public string SessionId { get; }

        /// <summary>
        /// The session id is stored and sent as given, and a null id is sent as length -1.
        /// </summary>
        public SessionAuthenticationDataPackage(string sessionId) : base(PackageTypes.SessionAuthenticationDataPackage)
        {
            SessionId = sessionId;
        }

        public SessionAuthenticationDataPackage(RawPackage package) : base(PackageTypes.SessionAuthenticationDataPackage)
        {
            ThrowIfPackageTypeDiffers(package);
            SessionId = package.ReadString();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteString(SessionId);
            return package;
        }
    }
}
