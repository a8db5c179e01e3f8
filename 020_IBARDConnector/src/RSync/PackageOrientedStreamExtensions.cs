/*
 * Adds ReadOk to PackageOrientedStream. It reads the next package and wraps it as an
 * OperationSuccessfulPackage, as RSyncTcpClient does after authenticating.
 */
using System.Net.Sockets;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;


namespace IBARDConnector.RSync
{
    internal static class PackageOrientedStreamExtensions
    {
        public static OperationSuccessfulPackage ReadOk(this PackageOrientedStream stream)
        {
	        return new OperationSuccessfulPackage(stream.ReadPackage());
        }
    }

}
