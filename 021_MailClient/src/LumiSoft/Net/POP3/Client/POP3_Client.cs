// Stands in for the program's copy of the LumiSoft.Net POP3 client that MailReceiverPOP receives with: APOP or
// USER/PASS (or XOAUTH2 with a token the host renews), UIDL/LIST of the mailbox, and the messages already received
// (ids kept by the host in its table, read over ADODB) left out of those still to download.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LumiSoft.Net.Mail;
using MailClient;

namespace LumiSoft.Net.POP3.Client
{
    /// <summary>The server answered a command with -ERR.</summary>
    public class POP3_ClientException : Exception
    {
        /// <summary>
        /// The exception message joins status and text with one space, so "-ERR" and "invalid
        /// login" give "-ERR invalid login"; Error builds these from a reply line.
        /// </summary>
        public POP3_ClientException(string statusCode, string responseText, string sendedCommand) : base(statusCode + " " + responseText)
        {
            StatusCode = statusCode;
            ResponseText = responseText;
            SendedCommand = sendedCommand;
        }

        public string StatusCode { get; private set; }
        public string ResponseText { get; private set; }

        /// <summary>The command (its first word: USER, PASS, APOP, XOAUTH2 ...) the server refused.</summary>
        public string SendedCommand { get; private set; }
    }

    /// <summary>A message in the mailbox.</summary>
    public class POP3_ClientMessage
    {
        private readonly POP3_Client m_pOwner;
        /// <summary>
        /// Every listed message starts as to be downloaded; only SkipReceived or a host call to
        /// SetToDownload(false) clears the flag.
        /// </summary>
        private bool m_ToDownload = true;

        internal POP3_ClientMessage(POP3_Client owner, int sequenceNumber, int size)
        {
            m_pOwner = owner;
            SequenceNumber = sequenceNumber;
            Size = size;
        }

        /// <summary>1-based number of the message in this session.</summary>
        public int SequenceNumber { get; private set; }

        public string UID { get; internal set; }

        public int Size { get; private set; }

        public bool IsUidlSupported
        {
            get { return m_pOwner.IsUidlSupported; }
        }

        public bool IsMarkedForDeletion { get; internal set; }

        /// <summary>Whether the message is still to be downloaded in this session.</summary>
        public bool ToDownload
        {
            get { return m_ToDownload; }
        }

        public void SetToDownload(bool toDownload)
        {
            m_ToDownload = toDownload;
        }

        /// <summary>RETR: the whole message.</summary>
        public byte[] MessageToByte()
        {
            // Sequence numbers hold only within the session that listed them, so this must run
            // before the connection is closed.
            return m_pOwner.Retrieve("RETR " + SequenceNumber);
        }

        /// <summary>TOP n 0: the header.</summary>
        public byte[] HeaderToByte()
        {
            // Zero body lines after the header means the server sends only the header.
            return m_pOwner.Retrieve("TOP " + SequenceNumber + " 0");
        }

        /// <summary>The Message-ID of the header (read once).</summary>
        internal string MessageID
        {
            get
            {
                // Null means not yet fetched; a header without a Message-ID caches "", so later
                // reads skip the TOP round trip.
                if (m_MessageID == null)
                    m_MessageID = Mail_Message.ParseFromByte(HeaderToByte()).MessageID ?? "";
                return m_MessageID;
            }
        }

        private string m_MessageID;
    }

    public class POP3_ClientMessageCollection : IEnumerable<POP3_ClientMessage>
    {
        private readonly POP3_Client m_pOwner;
        private readonly List<POP3_ClientMessage> m_pMessages = new List<POP3_ClientMessage>();

        internal POP3_ClientMessageCollection(POP3_Client owner)
        {
            m_pOwner = owner;
        }

        internal void Add(POP3_ClientMessage message)
        {
            m_pMessages.Add(message);
        }

        public int Count
        {
            get { return m_pMessages.Count; }
        }

        public bool IsUidlSupported
        {
            get { return m_pOwner.IsUidlSupported; }
        }

        public POP3_ClientMessage this[int index]
        {
            get { return m_pMessages[index]; }
        }

