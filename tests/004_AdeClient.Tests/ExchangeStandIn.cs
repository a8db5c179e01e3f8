/*
 * Serves the SOAP calls of the exchange service from an HttpListener on a loopback port, one
 * request at a time on a background thread. The first element of each request body names the
 * operation. That name is logged in Calls, checked against the ADESession cookie and answered by
 * Answer, whose result is wrapped in an operation-name-plus-Response element; a ServiceFault
 * becomes a SOAP fault with HTTP 500. Messages are kept in memory under increasing ids. Chunks are
 * written at their positions, EndMessage checks the MD5 of the assembled bytes, and only ended
 * messages addressed to the division are listed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace StandIns
{
    /// <summary>
    /// Stands in for the document-exchange SOAP service (Admin.asmx and User.asmx) on 127.0.0.1 and a free port: one
    /// account with one division, a login that opens a session cookie, and messages uploaded and read in chunks.
    /// </summary>
    internal sealed class ExchangeStandIn : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// Request arguments and every result element use this namespace; only the envelope, Body
        /// and Fault use Soap.
        /// </summary>
        private static readonly XNamespace Ns = "https://www.erp.vendor.example/ade_v1_1/";

        /// <summary>
        /// One uploaded message. Data grows as chunks arrive, Ended is set only once EndMessage's
        /// checksum matches, and Date is taken when the message is started.
        /// </summary>
        private sealed class StoredMessage
        {
            public long Id;
            public int[] Divisions;
            public byte[] Data = new byte[0];
            public bool Ended;
            public DateTime Date = DateTime.Now;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;
        /// <summary>
        /// Keyed by message id and touched only inside lock(_messages).
        /// </summary>
        private readonly Dictionary<long, StoredMessage> _messages = new Dictionary<long, StoredMessage>();
        /// <summary>
        /// Ids are pre-incremented, so the first message gets 101.
        /// </summary>
        private long _lastId = 100;

        public int AccountId = 1001;
        public string Password = "secret";
        public int DivisionId = 7;
        public string DivisionSymbol = "DIV01";
        /// <summary>
        /// If this is left null, Division writes an empty Certificate element, because XElement
        /// drops null content.
        /// </summary>
        public string DivisionCertificate;
        /// <summary>
        /// Each operation name is added before it is answered, so by the time a client call
        /// returns, its requests are already recorded.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();
        public string Url { get; }

        public ExchangeStandIn()
        {
            // Port 0 makes the system pick a free port. The probe is stopped at once so that
            // HttpListener can take the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end with a slash; the client addresses append Admin.asmx
            // or User.asmx to this.
            Url = "http://127.0.0.1:" + port + "/webservices/iwdcert/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // A background thread does not keep the test process alive after the tests end.
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, GetContext throws and the serving thread ends
                // here.
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                string answer;
                int status = 200;
                try
                {
                    XDocument request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        request = XDocument.Parse(reader.ReadToEnd());
                    // The first child of the SOAP Body is the operation element, whose local name
                    // is the operation.
                    XElement call = request.Root.Element(Soap + "Body").Elements().First();
                    // The name is recorded before any check, so refused logins and unknown
                    // operations show up in Calls too. The lock guards the list, which tests read
                    // from their own thread.
                    lock (Calls) Calls.Add(call.Name.LocalName);
                    // Only the cookie's presence counts; its value is never compared with the one
                    // that was issued.
                    bool loggedIn = context.Request.Cookies["ADESession"] != null;
                    XElement result = Answer(call, loggedIn, context.Response);
                    // A null result, as from Login, AppendChunk and EndMessage, leaves the
                    // response element empty.
                    answer = Envelope(new XElement(Ns + (call.Name.LocalName + "Response"), result));
                }
                catch (ServiceFault fault)
                {
                    // The fault type goes into detail/error/@type, which the client turns into the
                    // exception's Type; faultstring carries the message.
                    status = 500;
                    answer = Envelope(new XElement(Soap + "Fault",
                        new XElement("faultcode", "soap:Server"),
                        new XElement("faultstring", fault.Message),
                        new XElement("detail", new XElement("error", new XAttribute("type", fault.Type)))));
                }
                // The length is taken from the encoded bytes, not from the string, because
                // characters such as the ł in the division name take two bytes in UTF-8.
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Envelope(XElement body)
        {
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
                new XElement(Soap + "Body", body))).ToString();
        }

        private XElement Answer(XElement call, bool loggedIn, HttpListenerResponse response)
        {
            string op = call.Name.LocalName;
            // Reads a named argument from the operation element; a missing argument gives null.
            Func<string, string> arg = name => (string)call.Element(Ns + name);
            XElement result = null;
            if (op == "Login")
            {
                if (int.Parse(arg("accountId")) != AccountId || arg("password") != Password)
                    throw new ServiceFault("InvalidLogin", "Invalid login");
                // Each successful Login issues a new random session cookie, which the client has
                // to send back on its later calls.
                response.Cookies.Add(new Cookie("ADESession", Guid.NewGuid().ToString("N")));
                return null;
            }
            // Every operation other than Login needs that cookie; without it the call fails with
            // PermissionDenied.
            if (!loggedIn)
                throw new ServiceFault("PermissionDenied", "Not logged in");
            lock (_messages)
            {
                switch (op)
                {
                    // Both list operations are answered with the single division, wrapped in a
                    // DivisionInfo element.
                    case "GetDivisions":
                    case "GetAccountDivisions":
                        result = new XElement(Ns + (op + "Result"), Division("DivisionInfo"));
                        break;
                    case "GetDivision":
                        // Only the configured DivisionId is known; any other id gives
                        // NoSuchDivision.
                        if (int.Parse(arg("divisionId")) != DivisionId)
                            throw new ServiceFault("NoSuchDivision", "No such division");
                        result = Division(op + "Result");
                        break;
                    case "StartMessageToDivisions":
                        // The recipients are the integer values of the children of the divisions
                        // element. The message starts empty and not ended.
                        var message = new StoredMessage
                        {
                            Id = ++_lastId,
                            Divisions = call.Element(Ns + "divisions").Elements().Select(e => (int)e).ToArray()
                        };
                        _messages.Add(message.Id, message);
                        result = new XElement(Ns + (op + "Result"), message.Id);
                        break;
                    case "AppendChunk":
                        var target = _messages[long.Parse(arg("messageId"))];
                        long position = long.Parse(arg("position"));
                        byte[] chunk = Convert.FromBase64String(arg("chunk"));
                        // The buffer grows to cover the chunk. With 512 bytes stored, a 300-byte
                        // chunk at position 512 gives an 812-byte array. A chunk past the end
                        // leaves zero bytes in the gap, and a chunk inside the data overwrites it
                        // without shrinking it.
                        var data = new byte[Math.Max(target.Data.Length, position + chunk.Length)];
                        target.Data.CopyTo(data, 0);
                        chunk.CopyTo(data, position);
                        target.Data = data;
                        break;
                    case "EndMessage":
                        var ended = _messages[long.Parse(arg("messageId"))];
                        // The MD5 of all assembled bytes must equal the Base64 checksum. On a
                        // mismatch the message stays unended and is never listed.
                        if (!MD5.Create().ComputeHash(ended.Data).SequenceEqual(Convert.FromBase64String(arg("checksum"))))
                            throw new ServiceFault("HashDoesNotMatch", "Hash does not match");
                        ended.Ended = true;
                        break;
                    case "ListMessages":
                        // Messages still being uploaded, or addressed elsewhere, are left out of
                        // the list.
                        result = new XElement(Ns + (op + "Result"),
                            _messages.Values.Where(m => m.Ended && m.Divisions.Contains(DivisionId)).Select(m => Info("MessageInfo", m)));
                        break;
                    case "GetMessageInformation":
                        // Unlike ListMessages, this answers for any stored id, whether the message
                        // is ended or not.
                        result = Info(op + "Result", _messages[long.Parse(arg("messageId"))]);
                        break;
                    case "GetChunk":
                        var read = _messages[long.Parse(arg("messageId"))];
                        // Returns length bytes from position as Base64, so the client reads the
                        // data back in pieces of the size it asks for.
                        result = new XElement(Ns + (op + "Result"),
                            Convert.ToBase64String(read.Data, int.Parse(arg("position")), int.Parse(arg("length"))));
                        break;
                    default:
                        // Any other operation is refused with a fault after its name has been
                        // logged.
                        throw new ServiceFault("UnexpectedException", "Not served: " + op);
                }
            }
            return result;
        }

        private XElement Division(string element)
        {
            // The same division content serves both as a list item and as GetDivisionResult; only
            // the name of the wrapping element differs.
            return new XElement(Ns + element,
                new XElement(Ns + "Id", DivisionId),
                new XElement(Ns + "Symbol", DivisionSymbol),
                new XElement(Ns + "Name", "Oddział " + DivisionSymbol),
                new XElement(Ns + "Certificate", DivisionCertificate),
                new XElement(Ns + "Active", true));
        }

        private XElement Info(string element, StoredMessage message)
        {
            // From, To, Type, Operator, Direction and Status are fixed. Size is the number of
            // bytes stored so far, and Date uses the sortable yyyy-MM-ddTHH:mm:ss form in local
            // time with no offset.
            return new XElement(Ns + element,
                new XElement(Ns + "Id", message.Id),
                new XElement(Ns + "From", DivisionSymbol),
                new XElement(Ns + "To", DivisionSymbol),
                new XElement(Ns + "Type", "ACCOUNTING"),
                new XElement(Ns + "Operator", "Kowalski"),
                new XElement(Ns + "Size", message.Data.Length),
                new XElement(Ns + "Date", message.Date.ToString("s")),
                new XElement(Ns + "Direction", "Incoming"),
                new XElement(Ns + "Status", "NotYetDelivered"));
        }

        public void Dispose()
        {
            // Closing the listener stops IsListening and makes the waiting GetContext throw, which
            // ends Serve.
            _listener.Close();
        }

        /// <summary>
        /// Carries the fault type that Serve writes into the SOAP fault detail.
        /// </summary>
        private sealed class ServiceFault : Exception
        {
            public readonly string Type;

            public ServiceFault(string type, string message) : base(message)
            {
                Type = type;
            }
        }
    }
}
