// Stands in for the LumiSoft.Net SMTP client MailSender sends with: each protocol step as its own call (EHLO, AUTH,
// MAIL FROM, one RCPT TO per recipient so that a rejected one can be told apart, DATA). SASL exchanges are computed
// by MailKit's mechanisms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LumiSoft.Net.AUTH;
using MailClient;

namespace LumiSoft.Net.SMTP.Client
{
    /// <summary>One line of an SMTP reply.</summary>
    public class SMTP_t_ReplyLine
    {
        public SMTP_t_ReplyLine(int replyCode, string text, bool isLastLine)
        {
            ReplyCode = replyCode;
            Text = text;
            IsLastLine = isLastLine;
        }

        public int ReplyCode { get; private set; }
        public string Text { get; private set; }
        public bool IsLastLine { get; private set; }

        public override string ToString()
        {
            return ReplyCode + (IsLastLine ? " " : "-") + Text;
        }
    }

    /// <summary>The server answered a command with an error reply.</summary>
    public class SMTP_ClientException : Exception
    {
        public SMTP_ClientException(SMTP_t_ReplyLine[] replyLines) : base(replyLines[0].ReplyCode + " " + replyLines[0].Text)
        {
            ReplyLines = replyLines;
        }

        public SMTP_t_ReplyLine[] ReplyLines { get; private set; }

        public int StatusCode
        {
            get { return ReplyLines[0].ReplyCode; }
        }

        public bool IsPermanentError
        {
            get { return StatusCode >= 500; }
        }
    }

    public class SMTP_Client : Net_LineClient
    {
        private readonly List<string> m_pEsmtpFeatures = new List<string>();

        public string GreetingText { get; private set; }

        /// <summary>The ESMTP features of the EHLO reply (empty after HELO).</summary>
        public string[] EsmtpFeatures
        {
            get { return m_pEsmtpFeatures.ToArray(); }
        }

        /// <summary>The SASL mechanisms the EHLO reply names (AUTH ...).</summary>
        public string[] SaslAuthMethods
        {
            get
            {
                foreach (string feature in m_pEsmtpFeatures)
                {
                    if (feature.StartsWith("AUTH ", StringComparison.OrdinalIgnoreCase) || feature.StartsWith("AUTH=", StringComparison.OrdinalIgnoreCase))
                        return feature.Substring(5).Trim().ToUpperInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                }
                return new string[0];
            }
        }

        protected override void OnConnected()
        {
            SMTP_t_ReplyLine[] greeting = ReadReply();
            if (greeting[0].ReplyCode != 220)
                throw new SMTP_ClientException(greeting);
            GreetingText = greeting[0].Text;
        }

        /// <summary>Sends EHLO, falling back to HELO when the server refuses it.</summary>
        public void EhloHelo(string hostName)
        {
            m_pEsmtpFeatures.Clear();
            SMTP_t_ReplyLine[] reply = Command("EHLO " + hostName);
            if (reply[0].ReplyCode == 250)
            {
                for (int i = 1; i < reply.Length; i++)
                    m_pEsmtpFeatures.Add(reply[i].Text);
                return;
            }
            reply = Command("HELO " + hostName);
            if (reply[0].ReplyCode != 250)
                throw new SMTP_ClientException(reply);
        }

        /// <summary>Runs an AUTH exchange; a refusal is an AuthenticateUserException around the server's reply.</summary>
        public void Auth(AUTH_SASL_Client sasl)
        {
            if (sasl == null)
                throw new ArgumentNullException("sasl");
            MailKit.Security.SaslMechanism mechanism = sasl.ToMailKit();
            string command = "AUTH " + sasl.Name;
            if (mechanism.SupportsInitialResponse)
                command += " " + mechanism.Challenge(null, CancellationToken.None);
            SMTP_t_ReplyLine[] reply = Command(command, "AUTH " + sasl.Name + " <...>");
            while (reply[0].ReplyCode == 334)
            {
                string response;
                try
                {
                    response = mechanism.Challenge(reply[0].Text.Trim(), CancellationToken.None);
                }
                catch (Exception x)
                {
                    WriteLine("*");
                    ReadReply();
                    throw new AuthenticateUserException(x.Message, x);
                }
                reply = Command(response, "<...>");
            }
            if (reply[0].ReplyCode != 235)
            {
                SMTP_ClientException x = new SMTP_ClientException(reply);
                throw new AuthenticateUserException(x.Message, x);
            }
        }

