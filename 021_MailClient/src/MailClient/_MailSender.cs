/*
 * Builds one outgoing message through the setter and adder calls and sends it with an SmtpClient
 * that SetCredentials creates. SetCredentials must run before Send or GenerateMessageID, since
 * both read smtp. Server certificates are checked by a static callback that it registers
 * process-wide. The callback accepts a clean handshake, a chain whose statuses are all NoError, or
 * a certificate whose Base64 form is stored in the database for the account. The static fields are
 * shared by every instance: SetCredentials fills the connection string and account id, and the
 * callback records the last rejected certificate and policy errors so Send can report them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Mail;
using ADODB;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Security.Cryptography;
using System.Security.Authentication;
using LumiSoft.Net.Log;
using System.Net.Security;
using System.Linq;

namespace MailClient
{
    public class _MailSender : MailBase
    {
        private byte[] acceptedCertificate;
        public byte[] AcceptedCertificate { get { return acceptedCertificate; }set { acceptedCertificate = value; } }

        /// <summary>
        /// Stays null until SetCredentials runs.
        /// </summary>
        SmtpClient smtp;
        /// <summary>
        /// Created once in the constructor and built up by every setter and adder until it is sent.
        /// </summary>
        System.Net.Mail.MailMessage mail;
        /// <summary>
        /// Set only by an HTML SetBody; AddLinkedResourceToBody attaches resources to it.
        /// </summary>
        AlternateView htmlView;

        public void TestConnection()
        {
        }

 
        public _MailSender()
        {
            mail = new System.Net.Mail.MailMessage();

            // The callback is process-wide on ServicePointManager, so a handler that is already
            // installed is kept and this class's certificate check is then not used.
            if (ServicePointManager.ServerCertificateValidationCallback == null)
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
        }
        /// <summary>
        /// Reads the static Mkeid and ConfigConnectionString, so it checks stored certificates for
        /// the account from the most recent SetCredentials call on any instance.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            LastSslPolicyErrors = sslPolicyErrors;

            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            // Only the pure chain-error case is relaxed; combined flags, such as a name mismatch
            // plus chain errors, skip to the stored-certificate check.
            if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
            {
                X509ChainStatus[] chainStatuses = chain.ChainStatus;

                // A chain with one UntrustedRoot status leaves this false, so the certificate must
                // match a stored one to pass.
                bool allIgnorations = true;

                foreach (X509ChainStatus chainStatus in chainStatuses)
                    allIgnorations &= chainStatus.Status == X509ChainStatusFlags.NoError;

                if (allIgnorations)
                    return true;
            }

            if (certificate != null)
            {
                // The DER bytes are Base64-encoded for comparison with the stored text, and they
                // are kept for Send to report if no match is found.
                byte[] certBytes = certificate.Export(X509ContentType.Cert);

                if (CheckAcceptedCert(ConfigConnectionString, Convert.ToBase64String(certBytes), Mkeid))
                    return true;
                else
                    LastInvalidCertificate = certBytes;
            }

            return false;
        }
        static private byte[] LastInvalidCertificate = null;
        static private SslPolicyErrors LastSslPolicyErrors = SslPolicyErrors.None;

        /// <summary>
        /// Opens a client-side cursor over the account's stored certificates and compares each row
        /// with the candidate as an exact string. An empty result gives false.
        /// </summary>
        static private bool CheckAcceptedCert(string ConnectionStr, string certToCheck, int mkeid)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            oConn.CursorLocation = CursorLocationEnum.adUseClient;
            oConn.Open(ConnectionStr, "", "", -1);
            string sql = "SELECT MKC_Certyfikat FROM CDN.MailKontaCertyfikaty WHERE MKC_MKEID =" + (mkeid).ToString();
            Recordset rs = new ADODB.Recordset();
            rs.Open(sql, oConn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockReadOnly, -1);

            while (rs.BOF == false && rs.EOF == false && rs.RecordCount > 0)
            {
                string cert = (string)rs.Fields[0].Value;
                if (cert == certToCheck)
                {
                    oConn.Close();
                    return true;
                }
                rs.MoveNext();
            }
            oConn.Close();
            return false;
        }
        /// <summary>
        /// Both are set by SetCredentials and read only by the static validation callback.
        /// </summary>
        static private string ConfigConnectionString = null;
        static private int Mkeid = 0;
        /// <summary>
        /// Replaces any earlier client, so a later call changes the server and the account whose
        /// certificates are accepted. The server, user and password are trimmed, so null values
        /// throw a NullReferenceException. useSSL works as a flag: 0 or less disables SSL, and 1
        /// enables it.
        /// </summary>
        public void SetCredentials(string user, string password, string server, int port, int useSSL, int authM, string configConnectionString, int mkeid, int civ)
        {
            if (smtp != null)
                smtp = null;

            Mkeid = mkeid;
            ConfigConnectionString = configConnectionString;
            smtp = new SmtpClient(server.Trim(), port);

            smtp.EnableSsl = useSSL > 0;
            smtp.Credentials = new System.Net.NetworkCredential(user.Trim(), password.Trim());
            smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
        }


        public void SetFrom(string address, string displayName)
        {
            mail.From = new MailAddress(address, displayName);
        }

        public void AddTo(string address, string displayName)
        {
            mail.To.Add(new MailAddress(address, displayName));
        }

        public void ClearTo()
        {
            mail.To.Clear();
        }

        public void AddCc(string address, string displayName)
        {
            mail.CC.Add(new MailAddress(address, displayName));
        }

        public void ClearCc()
        {
            mail.CC.Clear();
        }
        
        public void AddBcc(string address, string displayName)
        {
            mail.Bcc.Add(new MailAddress(address, displayName));
        }

        public void ClearBcc()
        {
            mail.Bcc.Clear();
        }
        
        /// <summary>
        /// RTF is rejected and PLAIN sets the plain body. Any other type adds an HTML alternate
        /// view. Calling it twice with HTML adds a second view, and htmlView points to the newer
        /// one.
        /// </summary>
        public void SetBody(string body, BodyType bt)
        {
            if (bt == BodyType.RTF)
            {
                throw new ArgumentException("RTF body not supported");
            }

            if (bt == BodyType.PLAIN)      
            {
                mail.Body = body;
                mail.IsBodyHtml = false;
            }
            else
            {
                htmlView = AlternateView.CreateAlternateViewFromString(body, null, "text/html");
                mail.AlternateViews.Add(htmlView);
            }
        }

        /// <summary>
        /// SetBody with an HTML type must run first, or htmlView is null and this throws. The
        /// content ID is what the HTML refers to through a cid: link.
        /// </summary>
        public void AddLinkedResourceToBody(string fileName, string contentID, string contentType)
        {
            LinkedResource lr = new LinkedResource(fileName);
            lr.ContentId = contentID;
            lr.ContentType = new System.Net.Mime.ContentType(contentType);
            htmlView.LinkedResources.Add(lr);
        }

        public void AddAttachment(string fileName)
        {
            mail.Attachments.Add(new Attachment(fileName));
        }

        public void ClearAttachments()
        {
            mail.Attachments.Clear();
        }

        public void SetPriority(Priority prio)
        {
            // The cast works on the numeric value, so each Priority value must match the
            // MailPriority member with the same number.
            mail.Priority = (MailPriority)prio;
        }

        public void SetSender(string address, string displayName)
        {
            mail.Sender = new MailAddress(address, displayName);
        }

        public void SetSubject(string subject)
        {
            mail.Subject = subject;
        }

        public string GenerujMSG()
        {
            // Returns an empty string without reading the message.
            return "";
        }

        public string RefreshDateHeader(string mail)
        {
            // Returns the given text unchanged.
            return mail;
        }

        public MailClientException SendRaw(string message, out string signature)
        {
            // Sends nothing, returns an empty signature and returns an exception object built with
            // no arguments.
            signature = "";
            return new MailClientException();
        }

        /// <summary>
        /// Delivery failures come back as a returned MailClientException, a rejected certificate is
        /// thrown as one, and other errors are logged and rethrown. A send with no error returns
        /// one built with no arguments.
        /// </summary>
        public MailClientException Send()
        {
            // Clears the certificate state left by the previous attempt, so an unrelated old
            // rejection is not reported for this send.
            LastInvalidCertificate = null;
            LastSslPolicyErrors = SslPolicyErrors.None;
            try
            {
                // The timeout is kept in seconds; the default of 1 gives 1000 ms.
                smtp.Timeout = this.timeout * 1000;

                smtp.Send(mail);
            }
            catch (System.ArgumentNullException ane)
            {
                mailLogger.AddException("", null, "From or To is null", null, null, ane);
                throw;
            }
            catch (System.ArgumentOutOfRangeException ane)
            {
                mailLogger.AddException("", null, "No recipients specified", null, null, ane);
                throw;
            }
            catch (System.ObjectDisposedException ode)
            {
                mailLogger.AddException("", null, "Object was disposed", null, null, ode);
                throw;
            }
            catch (System.InvalidOperationException ioe)
            {
                mailLogger.AddException("", null, "Wrong server or port values", null, null, ioe);
                throw;
            }
            catch (System.Net.Mail.SmtpFailedRecipientsException sfre)
            {
                mailLogger.AddException("", null, "Cannot deliver message", null, null, sfre);

                String errors = "";
                String status = "";

                // Each rejected recipient adds one status line, so two rejected addresses give two
                // lines. Inner exceptions of any other type are collected, with their stack
                // traces, as extra errors.
                foreach (Exception innerException in sfre.InnerExceptions)
                {
                    SmtpFailedRecipientException smtpException = innerException as SmtpFailedRecipientException;
                    if (smtpException != null)
                    {
                        status += smtpException.FailedRecipient + " [Status: " + smtpException.StatusCode + ". Błąd:" + smtpException.Message + " ]\r\n";
                    }
                    else
                    {
                        errors += "===========\r\n" + innerException.Message + "\r\n" + innerException.StackTrace + "\r\n===========\r\n";
                    }
                }

                // With no InnerExceptions entries, the single InnerException is reported the same
                // way.
                if (sfre.InnerExceptions.Length == 0)
                {
                    SmtpFailedRecipientException smtpException = sfre.InnerException as SmtpFailedRecipientException;
                    if (smtpException != null)
                    {
                        status += smtpException.FailedRecipient + " [Status: " + smtpException.StatusCode + ". Błąd: " + smtpException.Message + " ]\r\n";
                    }
                    else
                    {
                        errors += "===========\r\n" + sfre.InnerException.Message + "\r\n" + sfre.InnerException.StackTrace + "\r\n===========\r\n";
                    }
                }

                string message = "Nie można dostarczyć wiadomości [" + mail.Subject + "] do następujących osób:\r\n" + status +
                                "Wystąpił błąd podczas próby dostarczenia wiadomości pod adres e-mail adresata. " +
                                "Program DALNERIX OPT!MA nie podejmie próby ponownego dostarczenia tej wiadomości e-mail.\r\n\r\n" +
                                "Komunikat błędu: " + sfre.Message + "\r\n\r\n" + sfre.StackTrace;

                if (errors.Length > 0)
                {
                    message += "Pozostałe błędy: " + errors;
                }
                MailClientException smtpClientException = new MailClientException(message, sfre);
                smtpClientException.ErrorText = message;
                smtpClientException.StatusCode = sfre.StatusCode.ToString();
                smtpClientException.FailedRecipient = sfre.FailedRecipient;

                // Returned rather than thrown, so the caller must inspect the result to see that
                // delivery failed.
                return smtpClientException;
            }
            catch (System.Net.Mail.SmtpException se)
            {
                mailLogger.AddException("", null, "Connection to the SMTP server failed", null, null, se);

                // A single failed recipient is returned the same way. A rejected certificate is
                // thrown as MailClientException with its data; all other SMTP errors are rethrown.
                if (se is SmtpFailedRecipientException)
                {
                    SmtpFailedRecipientException sfre = (SmtpFailedRecipientException)se;

                    string message = "Nie można dostarczyć wiadomości [" + mail.Subject + "] do następujących osób:\r\n\r\n" + sfre.FailedRecipient +
                                    "\r\nWystąpił błąd podczas próby dostarczenia wiadomości pod adres e-mail adresata. " +
                                    "Program DALNERIX OPT!MA nie podejmie próby ponownego dostarczenia tej wiadomości e-mail.\r\n" +
                                    "Status błędu: " + sfre.StatusCode + "\r\nKomunikat błędu: " + sfre.Message + "\r\n\r\n" + sfre.StackTrace;

                    MailClientException smtpClientException = new MailClientException(message, sfre);
                    smtpClientException.ErrorText = message;
                    smtpClientException.StatusCode = sfre.StatusCode.ToString();
                    smtpClientException.FailedRecipient = sfre.FailedRecipient;

                    return smtpClientException;
                }

                // A failed TLS handshake shows up as an SmtpException wrapping an
                // AuthenticationException. It is turned into a certificate error only when the
                // callback recorded something.
                AuthenticationException authEx = se.InnerException as AuthenticationException;
                if (authEx != null && (LastInvalidCertificate != null || LastSslPolicyErrors != SslPolicyErrors.None))
                {
                    MailClientException certException = new MailClientException(authEx.Message, authEx);
                    // Consumers read this list by position: the rejected certificate bytes, which
                    // may be null, then the policy errors, then the host and port joined by a
                    // colon, such as a value ending in ":465".
                    certException.OtherExceptionData = new List<object>() { LastInvalidCertificate, LastSslPolicyErrors, smtp.Host + ":" + smtp.Port.ToString() };
                    throw certException;
                }

                throw;
            }
            catch (System.Security.Authentication.AuthenticationException ae)
            {
                // Same conversion as above for an AuthenticationException that reaches Send
                // unwrapped.
                if (LastInvalidCertificate != null || LastSslPolicyErrors != SslPolicyErrors.None)
                {
                    MailClientException certException = new MailClientException(ae.Message, ae);
                    certException.OtherExceptionData = new List<object>() { LastInvalidCertificate, LastSslPolicyErrors, smtp.Host + ":" + smtp.Port.ToString() };
                    throw certException;
                }
                else
                    throw;
            }
            catch (Exception e)
            {
                mailLogger.AddException("", null, "Exception occured", null, null, e);
                throw;
            }

            return new MailClientException();
        }

        public void SetReplyTo(string address, string displayName)
        {
            mail.ReplyTo = new MailAddress(address, displayName);
        }

        public void AddRequestReceipt(string returnReceiptAddress)
        {
            // Asks the recipient's client for a read notification sent to the given address.
            mail.Headers.Add("Disposition-Notification-To", returnReceiptAddress);
        }
        
        public void AddReferences(string msgUID)
        {
            // A new ID is joined to existing References with a space, so "<a>" followed by "<b>"
            // gives "<a> <b>".
            if (mail.Headers.Get("References") != null && mail.Headers.Get("References").Length > 0)
            {
                NameValueCollection headers = mail.Headers;
                headers["References"] += " " + msgUID;
            }
            else
            {
                mail.Headers.Add("References", msgUID);
            }
        }

        public void SetInReplyTo(string msgUID)
        {
            mail.Headers.Add("In-reply-to", msgUID);
        }

        public void ParseAddressesTo(string address)
        {
            ParseAddressesString(address, new AddDelegate(AddTo));
        }

        public void ParseAddressesCc(string address)
        {
            ParseAddressesString(address, new AddDelegate(AddCc));
        }

        public void ParseAddressesBcc(string address)
        {
            ParseAddressesString(address, new AddDelegate(AddBcc));
        }

        /// <summary>
        /// Splits the text on ';' and then on '[' and ']'. Every piece containing '@' becomes one
        /// address, and pieces without it are dropped. Both locals are reset for each piece, and a
        /// piece is either an address or a description, so each address is added with an empty
        /// display name. For example, "Name [user@host];other@host" gives the pieces "Name ",
        /// "user@host", "" and "other@host", which makes two add calls.
        /// </summary>
        private void ParseAddressesString(string addresses, AddDelegate add)
        {
            string ademail = "";
            string adesc = "";

            foreach (string singleAddress in addresses.Split(new char[1] { ';' }))
            {
                foreach (string address in singleAddress.Split(new char[2] { '[', ']' }))
                {
                    ademail = "";
                    adesc = "";                

                    if (address.Length > 0)
                        if (address.Contains('@'))
                            ademail = address;
                        else
                            adesc = address;

                    if (ademail.Length != 0)
                        add(ademail, adesc);
                }
            }    
        }
        private delegate void AddDelegate(string email, string descr);

        /// <summary>
        /// Seconds; Send multiplies it by 1000 for SmtpClient.
        /// </summary>
        private int timeout = 1;
        public void SetTimeout(int timeout)
        {
            this.timeout = timeout;
        }

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, and the host comes from smtp, so
        /// SetCredentials must run first. The ID is stored in the message header and also returned
        /// to the caller.
        /// </summary>
        public string GenerateMessageID()
        {
            Guid uniqueGuid = Guid.NewGuid();
            string messageID = "<" + uniqueGuid.ToString("N") + "@" + smtp.Host + ">";

            mail.Headers.Add("Message-ID", messageID);

            return messageID;
        }

        public void SetCertificate(string fingerpr)
        {

        }

    }
}
