using System;
using RSyncLib.DataPackages;

namespace RSyncLib.Exceptions
{
    /// <summary>
    /// Thrown where an error package arrives instead of the package that was expected.
    /// </summary>
    public class ErrorPackageRecievedException : Exception
    {
        public ErrorPackage RecievedPackage { get; }

        public ErrorPackageRecievedException(ErrorPackage recievedPackage)
            : base(recievedPackage.Message)
        {
            RecievedPackage = recievedPackage;
        }
    }
}
