/*
 * Connection to the RSync server that exposes its package stream. RSyncTcpClient needs Connect
 * before Authenticate.
 */
using RSyncLib;
using System;

namespace IBARDConnector.RSync
{
    internal interface IRSyncClient : IDisposable
    {
        PackageOrientedStream ClientStream { get; }
		void Authenticate(string sessionId);

		void Connect();
        void Close();
    }
}
