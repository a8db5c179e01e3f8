/*
 * Sends mail over SMTP through a COM-visible wrapper. SetCredentials stores the server and login
 * and creates the EMailCreator that every builder method fills in, so it must run first. Send
 * serialises the built message and SendRaw takes prepared text; both pass a stream to SendStream.
 * SendStream connects through SmtpConnect and CreateClientAndConnect, authenticates using
 * GetAuthMethod, registers recipients with AddRcptTo and transmits. ValidateServerCertificate
 * records its last rejection in shared fields, which turn an AuthenticationException into a
 * MailClientException carrying certificate details. Delivery failures are returned rather than
 * thrown.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using LumiSoft.Net.SMTP.Client;
using LumiSoft.Net.Mail;
using System.Collections.Generic;
using LumiSoft.Net.MIME;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using LumiSoft.Net.Log;
using System.Security.Authentication;
using LumiSoft.Net;
using ADODB;
using System.Net;
using LumiSoft.Net.AUTH;

namespace MailClient {
    [Guid("AB89D68C-85BF-4119-B58D-6F7CB3DE14B8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMailSender))]
    [ComVisible(true)]
    public class MailSender : MailBase, IMailSender {
        /// <summary>
        /// Timeout in seconds. CreateClientAndConnect multiplies it by 1000, so the default 1 gives
        /// the SMTP client 1000 ms.
        /// </summary>
        private int timeout = 1;
        /// <summary>
        /// Consulted by CheckAcceptedCert only when Mkeid is 0.
        /// </summary>
        private byte[] acceptedCertificate;
        private EMailCreator emailCreator;
        private string user;
        private string password;
        private string server;
        private int port;
        private int useSSL;
        private int authMethod;

        /// <summary>
        /// Raised by SmtpConnect when OAuth2 authentication is rejected. The handler reads OldToken
        /// and must set NewToken, which replaces the stored password for the retry and for later
        /// connections.
        /// </summary>
        public event EventHandler<RequestNewTokenEventArgs> RequestNewToken;

        public byte[] AcceptedCertificate {
            get { return acceptedCertificate; }
            set { acceptedCertificate = value; }
        }

        /// <summary>
        /// Filled by ValidateServerCertificate during a handshake and read after an
        /// AuthenticationException. SendStream clears both before each attempt, so there they
        /// describe only that connection.
        /// </summary>
        byte[] LastInvalidCertificate;
        SslPolicyErrors LastSslPolicyErrors;
        /// <summary>
        /// Set by SetCredentials. Mkeid chooses between the database lookup and
        /// AcceptedCertificate, and FirmConnectionString is used only when ConfigConnectionString
        /// is empty.
        /// </summary>
        string ConfigConnectionString;
        string FirmConnectionString;
        int Mkeid;

        /// <summary>
        /// When true, every certificate is accepted and nothing is recorded.
        /// AuthGetStrongestMethodId sets it only for the duration of its probe.
        /// </summary>
        public bool SuppressValidateCertyficate = false;

        /// <summary>
        /// A certificate with no policy errors passes. So does one whose only error is a chain
        /// error where every chain status is NoError. Anything else passes only if the
        /// certificate's DER bytes, in Base64, match an accepted certificate; a refused
        /// certificate's bytes are kept in LastInvalidCertificate.
        /// </summary>
        public bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
            if (SuppressValidateCertyficate) {
                return true;
            }
            // Recorded before any early return below, so even an accepted certificate leaves its
            // policy errors here, and callers treat a non-None value as a certificate problem.
            LastSslPolicyErrors = sslPolicyErrors;
            if (sslPolicyErrors == SslPolicyErrors.None) {
                return true;
            } else if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors) {
                var statuses = chain.ChainStatus;
                bool allEmpty = true;
                foreach (var status in statuses) {
                    // allEmpty stays true only when every status is NoError; an empty ChainStatus
                    // array also leaves it true.
                    allEmpty &= status.Status == X509ChainStatusFlags.NoError;
                }
                if (allEmpty)
                    return true;
            }
            // A null certificate skips the comparison and is refused without setting
            // LastInvalidCertificate.
            if (certificate != null) {
                byte[] certificateInBytes = certificate.Export(X509ContentType.Cert);
                if (CheckAcceptedCert(ConfigConnectionString, Convert.ToBase64String(certificateInBytes), Mkeid, FirmConnectionString))
                    return true;
                else {
                    LastInvalidCertificate = certificateInBytes;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns whether certToCheck, a Base64 certificate, is accepted. With mkeid nonzero it
        /// reads the MKC_Certyfikat rows for that id and compares each as a string. With mkeid 0 it
        /// compares against AcceptedCertificate, and returns false when no accepted bytes are set.
        /// </summary>
        private bool CheckAcceptedCert(string ConnectionStr, string certToCheck, int mkeid, string firmConnectString) {
            if (mkeid != 0) {
                bool isConfigConnectionStringEmpty = ConnectionStr == null || ConnectionStr.Length == 0;
                ADODB.Connection oConnection = new ADODB.Connection();
                oConnection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                string certSQL = "SELECT MKC_Certyfikat FROM CDN.MailKontaCertyfikaty WHERE MKC_MKEID =" + mkeid.ToString();
                // Without a configuration connection string, the firm database is opened and
                // CDN.BazaKonfiguracyjna() supplies the database name that prefixes the table; a
                // returned name X makes the query read X.CDN.MailKontaCertyfikaty.
                if (isConfigConnectionStringEmpty) {
                    oConnection.Open(firmConnectString, "", "", -1);
                    object rowsAffected;
                    ADODB.Recordset oRs = oConnection.Execute("SELECT CDN.BazaKonfiguracyjna() AS KNF", out rowsAffected, 0);
                    oRs.MoveFirst();
                    string knfName = oRs.Fields["KNF"].Value.ToString();

                    certSQL = certSQL.Replace("CDN.MailKontaCertyfikaty", knfName + ".CDN.MailKontaCertyfikaty");
                } else
                    oConnection.Open(ConnectionStr, "", "", -1);
                ADODB.Recordset rs = new ADODB.Recordset();
                rs.Open(certSQL, oConnection, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockUnspecified, -1);
                // The static client-side cursor makes RecordCount usable. The loop returns on the
                // first exact match and otherwise walks to EOF.
                while (!rs.BOF && !rs.EOF && rs.RecordCount > 0) {
                    if ((string)rs.Fields[0].Value == certToCheck)
                        return true;
                    rs.MoveNext();
                }
                oConnection.Close();
            } else {
                if (acceptedCertificate != null) {
                    return certToCheck == Convert.ToBase64String(acceptedCertificate);
                }
            }
            return false;
        }

        /// <summary>
        /// Passes an empty firm connection string, so the certificate lookup can rely only on
        /// configConnectionString.
        /// </summary>
        public void SetCredentials(string user, string password, string server, int port, int useSSL, int authMethod, string configConnectionString, int mkeid, int Civ) {
            SetCredentials(user, password, server, port, useSSL, authMethod, configConnectionString, mkeid, Civ, "");
        }

        /// <summary>
        /// Creates a new EMailCreator for the trimmed server name, which discards any recipients,
        /// body and attachments set before; a nonzero Civ is passed on as a flag. user, password
        /// and server are trimmed, so they must not be null. Every builder method and Send depend
        /// on this having run, because emailCreator stays null until then.
        /// </summary>
        public void SetCredentials(string user, string password, string server, int port, int useSSL, int authMethod, string configConnectionString, int mkeid, int Civ, string firmConnectionString) {

            emailCreator = new EMailCreator(server.Trim(), Civ != 0);
            this.user = user.Trim();
            this.password = password.Trim();
            this.server = server.Trim();
            this.port = port;
            this.useSSL = useSSL;
            this.authMethod = authMethod;
            ConfigConnectionString = configConnectionString;
            FirmConnectionString = firmConnectionString;
            Mkeid = mkeid;
        }

        /// <summary>
        /// Connects and authenticates once, then disconnects, reporting only through exceptions. A
        /// certificate-related AuthenticationException is rewrapped with OtherExceptionData holding
        /// the refused certificate bytes, the policy errors and "server:port"; other authentication
        /// failures are rethrown unchanged.
        /// </summary>
        public void TestConnection() {
            SMTP_Client smtpClient = null;
            try {
                smtpClient = SmtpConnect();
            } catch (AuthenticationException ex) {
                try { smtpClient.Disconnect(); } catch { };
                if (LastInvalidCertificate != null || LastSslPolicyErrors != SslPolicyErrors.None) {
                    MailClientException ex2 = new MailClientException(ex.Message, ex);
                    List<object> extraData = new List<object>();
                    extraData.Add(LastInvalidCertificate);
                    extraData.Add(LastSslPolicyErrors);
                    extraData.Add(server + ":" + port.ToString());
                    ex2.OtherExceptionData = extraData;
                    throw ex2;
                } else {
                    throw;
                }
            }
            try { smtpClient.Disconnect(); } catch { };
        }

        /// <summary>
        /// Connects without authenticating and returns the id of the strongest SASL mechanism the
        /// server offers; a nonzero excludeOAuth2 leaves OAuth2 out. Certificate checks are
        /// switched off for the probe and restored in the finally block even when the connection
        /// fails.
        /// </summary>
        public int AuthGetStrongestMethodId(int excludeOAuth2) {
            int retVal = 0;
            SMTP_Client smtpClient = null;
            try {
                this.SuppressValidateCertyficate = true;
                smtpClient = CreateClientAndConnect();
                retVal = smtpClient.AuthGetStrongestMethodId(excludeOAuth2 != 0);
            } finally  {
                this.SuppressValidateCertyficate = false;
                try { if (smtpClient != null) { smtpClient.Disconnect(); } } catch { };
            }
            return retVal;
        }

        /// <summary>
        /// Returns, as a string, the message that Send would transmit, serialised as UTF-8 with
        /// Q-encoded header words.
        /// </summary>
        public string GenerujMSG() {
            var mail = emailCreator.CreateEmail();

            MemoryStream msgStream = new MemoryStream();
            MIME_Encoding_EncodedWord encoder = new MIME_Encoding_EncodedWord(MIME_EncodedWordEncoding.Q, Encoding.UTF8);
            mail.ToStream(msgStream, encoder, Encoding.UTF8);

            msgStream.Position = 0;

            return Encoding.UTF8.GetString(msgStream.ToArray(), 0, (int)msgStream.Length);
        }

        /// <summary>
        /// Builds the message from emailCreator's current state. The stream is rewound to 0 because
        /// ToStream leaves the position at its end.
        /// </summary>
        public MailClientException Send() {
            Mail_Message mail = emailCreator.CreateEmail();

            MemoryStream msgStream = new MemoryStream();
            MIME_Encoding_EncodedWord encoder = new MIME_Encoding_EncodedWord(MIME_EncodedWordEncoding.Q, Encoding.UTF8);
            mail.ToStream(msgStream, encoder, Encoding.UTF8);

            msgStream.Position = 0;
            return SendStream(msgStream);
        }

        /// <summary>
        /// Returns mail with the first Date header replaced by the current local time in RFC 2822
        /// form. Runs of CR and LF are copied straight through, then up to 1024 characters of the
        /// next line are collected and tested. Searching stops at the first Date or Content-Type
        /// header. Example: for "Subject: a\r\nDate: x\r\n" the Subject line is kept and the second
        /// line becomes "Date: " plus the new stamp.
        /// </summary>
        public string RefreshDateHeader(string mail) {
            StringBuilder sb = new StringBuilder();
            char[] line = new char[1024];
            bool replacedDateHeader = false;
            int i = 0;
            while (i < mail.Length) {
                int j = 0;
                for (; i < mail.Length && (mail[i] == '\r' || mail[i] == '\n'); i++) {
                    sb.Append(mail[i]);
                }
                // j stops at a line break, which stays at i for the next outer pass, or at 1024
                // characters, in which case the rest of a long line is read as a new chunk.
                for (; j <= 1023 && i < mail.Length; i++, j++) {
                    line[j] = mail[i];
                    if (line[j] == '\r' || line[j] == '\n') {
                        break;
                    }
                }
                if(!replacedDateHeader) {
                    string string_line = new string(line, 0, j);
                    // Only the first part is compared, so values containing colons, such as times,
                    // just produce more parts. The name must match exactly apart from case, with
                    // nothing before the colon.
                    string[] splittenHeader = string_line.Split(':');
                    if (splittenHeader.Length > 1) {
                        if (splittenHeader[0].ToLower() == "date") {
                            string newDateString = "Date: " + MIME_Utils.DateTimeToRfc2822(DateTime.Now);
                            for (int k = 0; k < newDateString.Length; k++) {
                                line[k] = newDateString[k];
                            }
                            j = newDateString.Length;
                            replacedDateHeader = true;
                        }
                        // No line after the first Content-Type header is inspected, even when no
                        // Date header has been seen.
                        if (splittenHeader[0].ToLower() == "content-type") {
                            replacedDateHeader = true;
                        }
                    }
                }
                sb.Append(line, 0, j);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Sends prepared text as UTF-8. If it parses as multipart/signed, signature receives the
        /// Base64 body of the last attachment part of type application/pkcs7-signature or
        /// x-pkcs7-signature. Any parse failure, or a signed body with no such part, leaves
        /// signature empty and the message is still sent. Sender and recipients still come from
        /// emailCreator.
        /// </summary>
        public MailClientException SendRaw(string mail, out string signature) {
            MemoryStream msgStream = new MemoryStream();
            byte[] mailBytes = Encoding.UTF8.GetBytes(mail);

            msgStream.Write(mailBytes, 0, mailBytes.Length);

            msgStream.Position = 0;
            signature = "";
            Mail_Message messageFromFile = null;
            try {
                messageFromFile = Mail_Message.ParseFromByte(mailBytes);
                if (messageFromFile.Body != null && messageFromFile.Body is MIME_b_MultipartSigned) {
                    MIME_b_MultipartSigned mime_bodySigned = (LumiSoft.Net.MIME.MIME_b_MultipartSigned)messageFromFile.Body;
                    MIME_Entity mime_entity_signed = null;
                    MIME_Entity mime_entity_signature = null;
                    foreach (MIME_Entity entity in mime_bodySigned.BodyParts) {
                        bool signatureFound = false;
                        MIME_h_ContentDisposition content_disposition = entity.ContentDisposition;
                        if (content_disposition != null && string.Equals(content_disposition.DispositionType, "attachment", StringComparison.InvariantCultureIgnoreCase)
                            && entity.ContentType.Type.ToLower() == "application") {
                            if (entity.ContentType.SubType.ToLower() == "pkcs7-signature" || entity.ContentType.SubType.ToLower() == "x-pkcs7-signature") {
                                signatureFound = true;
                                mime_entity_signature = entity;
                            }
                        }
                        if (!signatureFound && mime_entity_signed == null) {
                            mime_entity_signed = entity;
                        }
                    }
                    byte[] sign = ((MIME_b_SinglepartBase)mime_entity_signature.Body).Data;
                    signature = Convert.ToBase64String(sign);
                }
            } catch (Exception) {
                ;
            }

            return SendStream(msgStream);
        }
        /// <summary>
        /// Sends a prepared stream over one SMTP session. Full success returns a
        /// MailClientException with Error 0. Refused recipients or a failed transfer return one
        /// built from the failure. Only connection, authentication or MAIL FROM errors are thrown.
        /// Sender and recipients always come from emailCreator, never from the stream.
        /// </summary>
        private MailClientException SendStream(MemoryStream msgStream) {
            LastInvalidCertificate = null;
            LastSslPolicyErrors = SslPolicyErrors.None;
            try {
                SMTP_Client smtpClient = SmtpConnect();

                smtpClient.MailFrom(emailCreator.FromMailbox.Address, -1);

                List<string> faliedEmailAdress = new List<string>();
                List<SMTP_ClientException> faliedEmail = new List<SMTP_ClientException>();

                try {
                    // To, Cc and Bcc are tried in that order. AddRcptTo records refused addresses
                    // and lets the others continue; an unlisted reply code is rethrown and ends in
                    // the catch below, which returns it.
                    foreach (Mail_t_Mailbox adr in emailCreator.ToAdress) {
                        AddRcptTo(smtpClient, faliedEmailAdress, faliedEmail, adr);
                    }
                    foreach (Mail_t_Mailbox adr in emailCreator.CcAddress) {
                        AddRcptTo(smtpClient, faliedEmailAdress, faliedEmail, adr);
                    }
                    foreach (Mail_t_Mailbox adr in emailCreator.BccAdress) {
                        AddRcptTo(smtpClient, faliedEmailAdress, faliedEmail, adr);
                    }

                    // Either every recipient was refused, or none was defined and the comparison
                    // is 0 == 0. The ApplicationException thrown here is caught just below and
                    // returned, with resource text naming the subject.
                    if (emailCreator.ToAdress.Count + emailCreator.CcAddress.Count + emailCreator.BccAdress.Count
                        == faliedEmailAdress.Count) {
                        smtpClient.Disconnect();

                        //Nie wyslalo sie do nikogo (albo nikt nie jest zdefinowany, albo wszystkie adresy byly niepoprawne)
                        if (emailCreator.ToAdress.Count + emailCreator.CcAddress.Count + emailCreator.BccAdress.Count == 0) {
                            throw new ApplicationException(string.Format(MailClient.Properties.Resources.MailSender2_NieZdefinowanoAdresata, emailCreator.Subject));
                        } else {
                            throw new ApplicationException(string.Format(MailClient.Properties.Resources.MailSender2_PodanoNieprawidloweAdresyEmail, emailCreator.Subject));
                        }
                    }

                    smtpClient.SendMessage(msgStream);
                } catch (Exception x) {
                    string errorText = string.Format(MailClient.Properties.Resources.MailSender2_NieMoznaDostarczycWiadomosci, emailCreator.Subject) + "\r\n" +
                        MailClient.Properties.Resources.MailSender2_WystapilBladPodczasWysylaniaWiadomosci + "\r\n\r\n" + string.Format(MailClient.Properties.Resources.MailSender2_KomunikatBledu, x.Message) + "\r\n\r\n" + x.StackTrace;
                    return new MailClientException(errorText, x) { ErrorText = errorText };
                } finally {
                    try {
                        smtpClient.Disconnect();
                    } catch { }
                }
                // Partial failure: the accepted recipients received the message. The result lists
                // each refused address with its reply code and server text, one per line. Example:
                // two refusals give two lines in FailedRecipient, and the first refusal's code
                // goes into StatusCode.
                if (faliedEmailAdress.Count > 0) {
                    mailLogger.AddException("", null, "Cannot deliver message", null, null, faliedEmail[0]);
                    string faieldAdress = "";
                    for (int i = 0; i < faliedEmail.Count; i++) {
                        faieldAdress += faliedEmailAdress[i] + " " + string.Format(MailClient.Properties.Resources.MailSender2_StatusBlad, faliedEmail[i].ReplyLines[0].ReplyCode, faliedEmail[i].Message) + "\r\n";
                    }
                    string errorText = string.Format(MailClient.Properties.Resources.MailSender2_NieMoznaDostarczycWiadomosciDoOsob, emailCreator.Subject) + "\r\n" +
                        faieldAdress + MailClient.Properties.Resources.MailSender2_WystapilBladPodczasWysylaniaWiadomosciPodAdresEmail + "\r\n\r\n" + string.Format(MailClient.Properties.Resources.MailSender2_KomunikatBledu, faliedEmail[0].Message) + "\r\n\r\n" + faliedEmail[0].StackTrace;
                    return new MailClientException(errorText, faliedEmail[0]) { ErrorText = errorText, StatusCode = faliedEmail[0].ReplyLines[0].ReplyCode.ToString(), FailedRecipient = faieldAdress };
                }
            } catch (AuthenticationException ex) {
                // When a certificate was refused or had policy errors, the exception becomes a
                // MailClientException whose OtherExceptionData is the list of the certificate
                // bytes or null, the SslPolicyErrors value and "server:port".
                if (LastInvalidCertificate != null || LastSslPolicyErrors != SslPolicyErrors.None) {
                    MailClientException ex2 = new MailClientException(ex.Message, ex);
                    List<object> extraData = new List<object>();
                    extraData.Add(LastInvalidCertificate);
                    extraData.Add(LastSslPolicyErrors);
                    extraData.Add(server + ":" + port.ToString());
                    ex2.OtherExceptionData = extraData;
                    throw ex2;
                } else {
                    throw;
                }
            } catch (Exception x) {
                mailLogger.AddException("", null, "Exception occured", null, null, x);
                throw;
            }
            // Reached only when every recipient accepted the message; the parameterless
            // constructor sets Error to 0.
            return new MailClientException();
        }

        /// <summary>
        /// Connects and, unless authMethod is NONE, authenticates. For OAuth2, a rejection allows
        /// one retry: RequestNewToken gets the current password as OldToken, its NewToken replaces
        /// the stored password, and a fresh SASL client is tried. A second rejection propagates. If
        /// the handler throws, both errors are logged and an AuthenticateUserException wraps the
        /// handler's exception.
        /// </summary>
        private SMTP_Client SmtpConnect() {
            SMTP_Client smtpClient = CreateClientAndConnect();
            if (authMethod != AuthMethod.NONE) {
                var authClient = GetAuthMethod(smtpClient);
                try {
                    smtpClient.Auth(authClient);
                } catch (AuthenticateUserException ex) {
                    if (authMethod == AuthMethod.OAUTH2 && RequestNewToken != null && !string.IsNullOrWhiteSpace(password)) {
                        RequestNewTokenEventArgs tokenRequest = new RequestNewTokenEventArgs() { OldToken = password };
                        try {
                            RequestNewToken.Invoke(null, tokenRequest);
                            this.password = tokenRequest.NewToken;
                        } catch(Exception ex2) {
                            smtpClient.LogAddException("Cannot authenticate: ", ex);
                            smtpClient.LogAddException("Cannot refresh token: ", ex2);
                            throw new AuthenticateUserException(ex.Message, ex2);
                        }
                        authClient = GetAuthMethod(smtpClient);
                        smtpClient.Auth(authClient);
                    } else {
                        throw;
                    }
                }
            }
            return smtpClient;
        }

        private SMTP_Client CreateClientAndConnect() {
            SMTP_Client smtpClient = new LumiSoft.Net.SMTP.Client.SMTP_Client();
            smtpClient.Logger = mailLogger;
            // timeout is in seconds and the client takes milliseconds, so 30 becomes 30000.
            smtpClient.Timeout = timeout * 1000;
            // Set before Connect, so a TLS handshake during Connect already uses it.
            smtpClient.ValidateCertificateCallback = ValidateServerCertificate;
            smtpClient.Connect(server, port, useSSL != 0);
            smtpClient.EhloHelo(Dns.GetHostName());
            return smtpClient;
        }

        /// <summary>
        /// Builds a SASL client from the current user and password. AUTO and any unknown value pick
        /// the strongest mechanism the server advertises. DIGEST passes the connected server's IP
        /// address as the server name, so it needs an open connection.
        /// </summary>
        private AUTH_SASL_Client GetAuthMethod(SMTP_Client smtpClient) {
            AUTH_SASL_Client clientAuth;
            switch (authMethod) {
                case AuthMethod.AUTO:
                    clientAuth = smtpClient.AuthGetStrongestMethod(user, password);
                    break;
                case AuthMethod.DIGEST:
                    clientAuth = new AUTH_SASL_Client_DigestMd5("SMTP", smtpClient.RemoteEndPoint.Address.ToString(), user, password);
                    break;
                case AuthMethod.CRAM:
                    clientAuth = new AUTH_SASL_Client_CramMd5(user, password);
                    break;
                case AuthMethod.LOGIN:
                    clientAuth = new AUTH_SASL_Client_Login(user, password);
                    break;
                case AuthMethod.PLAIN:
                    clientAuth = new AUTH_SASL_Client_Plain(user, password);
                    break;
                case AuthMethod.OAUTH2:
                    clientAuth = new AUTH_SASL_Client_OAUTH2(user, password);
                    break;
                default:
                    clientAuth = smtpClient.AuthGetStrongestMethod(user, password);
                    break;
            }
            return clientAuth;
        }

        /// <summary>
        /// Issues RCPT TO for one address. Refusals with the listed reply codes are collected in
        /// the two parallel lists, address and exception at the same index. Any other
        /// SMTP_ClientException is rethrown, which aborts the send.
        /// </summary>
        private static void AddRcptTo(SMTP_Client smtpClient, List<string> faliedEmailAdress, List<SMTP_ClientException> faliedEmail, Mail_t_Mailbox adr) {
            try {
                smtpClient.RcptTo(adr.Address);
            } catch (SMTP_ClientException x) {
                int code = x.ReplyLines[0].ReplyCode;
                if (code == 450 || code == 451 || code == 452 || code == 421 || code == 521 || //SMTP: temporary
                    code == 500 || code == 501 || code == 503 || code == 521 || code == 550 || code == 551 || code == 552 || code == 553 || code == 555) { //SMTP: permanent
                    faliedEmailAdress.Add(adr.Address);
                    faliedEmail.Add(x);
                } else {
                    throw;
                }
            }
        }

        /// <summary>
        /// This and the builder methods that follow only delegate to emailCreator, so
        /// SetCredentials must have run first.
        /// </summary>
        public void SetFrom(string address, string displayName) {
            emailCreator.SetFrom(address, displayName);
        }

        public void AddTo(string address, string displayName) {
            emailCreator.AddTo(address, displayName);
        }

        public void ClearTo() {
            emailCreator.ClearTo();
        }

        public void AddCc(string address, string displayName) {
            emailCreator.AddCc(address, displayName);
        }

        public void ClearCc() {
            emailCreator.ClearCc();
        }

        public void AddBcc(string address, string displayName) {
            emailCreator.AddBcc(address, displayName);
        }

        public void ClearBcc() {
            emailCreator.ClearBcc();
        }

        public void SetBody(string body, BodyType bt) {
            emailCreator.SetBody(body, bt);
        }

        public void AddAttachment(string fileName) {
            emailCreator.AddAttachment(fileName);
        }

        public void ClearAttachments() {
            emailCreator.ClearAttachments();
        }

        public void SetPriority(Priority prio) {
            emailCreator.SetPriority(prio);
        }

        public void SetSender(string sender, string displayName) {
            emailCreator.SetSender(sender, displayName);
        }

        public void SetSubject(string subject) {
            emailCreator.SetSubject(subject);
        }

        public void AddRequestReceipt(string returnReceiptAddress) {
            emailCreator.AddRequestReceipt(returnReceiptAddress);
        }

        public void SetReplyTo(string address, string displayName) {
            emailCreator.SetReplyTo(address, displayName);
        }

        public void AddReferences(string msgUID) {
            emailCreator.AddReferences(msgUID);
        }

        public void SetInReplyTo(string msgUID) {
            emailCreator.SetInReplyTo(msgUID);
        }

        public void ParseAddressesReplyTo(string addresses) {
            emailCreator.ParseAddressesReplyTo(addresses);
        }

        public void ParseAddressesFrom(string addresses) {
            emailCreator.ParseAddressesFrom(addresses);
        }

        public void ParseAddressesTo(string addresses) {
            emailCreator.ParseAddressesTo(addresses);
        }

        public void ParseAddressesCc(string addresses) {
            emailCreator.ParseAddressesCc(addresses);
        }

        public void ParseAddressesBcc(string addresses) {
            emailCreator.ParseAddressesBcc(addresses);
        }
        public void AddLinkedResourceToBody(string fileName, string contentID, string contentType) {
            emailCreator.AddLinkedResourceToBody(fileName, contentID, contentType);
        }
        /// <summary>
        /// Read only when a client is created, so the new value applies from the next connection.
        /// </summary>
        public void SetTimeout(int timeout) {
            this.timeout = timeout;
        }
        public string GenerateMessageID() {
            return emailCreator.GenerateMessageID();
        }
        public void SetCertificate(string fingerpr) {
            emailCreator.SetCertificate(fingerpr);
        }
        public void SendTestEMail(string text) {
        }
        public void AdditionalLogSize(int val) {
            additionalLogSize = val;
        }
    }
}
