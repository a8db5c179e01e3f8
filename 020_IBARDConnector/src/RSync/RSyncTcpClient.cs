/*
 * Connects to the RSync server over TCP, optionally wrapped in TLS, and exposes the connection as
 * a PackageOrientedStream. Connect must run first. It builds the stream and sends the protocol
 * version, and both Authenticate and ClientStream depend on that.
 */
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages;

namespace IBARDConnector.RSync
{
    internal class RSyncTcpClient : IRSyncClient
    {

        
        private readonly bool _useeSsl;
        private readonly string _ip;
        private readonly int _port;
        private readonly TcpClient _tcpClient;
        private PackageOrientedStream _stream;

        public RSyncTcpClient(string ip, int port, bool useSsl, IBARDService.IBARDEnvironment ibardEnvironment)
        {
            _ip = ip;
            _port = port;
            _useeSsl = useSsl;
            _tcpClient = new TcpClient();
        }

        public void Connect()
        {
            _tcpClient.Connect(_ip, _port);
            Stream stream;
            if (_useeSsl)
            {
                // The certificate callback accepts only when there are no SSL policy errors at
                // all.
                var sslStream = new SslStream(_tcpClient.GetStream(), false, (sa, sb, sc, sd) => sd == SslPolicyErrors.None);
                // The ip is given as the target host, so the certificate name is checked against
                // it. No client certificates are sent, only TLS 1.2 is allowed, and revocation is
                // not checked.
                sslStream.AuthenticateAsClient(_ip, null, SslProtocols.Tls12, false);
                stream = sslStream;

            }
            else 
            {
                stream = _tcpClient.GetStream();
            }
            _stream = new PackageOrientedStream(stream);
            // The protocol version goes out before any other package.
            _stream.SendProtocolVersion(9);
        }

        public void Authenticate(string sessionId)
        {
            SessionAuthenticationDataPackage auth = new SessionAuthenticationDataPackage(sessionId);
            _stream.SendPackage(auth);
	   		// Authenticate returns only after the server's reply has been read as a success
	   		// package.
	   		_stream.ReadOk();
        }

        public PackageOrientedStream ClientStream
        {
            get { return _stream; }
        }

        public void Close()
        {
            // Closing the TcpClient ends the connection, and Dispose does the same.
            _tcpClient.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }

   
}
