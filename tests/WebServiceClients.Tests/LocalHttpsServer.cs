/*
 * Runs a throwaway HTTPS endpoint on the loopback interface so HTTP clients built on Flurl can be
 * tested against canned answers. The constructor loads the certificate and points Flurl's global
 * client factory at a handler that trusts only that certificate. It then starts the listener and a
 * background accept loop that serves each connection on its own task. Each connection reads one
 * request line and its headers, records them in Requests, asks the Handler for a status and body,
 * and writes one response before closing. Dispose stops listening and puts back a default global
 * client factory, so only one server should be live at a time.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Flurl.Http;
using Flurl.Http.Configuration;

namespace WebServiceClients.Tests
{
    /// <summary>A small HTTPS server on 127.0.0.1 with the self-signed certificate localhost.pfx: each request is answered by the handler.</summary>
    public sealed class LocalHttpsServer : IDisposable
    {
        public delegate (int status, string body) Handler(string pathAndQuery, string headers);

        /// <summary>
        /// Port 0 lets the OS pick a free port; BaseUrl reads the chosen one back from
        /// LocalEndpoint once Start has run.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly X509Certificate2 _certificate;
        private readonly Handler _handler;
        /// <summary>
        /// Each entry is the path and query, a newline, then every header line followed by a
        /// newline, in arrival order.
        /// </summary>
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

        public LocalHttpsServer(Handler handler)
        {
            _handler = handler;
            _certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "localhost.pfx"), "test");
            FlurlHttp.Configure(settings => settings.HttpClientFactory = new TrustingClientFactory(_certificate));
            _listener.Start();
            Task.Run(Accept);
        }

        public string BaseUrl => "https://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                // An ObjectDisposedException from accepting ends the loop quietly; any other
                // connection is handed off without being awaited.
                try { client = await _listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            using (var ssl = new SslStream(client.GetStream()))
            {
                await ssl.AuthenticateAsServerAsync(_certificate);
                var reader = new StreamReader(ssl, Encoding.ASCII);
                // The request line has the form "GET /oauth/x?y=1 HTTP/1.1", so index 1 of the
                // space split is the path with its query.
                var path = (await reader.ReadLineAsync()).Split(' ')[1];
                var headers = new StringBuilder();
                string line;
                // Headers are read up to the blank line or end of stream; a request body is never
                // read.
                while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync()))
                    headers.AppendLine(line);
                Requests.Enqueue(path + "\n" + headers);
                var (status, body) = _handler(path, headers.ToString());
                var bytes = Encoding.UTF8.GetBytes(body);
                // Content-Length counts UTF-8 bytes, so a body such as "token expired" gives 13;
                // Connection: close keeps the client from reusing the socket, which is closed
                // after one answer.
                var head = $"HTTP/1.1 {status} X\r\nContent-Type: application/json\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
                await ssl.WriteAsync(Encoding.ASCII.GetBytes(head), 0, head.Length);
                await ssl.WriteAsync(bytes, 0, bytes.Length);
                await ssl.FlushAsync();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            FlurlHttp.Configure(settings => settings.HttpClientFactory = new DefaultHttpClientFactory());
        }
    }

    /// <summary>The clients trust this server's certificate alone.</summary>
    internal class TrustingClientFactory : DefaultHttpClientFactory
    {
        private readonly X509Certificate2 _certificate;

        public TrustingClientFactory(X509Certificate2 certificate) => _certificate = certificate;

        /// <summary>
        /// The callback ignores chain errors and accepts a certificate only if its hash string
        /// equals the loaded certificate's, so the self-signed certificate passes and any other
        /// fails.
        /// </summary>
        public override System.Net.Http.HttpMessageHandler CreateMessageHandler() => new System.Net.Http.HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (request, cert, chain, errors) => cert.GetCertHashString() == _certificate.GetCertHashString()
        };
    }
}