        /// <summary>The message with this UIDL; null when there is none.</summary>
        public POP3_ClientMessage this[string uid]
        {
            // The comparison is ordinal and case-sensitive, and Find returns the first match.
            get { return m_pMessages.Find(m => m.UID == uid); }
        }

        /// <summary>The message whose header carries this Message-ID; null when there is none.</summary>
        public POP3_ClientMessage GetMessageByServerId(string messageId)
        {
            if (string.IsNullOrEmpty(messageId))
                return null;
            // Reading MessageID costs one TOP command per message not yet cached, so a search can
            // fetch many headers. Messages without a Message-ID cache "", so they never match
            // because the empty id returned null above.
            return m_pMessages.Find(m => m.MessageID == messageId);
        }

        /// <summary>The messages not yet downloaded (nor marked for deletion), in mailbox order.</summary>
        public List<POP3_ClientMessage> GetIsNotDownloadedMessages()
        {
            // FindAll keeps mailbox order, so the host downloads in sequence-number order.
            return m_pMessages.FindAll(m => m.ToDownload && !m.IsMarkedForDeletion);
        }

        public IEnumerator<POP3_ClientMessage> GetEnumerator()
        {
            return m_pMessages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class POP3_Client : Net_LineClient
    {
        private readonly int m_AuthMethod;
        private string m_GreetingText = "";
        private POP3_ClientMessageCollection m_pMessages;

        /// <summary>
        /// Authenticate compares this value with AuthMethod.OAUTH2; any other value takes the APOP
        /// or USER/PASS path.
        /// </summary>
        public POP3_Client(int authMethod)
        {
            m_AuthMethod = authMethod;
        }

        /// <summary>Raised when XOAUTH2 is refused, for the host to give a new access token.</summary>
        public event EventHandler<RequestNewTokenEventArgs> RequestNewToken;

        /// <summary>Set when APOP was tried and refused (the server may still take USER/PASS).</summary>
        public bool APOP_Failed { get; private set; }

        public bool IsUidlSupported { get; private set; }

        public POP3_ClientMessageCollection Messages
        {
            get
            {
                if (m_pMessages == null)
                    throw new InvalidOperationException("Not authenticated.");
                return m_pMessages;
            }
        }

        protected override void OnConnected()
        {
            APOP_Failed = false;
            m_pMessages = null;
            // The greeting is read right after connecting and kept, because the APOP timestamp is
            // later cut from it. m_pMessages is reset so Messages throws until the next login
            // lists the mailbox.
            string greeting = ReadLine();
            if (!greeting.StartsWith("+OK", StringComparison.OrdinalIgnoreCase))
                throw new POP3_ClientException("-ERR", greeting, "");
            m_GreetingText = greeting;
        }

        /// <summary>Logs in (APOP when tryApop and the server offers it, else USER/PASS; XOAUTH2 for OAuth2 accounts) and lists the mailbox.</summary>
        public void Authenticate(string user, string password, bool tryApop)
        {
            Authenticate(user, password, tryApop, null, null, 0, 0);
        }

        /// <summary>
        /// Logs in and lists the mailbox. With a connection string and table, the ids in the table's first column are
        /// the messages received before (UIDLs when uidlSupported is 1, else Message-IDs): they are not downloaded again.
        /// </summary>
        public void Authenticate(string user, string password, bool tryApop, string connectionString, string tableName, int uidlSupported, int mkeid)
        {
            if (m_AuthMethod == AuthMethod.OAUTH2)
                AuthenticateOAuth2(user, password);
            else
            {
                // Math.Max keeps the search start valid when there is no '<' (start is -1). With a
                // greeting "+OK ready <123.456@srv>", the digest is the MD5 hex of "<123.456@srv>"
                // followed by the password.
                int start = m_GreetingText.IndexOf('<');
                int end = m_GreetingText.IndexOf('>', Math.Max(start, 0));
                if (tryApop && start >= 0 && end > start)
                {
                    string digest = Net_Utils.GetHashAsString(MD5.Create(), Encoding.UTF8.GetBytes(m_GreetingText.Substring(start, end - start + 1) + password));
                    // The second argument is the text that is logged, so the digest and, below,
                    // the password are logged as "<...>".
                    string reply = Command("APOP " + user + " " + digest, "APOP " + user + " <...>");
                    if (!reply.StartsWith("+OK", StringComparison.OrdinalIgnoreCase))
                    {
                        // The flag is set before throwing, so the caller can tell a refused APOP
                        // from other failures; USER/PASS is not tried here.
                        APOP_Failed = true;
                        throw Error(reply, "APOP");
                    }
                }
                else
                {
                    // This branch runs when tryApop is false or the greeting has no <...>
                    // timestamp.
                    Expect(Command("USER " + user), "USER");
                    Expect(Command("PASS " + password, "PASS <...>"), "PASS");
                }
            }
            // Every login path ends by listing the mailbox, and SkipReceived needs that list to
            // mark messages.
            ListMessages();
            if (!string.IsNullOrEmpty(connectionString) && !string.IsNullOrEmpty(tableName))
                SkipReceived(connectionString, tableName, uidlSupported == 1);
        }

        private void AuthenticateOAuth2(string user, string token)
        {
            // The XOAUTH2 response goes on the AUTH line itself. A "+" continuation is answered
            // with an empty line, so the server sends its final reply.
            string reply = Command("AUTH XOAUTH2 " + new AUTH.AUTH_SASL_Client_OAUTH2(user, token).ToMailKit().Challenge(null, CancellationToken.None), "AUTH XOAUTH2 <...>");
            if (reply.StartsWith("+ ", StringComparison.Ordinal) || reply == "+")
                reply = Command("");
            if (reply.StartsWith("+OK", StringComparison.OrdinalIgnoreCase))
                return;
            POP3_ClientException refused = Error(reply, "XOAUTH2");
            // Without a handler, or with a blank token, there is no retry and the first refusal is
            // thrown.
            if (RequestNewToken == null || string.IsNullOrWhiteSpace(token))
                throw refused;
            RequestNewTokenEventArgs request = new RequestNewTokenEventArgs() { OldToken = token };
            try
            {
                // The handler gets the old token and is expected to set NewToken. If it throws,
                // its exception is logged and the original refusal is thrown instead.
                RequestNewToken(this, request);
            }
            catch (Exception x)
            {
                LogAddException("Cannot refresh token: ", x);
                throw refused;
            }
            // Only one retry is made; a second refusal throws its own error.
            reply = Command("AUTH XOAUTH2 " + new AUTH.AUTH_SASL_Client_OAUTH2(user, request.NewToken).ToMailKit().Challenge(null, CancellationToken.None), "AUTH XOAUTH2 <...>");
            if (reply.StartsWith("+ ", StringComparison.Ordinal) || reply == "+")
                reply = Command("");
            if (!reply.StartsWith("+OK", StringComparison.OrdinalIgnoreCase))
                throw Error(reply, "XOAUTH2");
        }

        /// <summary>LIST for the sizes, UIDL for the unique ids (a server refusing UIDL has none).</summary>
        private void ListMessages()
        {
            m_pMessages = new POP3_ClientMessageCollection(this);
            Expect(Command("LIST"), "LIST");
            foreach (string line in ReadLines())
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Each LIST line is "number size", so "2 1450" gives message 2 with 1450 bytes; a
                // missing size becomes 0. A malformed number makes int.Parse throw.
                m_pMessages.Add(new POP3_ClientMessage(this, int.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 0));
            }
            string reply = Command("UIDL");
            // When UIDL is refused, only the status line was sent, so no list is read and every
            // UID stays null.
            IsUidlSupported = reply.StartsWith("+OK", StringComparison.OrdinalIgnoreCase);
            if (!IsUidlSupported)
                return;
            foreach (string line in ReadLines())
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (POP3_ClientMessage message in m_pMessages)
                {
                    // The UIDL line "2 abc" sets UID "abc" on the message whose sequence number is
                    // 2. Lines with only one field are skipped.
                    if (parts.Length > 1 && message.SequenceNumber.ToString() == parts[0])
                        message.UID = parts[1];
                }
            }
        }

