/*
 * Abstract base that adds an optional file id to a GUID-keyed SSN package and holds a detailed
 * state that subclasses may serialize. After the GUID, the payload has a bool flag and, only when
 * the flag is true, an Int64 file id. For example, file id 7 is written as true then 7.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    public abstract class FilesSSNBasePackage : GuidSSNPackage
    {
        #region Attributes
        public Int64? FileId { get; private set; }
        public bool FileIdIncluded { get; private set; }
        public DetailedBackupState DetailedState { get; protected set; }
        #endregion

        public FilesSSNBasePackage(PackageTypes packageType, RawPackage package)
            : base(packageType, package)
        {
            FileIdIncluded = package.ReadBool();

            // A false flag leaves FileId null and reads nothing more, so subclass fields begin
            // directly after the flag.
            if (FileIdIncluded)
                FileId = package.ReadInt64();
            else 
                FileId = null;
        }

        public FilesSSNBasePackage(PackageTypes packageType, Guid ssnGuid, Int64? fileId, byte detailedState)
            : base(packageType, ssnGuid)
        {
            FileIdIncluded = fileId.HasValue;
            FileId = fileId;
            DetailedState = (DetailedBackupState)detailedState;
        }

        internal override RawPackage GetRawPackage()
        {
            var package = base.GetRawPackage();

            package.WriteBool(FileId.HasValue);

            if (FileId.HasValue)
                package.WriteInt64(FileId.Value);

            return package;
        }
    }
}
