/*
 * Serves HTTP on loopback for the tests. The constructor picks a free port, starts an HttpListener
 * on it and runs Serve on a background thread that handles one request at a time. Each request is
 * copied into a Call and appended to Calls, the test's function turns it into an Answer, and that
 * is written back with its status, extra headers and body. Dispose closes the listener, which
 * makes the blocked GetContext throw and ends the thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 and a free port: records each call and answers it with
    /// what the test's function returns.
    /// </summary>
    internal sealed class HttpStandIn : IDisposable
    {
        /// <summary>
        /// What the server received for one request; Query and Headers are the listener's own
        /// collections for it.
        /// </summary>
        internal sealed class Call
        {
            public string Method;
            public string Path;
            public NameValueCollection Query;
            public NameValueCollection Headers;
            public string Body;
        }

        /// <summary>
        /// A reply to send: Bytes, when set, is sent instead of Json; Status is 200 unless given.
        /// </summary>
        internal sealed class Answer
        {
            public int Status = 200;
            public string Json;
            public byte[] Bytes;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();

            /// <summary>
            /// Covers JSON replies only; Bytes and Headers are set through the fields afterwards.
            /// </summary>
            public Answer(string json, int status = 200)
            {
                Json = json;
                Status = status;
            }
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<Call, Answer> _answer;
        private readonly Thread _thread;

        /// <summary>
        /// Appended under a lock by the server thread, before the reply is sent, so once a client
        /// call has returned its request is already in the list.
        /// </summary>
        public List<Call> Calls { get; } = new List<Call>();
        public int Port { get; }
        /// <summary>
        /// HttpListener prefixes must end with a slash; the same text serves the tests as the base
        /// URL.
        /// </summary>
        public string Url => "http://127.0.0.1:" + Port + "/";

        public HttpStandIn(Func<Call, Answer> answer)
        {
            _answer = answer;
            Port = FreePort();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// Binding port 0 makes the OS assign an unused loopback port, which is read and released
        /// for HttpListener to bind.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            // Stops once the listener is no longer listening; an exception from GetContext after
            // Dispose also returns.
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }

                // The body is read in full as UTF-8 before the answer function sees the call.
                var call = new Call
                {
                    Method = context.Request.HttpMethod,
                    Path = context.Request.Url.AbsolutePath,
                    Query = context.Request.QueryString,
                    Headers = context.Request.Headers,
                    Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()
                };
                lock (Calls) Calls.Add(call);

                Answer answer = _answer(call);
                context.Response.StatusCode = answer.Status;
                foreach (var header in answer.Headers)
                    context.Response.AddHeader(header.Key, header.Value);
                // A null Json gives an empty body, as for Answer("", 500).
                byte[] body = answer.Bytes ?? Encoding.UTF8.GetBytes(answer.Json ?? "");
                // Raw bytes are sent as application/octet-stream, everything else as
                // application/json.
                context.Response.ContentType = answer.Bytes != null ? "application/octet-stream" : "application/json";
                // An explicit length tells the client where the body ends.
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                // Close sends the response and ends this request before the next GetContext.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