        private void SkipReceived(string connectionString, string tableName, bool byUidl)
        {
            HashSet<string> received = new HashSet<string>();
            ADODB.Connection connection = new ADODB.Connection();
            // Client-side cursors let the recordset be read to EOF before the connection closes.
            connection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            connection.Open(connectionString, "", "", -1);
            try
            {
                object rowsAffected;
                // Only the first column is read. Nulls are skipped and the other values are
                // compared as strings through ToString.
                ADODB.Recordset rs = connection.Execute("SELECT * FROM " + tableName, out rowsAffected, -1);
                while (!rs.EOF)
                {
                    object value = rs.Fields[0].Value;
                    if (value != null && !(value is DBNull))
                        received.Add(value.ToString());
                    rs.MoveNext();
                }
            }
            finally
            {
                // The connection closes in finally, so a failing query still releases it.
                connection.Close();
            }
            // With no known ids, this return avoids the TOP round trips that MessageID would cost
            // for each message.
            if (received.Count == 0)
                return;
            foreach (POP3_ClientMessage message in m_pMessages)
            {
                // If UIDL ids are asked for but the server has none, matching falls back to
                // Message-IDs and fetches each header. If the table holds "abc" and message 2 has
                // UID "abc", message 2 is not downloaded.
                string id = byUidl && IsUidlSupported ? message.UID : message.MessageID;
                if (id != null && received.Contains(id))
                    message.SetToDownload(false);
            }
        }