        /// <summary>The strongest mechanism the server offers for a user name and password: DIGEST-MD5, CRAM-MD5, LOGIN, PLAIN.</summary>
        public AUTH_SASL_Client AuthGetStrongestMethod(string userName, string password)
        {
            List<string> offered = new List<string>(SaslAuthMethods);
            if (offered.Contains("DIGEST-MD5"))
                return new AUTH_SASL_Client_DigestMd5("SMTP", RemoteEndPoint.Address.ToString(), userName, password);
            if (offered.Contains("CRAM-MD5"))
                return new AUTH_SASL_Client_CramMd5(userName, password);
            if (offered.Contains("LOGIN"))
                return new AUTH_SASL_Client_Login(userName, password);
            if (offered.Contains("PLAIN"))
                return new AUTH_SASL_Client_Plain(userName, password);
            throw new NotSupportedException("SMTP server does not support any of the SASL authentication methods this client knows.");
        }

        /// <summary>The AuthMethod id of the strongest mechanism offered (XOAUTH2 first unless excluded); NONE when none is.</summary>
        public int AuthGetStrongestMethodId(bool excludeOAuth2)
        {
            List<string> offered = new List<string>(SaslAuthMethods);
            if (!excludeOAuth2 && offered.Contains("XOAUTH2"))
                return AuthMethod.OAUTH2;
            if (offered.Contains("DIGEST-MD5"))
                return AuthMethod.DIGEST;
            if (offered.Contains("CRAM-MD5"))
                return AuthMethod.CRAM;
            if (offered.Contains("LOGIN"))
                return AuthMethod.LOGIN;
            if (offered.Contains("PLAIN"))
                return AuthMethod.PLAIN;
            return AuthMethod.NONE;
        }

        /// <summary>MAIL FROM; size (when not -1 and the server has SIZE) is announced.</summary>
        public void MailFrom(string from, long messageSize)
        {
            string command = "MAIL FROM:<" + from + ">";
            if (messageSize > 0 && m_pEsmtpFeatures.Exists(f => f.StartsWith("SIZE", StringComparison.OrdinalIgnoreCase)))
                command += " SIZE=" + messageSize;
            Expect(Command(command), 250);
        }

        /// <summary>RCPT TO; a refused recipient is an SMTP_ClientException with the server's reply.</summary>
        public void RcptTo(string to)
        {
            Expect(Command("RCPT TO:<" + to + ">"), 250, 251);
        }

        /// <summary>DATA: sends the message (its line ends made CRLF, lines dot-stuffed).</summary>
        public void SendMessage(Stream message)
        {
            if (message == null)
                throw new ArgumentNullException("message");
            Expect(Command("DATA"), 354);
            WritePeriodTerminated(message);
            Expect(ReadReply(), 250);
        }

        /// <summary>Sends QUIT (if still connected) and closes.</summary>
        public override void Disconnect()
        {
            if (IsConnected)
            {
                try
                {
                    WriteLine("QUIT");
                    ReadReply();
                }
                catch (IOException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
            base.Disconnect();
        }

        private SMTP_t_ReplyLine[] Command(string command)
        {
            return Command(command, command);
        }

        private SMTP_t_ReplyLine[] Command(string command, string logText)
        {
            WriteLine(command, logText);
            return ReadReply();
        }

        private static void Expect(SMTP_t_ReplyLine[] reply, params int[] codes)
        {
            if (Array.IndexOf(codes, reply[0].ReplyCode) < 0)
                throw new SMTP_ClientException(reply);
        }

        /// <summary>Reads a reply: "ddd-text" lines up to the "ddd text" one.</summary>
        private SMTP_t_ReplyLine[] ReadReply()
        {
            List<SMTP_t_ReplyLine> lines = new List<SMTP_t_ReplyLine>();
            while (true)
            {
                string line = ReadLine();
                int code;
                if (line.Length < 3 || !int.TryParse(line.Substring(0, 3), out code))
                    throw new IOException("Invalid SMTP reply line '" + line + "'.");
                bool last = line.Length == 3 || line[3] != '-';
                lines.Add(new SMTP_t_ReplyLine(code, line.Length > 4 ? line.Substring(4) : "", last));
                if (last)
                    return lines.ToArray();
            }
        }
    }
}
