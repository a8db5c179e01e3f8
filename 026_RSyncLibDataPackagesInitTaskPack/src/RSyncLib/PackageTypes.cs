namespace RSyncLib
{
    /// <summary>
    /// Numbers of the package types on the wire. Packages that carry their number as a constant
    /// (5010, 5480, 14000, ...) cast it to this type.
    /// </summary>
    public enum PackageTypes : ushort
    {
        OperationSuccessfulPackage = 1,
        ErrorPackage = 2,
        NumberValuePackage = 3,
        ProtocolVersionPackage = 4,
        SessionAuthenticationDataPackage = 10,
        ChecksumsListPackage = 20,
        CopyFileChunkPackage = 21,
        WriteFileChunkPackage = 22,
        DeflatedWriteFileChunkPackage = 23,
        DeleteFilesPackage = 5020,
        AddFilePackageV4 = 5430,
        AddDirectoryPackageV4 = 5432,
        MultiUploadPackage = 5435,
        SetUpNewDatabaseBackupPackage = 5630,
        RemoveDatabaseBackupPackage = 5632,
        UpdateDatabaseBackupPackage = 5633,
        AddFilePackageV6 = 5667,
        MigrateSynchronizationRootHandler = 5783,
        QuerySSNPackage = 5789,
        SetUpNewDatabaseBackupPackageV2 = 5798,
        UpdateDatabaseBackupSchedulePackage = 5799,
        ProgressIntervalPackage = 14005
    }

    /// <summary>
    /// How the data chunks of an upload may be sent.
    /// </summary>
    public enum CompressionType : byte
    {
        None = 0,
        Normal = 1
    }

    /// <summary>
    /// Error codes an error package carries.
    /// </summary>
    public static class ErrorPackages
    {
        public enum ErrorCode : ushort
        {
            InternalServerError = 1000,
            InvalidSession = 1001,
            AccessDenied = 1002,
            FileNotFound = 1003,
            FileAlreadyExists = 1004,
            InvalidFilePathOrFileIsOpenedExclusively = 1005,
            NotEnoughSpace = 1006,
            CannotShareSynchronizedFile = 1007,
            CannotShareToSelf = 1008,
            CannotShareTwoFilesWithEqualNameToOneUser = 1009
        }
    }
}

// QuerySSNPackage imports this namespace; nothing in the code uses a type from it.
namespace RSyncLib.Encryptions
{
}