        /// <summary>DELE: the server removes the message when the session ends with QUIT.</summary>
        public void MarkMessageForDeletion(int sequenceNumber)
        {
            // The local mark is set only after the server answers +OK. Messages throws when no
            // login has listed the mailbox.
            Expect(Command("DELE " + sequenceNumber), "DELE");
            foreach (POP3_ClientMessage message in Messages)
            {
                if (message.SequenceNumber == sequenceNumber)
                    message.IsMarkedForDeletion = true;
            }
        }

        /// <summary>RSET: undoes the deletion marks of this session.</summary>
        public void Reset()
        {
            // Local marks are cleared only after the server accepts RSET, so they stay in step
            // with the server.
            Expect(Command("RSET"), "RSET");
            if (m_pMessages != null)
            {
                foreach (POP3_ClientMessage message in m_pMessages)
                    message.IsMarkedForDeletion = false;
            }
        }

        public override void Disconnect()
        {
            if (IsConnected)
            {
                try
                {
                    // QUIT is what makes the server remove DELE-marked messages. IO and state
                    // errors are swallowed, so base.Disconnect always runs.
                    Command("QUIT");
                }
                catch (System.IO.IOException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
            base.Disconnect();
        }

        internal byte[] Retrieve(string command)
        {
            // The command's first word names the failure, so "RETR 3" is reported as RETR.
            Expect(Command(command), command.Split(' ')[0]);
            return ReadPeriodTerminated();
        }

        private List<string> ReadLines()
        {
            List<string> lines = new List<string>();
            while (true)
            {
                string line = ReadLine();
                // A line holding only "." ends a multi-line reply. A leading ".." loses one dot,
                // so "..x" becomes ".x".
                if (line == ".")
                    return lines;
                lines.Add(line.StartsWith("..", StringComparison.Ordinal) ? line.Substring(1) : line);
            }
        }

        private string Command(string command)
        {
            return Command(command, command);
        }

        private string Command(string command, string logText)
        {
            // A command is one line out and one status line back; multi-line bodies are read
            // separately by ReadLines or ReadPeriodTerminated.
            WriteLine(command, logText);
            return ReadLine();
        }

        private static void Expect(string reply, string command)
        {
            if (!reply.StartsWith("+OK", StringComparison.OrdinalIgnoreCase))
                throw Error(reply, command);
        }

        private static POP3_ClientException Error(string reply, string command)
        {
            // "-ERR bad login" gives status "-ERR" and text "bad login". With no space, or a space
            // at position 0, the whole reply becomes the status and the text is empty.
            int space = reply.IndexOf(' ');
            return new POP3_ClientException(space > 0 ? reply.Substring(0, space) : reply, space > 0 ? reply.Substring(space + 1) : "", command);
        }
    }
}
