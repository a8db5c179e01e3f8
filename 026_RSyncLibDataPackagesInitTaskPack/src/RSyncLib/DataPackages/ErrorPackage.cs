/*
 * Carries a failure report as a package: the constructor with values builds one to send, the one
 * taking a RawPackage reads the fields back, and GetRawPackage writes a UInt32 code followed by
 * two length-prefixed strings, in the same order the reader expects.
 */
using System.IO;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// The server's answer when an operation fails: the error code, the server's id of the error
    /// and a message.
    /// </summary>
    public class ErrorPackage : DataPackage
    {
        public ErrorPackages.ErrorCode ErrorCode { get; }
        public string ErrorId { get; }
        public string Message { get; }

        public ErrorPackage(ErrorPackages.ErrorCode errorCode, string errorId, string message)
            : base(PackageTypes.ErrorPackage)
        {
            ErrorCode = errorCode;
            ErrorId = errorId;
            Message = message;
        }

        public ErrorPackage(RawPackage package) : base(PackageTypes.ErrorPackage)
        {
            // Checked directly against the raw type, so decoding a package of any other type fails
            // before any field is read.
            if (package.PackageType != (ushort)PackageTypes.ErrorPackage)
                throw new InvalidDataException("Not an error package: " + package.PackageType + ".");
            ErrorCode = (ErrorPackages.ErrorCode)package.ReadUInt32();
            ErrorId = package.ReadString();
            Message = package.ReadString();
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = new RawPackage((ushort)PackageType);
            package.WriteUInt32((uint)ErrorCode);
            package.WriteString(ErrorId);
            package.WriteString(Message);
            return package;
        }
    }
}
