/*
 * Lets COM clients send, list, download, mark and inspect messages, check NIP values and list
 * divisions through the ws calls, after credentials are set with SetCredentials or SetLogin. Most
 * server operations first call getCurrentDivisionCertificate, which reads the division certificate
 * from Config, checks its validity dates, attaches it as the only client certificate and resets
 * the per-call headers, so each request starts from the same header state. SOAP faults are
 * rewrapped as AdeClientException, and web errors go through transformWebException, which turns
 * HTTP 403 into a specific AdeClientException. Uploads and downloads move data in chunks sized by
 * the Ade.ChunkSize setting, and uploads report progress in parts per million through the
 * MessageProgress event.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Services.Protocols;
using System.Data;

using AdeClient.UserSrv;

namespace AdeClient
{
    /// <summary>Supports client side communication with an ADE server using login/password pair.</summary>
    [Guid("343F478E-B536-31EF-9037-2A0F3E4EA6E8")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IUserEvents))]
    public class CommunicationUser : CommunicationCommon, IUser
    {
        #region event support
        /// <summary>This event is triggered periodically during communication in order to report progress.</summary>
        [method: ComVisible(true)]
        public event MessageProgressEventHandler MessageProgress;
        #endregion

        /// <summary>
        /// Every server call in this class goes through this single field, so headers and client
        /// certificates set by one method stay on it until getCurrentDivisionCertificate resets
        /// them.
        /// </summary>
        private UserSrv.User ws; // web service type created by wsdl.exe

        /// <summary>Constructor.</summary>
        /// <remarks>
        /// After creating a CommunicationUser object it must be initialised using SetCredentials or SetLogin.
        /// </remarks>
        public CommunicationUser() : base()
        {
            ws = new UserSrv.User();
            // Without a cookie container no cookies are kept, so this lets cookies returned by the
            // server, such as any from Login, be sent back on later calls.
            ws.CookieContainer = new CookieContainer();
            // Timeout is in milliseconds, so each call may take up to 200 seconds before it fails
            // with a WebException.
            ws.Timeout = 200 * 1000;
        }

        /// <summary>Sets up the communication parameters.</summary>
        /// <param name="login">ILogin object.</param>
        public void SetLogin(CDNBase.ILogin login)
        {
            SetLogin(login, "");
        }

        /// <summary>Sets the communication credentials.</summary>
        /// <param name="user">User identifier.</param>
        /// <param name="password">Password.</param>
        public void SetCredentials(int user, string password)
        {
            try
            {
                // The server login runs first and the user and password are stored only after it
                // returns, so a failed login leaves the previously stored credentials unchanged.
                ws.Login(user, password, realName());
                this.user = user;
                this.password = password;
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
        }

        /// <summary>Sends a <c>message</c> to specified destination.</summary>
        /// <param name="message">The message that will be sent.</param>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="ArgumentNullException"><c>message</c> cannot be null</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public void SendMessage(IMessage message)
        {
            // The null check sits outside the try block, so the ArgumentNullException reaches the
            // caller as is rather than being wrapped.
            if (message == null)
                throw new ArgumentNullException("message");
            try
            {
                // Ade.ChunkSize has no entry in Config defaults, so when it is unset GetValue
                // returns an empty string, Int32.Parse fails and GetIntValue falls back to 61440
                // bytes.
                int chunkSize = config.GetIntValue("Ade.ChunkSize", 61440); // In pre-UWD versions 4080 bytes of text was uploaded in a SOAP request, so bigger chunks will have the same effect (bulk insert)
                
                // Called before the destination is resolved: it throws if no division certificate
                // is configured, and it clears MessageHeaderValue, so a pdf suffix header from an
                // earlier EmailPdf send cannot carry over into this upload.
                var currentDivisionCert = getCurrentDivisionCertificate();
                // A message without a signing certificate is given the current division's
                // certificate; one that is already set is kept.
                if (message.SignatureCertificate == null || message.SignatureCertificate.Certificate == null)
                {
                    message.SignatureCertificate = new Certificate(currentDivisionCert);
                }

                long id;
               byte[] bytes, checksum;
               // Holds the ids of only those divisions that supplied a certificate, so in the
               // Account case it stays aligned index by index with certs.
               List<int> divisions = new List<int>();
               switch (message.DestinationType)
                {
                case DestinationTypeEnum.Account:
                    DivisionInfo[] asp = ws.GetAccountDivisions(message.Destination);
                    // An account with no divisions fails with error 33728, the same code used when
                    // a single division lacks a certificate.
                    if (asp.Length == 0)
                    {
                        throw new AdeClientException(33728, "", null);
                    }
                    List<ICertificate> certs = new List<ICertificate>();
                    foreach (DivisionInfo di in asp)
                    {
                        // Null entries and entries with empty certificate text are skipped, so
                        // those divisions become neither encryption targets nor upload recipients.
                        if (di != null && di.Certificate != null && di.Certificate != "")
                        {
                            certs.Add(new Certificate(di.Certificate));
                            divisions.Add(di.Id);
                        }
                    }
                    message.EncryptionCertificates = certs.ToArray();
                    // The returned session id ties together every AppendChunk call and the final
                    // EndMessage below.
                    id = ws.StartMessageToDivisions(divisions.ToArray()); // start multi-target upload session
                    break;
                case DestinationTypeEnum.Division:
                    DivisionInfo di2 = ws.GetDivision(message.Destination);
                    // The Division case throws unless the division exists and has certificate
                    // text, so it always starts a session with exactly one recipient.
                    if (di2 == null || di2.Certificate == null || di2.Certificate == "")
                    {
                        throw new AdeClientException(33728, "", null);
                    }
                    message.EncryptionCertificates = new Certificate[] { new Certificate(di2.Certificate) }; 
                    divisions.Add(di2.Id);
                    id = ws.StartMessageToDivisions(divisions.ToArray()); // start multi-target upload session
                    break;
                // Both e-mail kinds start a session for an address instead of divisions, and no
                // encryption certificates are assigned here, so the message keeps whatever it
                // already holds.
                case DestinationTypeEnum.Email:
                case DestinationTypeEnum.EmailPdf:
                    id = ws.StartMessageToEmail(message.DestinationAddress);          // start e-mail multi-target upload session
                    break;
                default:
                    // Any other destination type fails before any session is started or data is
                    // sent.
                    throw new AdeClientException(33730, "", null);
                }
                Console.WriteLine(id);

                // The XML is sent as UTF-8, so the offsets, progress values and checksum below
                // count bytes, not characters.
                bytes = Encoding.UTF8.GetBytes(message.XML);

                // Example: 150000 bytes with chunkSize 61440 are sent at offsets 0, 61440 and
                // 122880 with lengths 61440, 61440 and 27120, reporting 0, 409600 and 819200 ppm,
                // or half of those for EmailPdf, which keeps the upper half for the PDF.
                for (long pos = 0; pos < bytes.Length; pos += chunkSize)            // send the actual xml payload
                {
                    /* Reports tranfer progress to interested client
                     */
                    if (message.DestinationType == DestinationTypeEnum.EmailPdf)
                        mp(500000 * pos / bytes.Length);                            // send part of xml
                    else
                        mp(1000000 * pos / bytes.Length);

                    // Only the last chunk is shorter than chunkSize, because Math.Min trims it to
                    // the bytes that remain.
                    long len = Math.Min(bytes.Length - pos, chunkSize); // current chunk length
                    byte[] chunk = new byte[len];
                    for (int i = 0; i < len; i++)
                    {
                        chunk[i] = bytes[pos + i];
                    }
                    // The byte offset travels with each chunk, so the server receives each chunk's
                    // position within the payload explicitly.
                    ws.AppendChunk(id, pos, chunk);
                }

                // The checksum covers only the XML bytes; the PDF bytes appended afterwards are
                // not part of it.
                checksum = MD5.Create().ComputeHash(bytes);

                if (message.DestinationType == DestinationTypeEnum.EmailPdf)        // send PDF
                {
                    MessageHeader mh = new MessageHeader();
                    mh.Suffix = "pdf";
                    // The pdf suffix header is set before the PDF chunks, and the PDF offsets
                    // restart at 0 under the same session id, so these chunks go out with this
                    // header while the XML chunks went out without it.
                    ws.MessageHeaderValue = mh;
                    // AccountingData is expected to hold the PDF as base64 text; it is decoded to
                    // raw bytes before chunking.
                    bytes = Convert.FromBase64String(message.AccountingData);

                    for (long pos = 0; pos < bytes.Length; pos += chunkSize)            
                    {
                        // Maps PDF progress onto the 500000 to 1000000 ppm range that follows the
                        // XML half; with 100000 PDF bytes the first chunk reports 500000 and the
                        // second 807200.
                        mp(500000 + 500000 * pos / bytes.Length); 
                        long len = Math.Min(bytes.Length - pos, chunkSize); 
                        byte[] chunk = new byte[len];
                        for (int i = 0; i < len; i++)
                        {
                            chunk[i] = bytes[pos + i];
                        }
                        ws.AppendChunk(id, pos, chunk);
                    }

                    // Cleared again so later calls on ws do not carry the pdf suffix.
                    ws.MessageHeaderValue = null;
                }

                // Reports 1000000 before closing, so subscribers see completion even when the
                // payload was empty and neither loop ran.
                mp(1000000);                                                        // 100%
                ws.EndMessage(id, checksum);
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
            catch (WebException e)
            {
                // A 403 response becomes AdeClientException 33744; any other WebException is
                // rethrown from inside transformWebException.
                transformWebException(e);
                throw;
            }
        }

        /// <summary>
        /// Raises MessageProgress with a value in parts per million, where 1000000 means complete;
        /// the callers above always pass values within range because each offset is smaller than
        /// the payload length. An OutOfMemoryException from a handler becomes a COMException with
        /// the E_ABORT code, while other handler exceptions propagate and abort the send.
        /// </summary>
        private void mp(long ppm)
        {
            if (ppm < 0 || ppm > 1000000)
                throw new ArgumentException("ppm should be between 0 and 1000000 inclusive and not " + ppm, "ppm");
            try
            {
                // With no subscribers nothing is raised and the upload continues.
                if (MessageProgress != null)
                    MessageProgress(this, new MessageProgressEventArgs((int)ppm, Direction.Outgoing));
            }
            catch (OutOfMemoryException)
            {
                throw new COMException(AdeClientException.BaseTools.GetErrorMessage(-2147122236 /* Application not ready to process request */, ""), -2147467260 /*E_ABORT*/);
            }
        }

        /// <summary>
        /// Translates each known flag on its own, so combinations carry over. Example: Delivered |
        /// Rejected becomes MessageStatus.Delivered | MessageStatus.Rejected, while a value with
        /// none of these bits set gives MessageStatus.None.
        /// </summary>
        private MessageStatus internalizeStatus(Status statusin)
        {
            MessageStatus ms = MessageStatus.None;
            if ((statusin & Status.Delivered) == Status.Delivered)
                ms |= MessageStatus.Delivered;
            if ((statusin & Status.NotYetDelivered) == Status.NotYetDelivered)
                ms |= MessageStatus.NotYetDelivered;
            if ((statusin & Status.PartiallyDelivered) == Status.PartiallyDelivered)
                ms |= MessageStatus.PartiallyDelivered;
            if ((statusin & Status.TimedOut) == Status.TimedOut)
                ms |= MessageStatus.TimedOut;
            if ((statusin & Status.Deleted) == Status.Deleted)
                ms |= MessageStatus.Deleted;
            if ((statusin & Status.Rejected) == Status.Rejected)
                ms |= MessageStatus.Rejected;
            return ms;
        }

        /// <summary>
        /// Works like internalizeStatus: Incoming | Outgoing maps to both MessageDirection flags,
        /// and no matching bits gives MessageDirection.None.
        /// </summary>
        private MessageDirection internalizeDirection(Direction dirin)
        {
            MessageDirection md = MessageDirection.None;
            if ((dirin & Direction.Incoming) == Direction.Incoming)
                md |= MessageDirection.Incoming;
            if ((dirin & Direction.Outgoing) == Direction.Outgoing)
                md |= MessageDirection.Outgoing;
            return md;
        }

        /// <summary>List messages matching query.</summary>
        /// <param name="direction">Choose incoming/outgoing or both [default = both].</param>
        /// <param name="status">Filter messages by status. Choose subset or all [default = all] of:
        /// none, delivered, not yet delivered, partially delivered, timed out, deleted.</param>
        /// <returns><c>IMessageInformation[]</c></returns>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public IMessageInformation[] ListMessages(Direction direction, Status status)
        {
            try
            {
                // Called for its side effects, which include clearing
                // OriginatingDivisionHeaderValue before the branch below may set it again for this
                // request.
                getCurrentDivisionCertificate();
                List<IMessageInformation> response = new List<IMessageInformation>();
                OP_IMPEXPLib.KonfiguracjaBaz konf = (OP_IMPEXPLib.KonfiguracjaBaz) session.CreateObject("{BE01AF2C-DBB6-4D2A-A6D8-1449EFFA0992}", null);
                // The database configuration entry is looked up by a key built from the current
                // firm's ID, so the login must be set before listing.
                OP_IMPEXPLib.KonfBazy konfBazy = (OP_IMPEXPLib.KonfBazy) konf["UKn_BazID=" + login.Firm.ID.ToString()];
                // A positive TypWymiany fills the originating division header from OddzialID and
                // PartnerID; otherwise the header stays null from the reset above.
                if (konfBazy.TypWymiany > 0) // multichannel serverspace
                {
                    ws.OriginatingDivisionHeaderValue = new OriginatingDivisionHeader();
                    ws.OriginatingDivisionHeaderValue.DivisionSymbol = konfBazy.OddzialID;
                    ws.OriginatingDivisionHeaderValue.AccountId = konfBazy.PartnerID;
                }
                var aload = ws.ListMessages(internalizeDirection(direction), internalizeStatus(status));
                foreach (MessageInfo mi in aload)
                {
                    response.Add(new MessageInformation(mi));
                }
                return response.ToArray();
            }
            catch (SoapException e)
            {
                var ace = new AdeClientException(e);
                // A ParameterIncorrect fault is treated as an empty result rather than an error,
                // so GetMessages and GetMessagesDT also return empty in that case.
                if (ace.Type == "ParameterIncorrect")
                {
                    return new MessageInformation[0];
                }
                else
                {
                    throw ace;
                }
             }
            catch (WebException e)
            {
                transformWebException(e);
                throw;
            }
        }

        /// <summary>
        /// Never returns normally: a 403 response becomes AdeClientException 33744 with the
        /// original as inner exception, and anything else is rethrown.
        /// </summary>
        private static void transformWebException(WebException e)
        {
            if (e.Response is HttpWebResponse && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Forbidden)
                throw (new AdeClientException(33744, "", e));
            throw e;
        }

        /// <summary>Receive a message.</summary>
        /// <param name="Id">Message identifier from ListMessages.</param>
        /// <returns><c>IMessage</c></returns>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public IMessage ReceiveMessage(long Id)
        {
            try
            {
                int chunkSize = config.GetIntValue("Ade.ChunkSize", 61440); // In pre-UWD versions 4080 bytes of text was uploaded in a SOAP request, so bigger chunks will have the same effect (bulk insert)
                // The certificate is loaded and the per-call headers are reset by
                // getCurrentDivisionCertificate.
                X509Certificate2 x509 = getCurrentDivisionCertificate();
                // The message information gives the total Size used to size the buffer and the
                // Type that decides which object is built.
                MessageInfo mi = ws.GetMessageInformation(Id);

                byte[] bytes = new byte[mi.Size];

                // Example: Size 100000 with chunkSize 61440 requests 61440 bytes at offset 0, then
                // 38560 at offset 61440, each copied into the buffer at its own offset.
                for (int pos = 0; pos < mi.Size; pos += chunkSize)
                {
                    byte[] chunk = ws.GetChunk(Id, pos, (int)Math.Min(chunkSize, mi.Size - pos));
                    chunk.CopyTo(bytes, pos);
                }

                IMessage m;
                // Only ACCOUNTING messages get the current division's certificate as signature
                // certificate; INVOICE messages get none, and any other type fails with 33745
                // after the data has already been downloaded.
                if (mi.Type == "ACCOUNTING")
                {
                    m = new Message();
                    m.SignatureCertificate = new Certificate(x509);
                    m.XML = System.Text.Encoding.UTF8.GetString(bytes);
                }
                else if (mi.Type == "INVOICE")
                {
                    m = new Invoice();
                    m.XML = System.Text.Encoding.UTF8.GetString(bytes);
                }
                else
                {
                    throw new AdeClientException(33745, "", null); // Unknown message type
                }
                return m;
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
            catch (WebException e)
            {
                transformWebException(e);
                throw;
            }
        }

        /// <summary>Get messages in a CDN format.</summary>
        /// <param name="direction">Choose incoming/outgoing or both [default = both]</param>
        /// <param name="status">Filter messages by status. Choose subset or all [default = all] of: none, delivered, not yet delivered, partially delivered, timed out, deleted.</param>
        /// <returns><c>IConstCollection</c></returns>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public CDNBase.IConstCollection GetMessages(Direction direction, Status status)
        {
            // Builds on ListMessages, so its filters, headers and empty result for
            // ParameterIncorrect apply here as well.
            return ConvertToCollection(ListMessages(direction, status));
        }

        /// <summary>Get messages from local database.</summary>
        /// <param name="direction">Choose incoming/outgoing or both [default = both]</param>
        /// <param name="status">Filter messages by status. Choose subset or all [default = all] of: none, delivered, not yet delivered, partially delivered, timed out, deleted.</param>
        /// <returns><c>IConstCollection</c></returns>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public DataTable GetMessagesDT(Direction direction, Status status)
        {
            // Same listing as GetMessages, converted to a DataTable instead of a collection.
            return ConvertToDT(ListMessages(direction, status));
        }

        /// <summary>
        /// Prepares ws for a call that must be authenticated with the current division certificate
        /// and returns that certificate for callers that need it. An unset setting fails with 33746
        /// and an unparsable certificate with 33747, before ws is changed.
        /// </summary>
        private X509Certificate2 getCurrentDivisionCertificate()
        {
            // The key is read through Config, so a suffix set there is appended for the database
            // lookup.
            string der = config.GetValue("ADE.CurrentDivision.Certificate");
            if (string.IsNullOrEmpty(der))
            {
                throw new AdeClientException(33746, "", null);
            }
            X509Certificate2 x509 = null;
            byte[] cert = System.Convert.FromBase64String(der);
            try
            {
                // The certificate bytes are loaded with an empty password; any failure is wrapped
                // as AdeClientException 33747 with the cause kept as inner exception.
                x509 = new X509Certificate2(cert, "");
            }
            catch (Exception ex)
            {
                throw new AdeClientException(33747, "", ex);
            }
            // The validity dates are checked before the certificate is attached, so an expired
            // certificate never reaches ws.
            CheckValidityPeriod(x509);
            // Clearing first keeps exactly one client certificate attached, even after repeated
            // calls.
            ws.ClientCertificates.Clear();
            ws.ClientCertificates.Add(x509);
            // A new operator header is built on every call, named with the current result of
            // realName().
            ws.OperatorHeaderValue = new OperatorHeader();
            ws.OperatorHeaderValue.Name = realName();
            // Both optional headers are reset so each operation starts without leftovers; callers
            // that need them, such as SendMessage and ListMessages, set them after this call.
            ws.MessageHeaderValue = null;
            ws.OriginatingDivisionHeaderValue = null;
            return x509;
        }

        /// <summary>
        /// Compares local time with NotBefore and NotAfter and throws outside that range. The
        /// exception text joins two localized messages, the second receiving the three dates as
        /// %notBefore%=, %notAfter%= and %nowDt%= pairs.
        /// </summary>
        private static void CheckValidityPeriod(X509Certificate2 x509)
        {
            DateTime notAfter = x509.NotAfter;
            DateTime notBefore = x509.NotBefore;
            DateTime nowDt = DateTime.Now;
            if (nowDt > notAfter || nowDt < notBefore)
            {
                AdeClientException e = new AdeClientException(
                    AdeClientException.BaseTools.GetErrorMessage(-2147122220 /* Invalid certificate */, "")
                    + AdeClientException.BaseTools.GetErrorMessage(-2147122219 /* Certificate validity period */, "%notBefore%=" + notBefore.ToString()
                    + "%notAfter%=" + notAfter.ToString() + "%nowDt%=" + nowDt.ToString()));
                throw e;
            }
        }

        /// <summary>
        /// Shares the certificate setup and exception wrapping of the public operations for the
        /// division lookup used by GetDivisions.
        /// </summary>
        private DivisionInfo[] GetDivisionsHelper(int accountId)
        {
            try
            {
                getCurrentDivisionCertificate();
                return ws.GetAccountDivisions(accountId);
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
            catch (WebException e)
            {
                transformWebException(e);
                throw;
            }

        }

        /// <summary>
        /// GetDivisions
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public CDNBase.IConstCollection GetDivisions(int accountId)
        {
            // Columns LP and Symbol with item name SimpleDivision define the shape of each entry
            // added below.
            CDNLib.IMatrix matrix = new CDNLib.MatrixClass();
            matrix.AddColumn("LP");
            matrix.AddColumn("Symbol");
            matrix.ItemName = "SimpleDivision";

            // The matrix is attached before any AddNew call so that new items get its columns.
            CDNBase.IConstCollection res = (CDNBase.IConstCollection)session.CreateObject("{D50D21AC-A42F-42F7-A2AD-08B9E973D994}", null);
            res.Matrix = (CDNLib.Matrix)matrix;

            DivisionInfo[] divisions = GetDivisionsHelper(accountId);
            foreach (DivisionInfo divisionInfo in divisions)
            {
                Object item;
                item = res.AddNew();
                // LP holds the division Id from the server, not a running position as in
                // GetMessageDetails.
                setProperty(item, "LP", divisionInfo.Id);
                setProperty(item, "Symbol", divisionInfo.Symbol);
            }
            return res;
        }

        /// <summary>Marks the message with given id as received.</summary>
        /// <param name="Id">Message identifier.</param>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public void MarkMessageReceived(long Id)
        {
            try
            {
                getCurrentDivisionCertificate();
                ws.MarkMessageReceived(Id);
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
            catch (WebException e)
            {
                transformWebException(e);
                throw;
            }
        }

        /// <summary>Marks the message with given id as deleted.</summary>
        /// <param name="Id">Message identifier.</param>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public void MarkMessageDeleted(int Id)
        {
            try
            {
                getCurrentDivisionCertificate();
                ws.MarkMessageDeleted(Id);
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
            catch (WebException e)
            {
                transformWebException(e);
                throw;
            }

        }

        /// <summary>Returns reception details of the specified message.</summary>
        /// <param name="Id">Message identifier.</param>
        /// <returns><c>IConstCollection</c></returns>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public CDNBase.IConstCollection GetMessageDetails(int Id)
        {
            try
            {
                getCurrentDivisionCertificate();
                CDNLib.IMatrix matrix = new CDNLib.MatrixClass();
                matrix.AddColumn("LP");
                matrix.AddColumn("Receiver");
                matrix.AddColumn("Date");
                matrix.AddColumn("Operator");
                matrix.AddColumn("OperationType");
                matrix.ItemName = "ADEPackageDetails";

                CDNBase.IConstCollection res = (CDNBase.IConstCollection)session.CreateObject("{D50D21AC-A42F-42F7-A2AD-08B9E973D994}", null);
                res.Matrix = (CDNLib.Matrix)matrix;

                // Counts rows so LP runs 1, 2, 3 in server order.
                int lp = 0;
                foreach (MessageReceptionItem mri in ws.GetMessageReceptionStatus(Id))
                {
                    lp++;
                    object item = res.AddNew();
                    setProperty(item, "LP", lp);
                    setProperty(item, "Receiver", mri.DivisionSymbol);
                    // A DateTime.MinValue date is shown as empty text instead of a formatted
                    // minimum date.
                    if (DateTime.MinValue == mri.Date)
                    {
                        setProperty(item, "Date", "");
                    }
                    else
                    {
                        setProperty(item, "Date", mri.Date.ToString());
                    }
                    setProperty(item, "Operator", mri.Operator);

                    string yuck = "";
                    // Matches single values only, so PartiallyDelivered, None and combined flags
                    // all take the default text.
                    switch (mri.Status)
                    {
                        case MessageStatus.Deleted:      yuck = AdeClientException.BaseTools.GetErrorMessage(-2147122217, ""); break;
                        case MessageStatus.Delivered:    yuck = AdeClientException.BaseTools.GetErrorMessage(-2147122216, ""); break;
                        case MessageStatus.NotYetDelivered : yuck = AdeClientException.BaseTools.GetErrorMessage(-2147122215, ""); break;
                        case MessageStatus.TimedOut :    yuck = AdeClientException.BaseTools.GetErrorMessage(-2147122214, ""); break;
                        case MessageStatus.Rejected :    yuck = AdeClientException.BaseTools.GetErrorMessage(-2147122213, ""); break;
                        default :                        yuck = AdeClientException.BaseTools.GetErrorMessage(-2147122212, ""); break;
                    }
                    setProperty(item, "OperationType", yuck);

                }

                return res;
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
            catch (WebException e)
            {
                transformWebException(e);
                throw;
            }
        }

        /// <summary>
        /// Queries polish register for nip.
        /// </summary>
        /// <param name="nip"></param>
        /// <param name="Id"></param>
        /// <param name="division"></param>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        /// <returns></returns>
        [ComVisible(true)]
        public bool CheckNIP(string nip, long Id, string division)
        {
            try
            {
                // Runs before the format check, so a missing or expired certificate is reported
                // before a malformed NIP.
                getCurrentDivisionCertificate();
                // Spaces and hyphens are removed first; for example "123-456-78-90" becomes
                // "1234567890".
                nip = nip.Replace(" ", "");
                nip = nip.Replace("-", "");
                // After stripping, exactly ten ASCII digits are required; anything else fails with
                // 33750 without contacting the server.
                if (!System.Text.RegularExpressions.Regex.IsMatch(nip, "^[0-9]{10}$"))
                {
                    throw new AdeClientException(33750, "", null);
                }
                return ws.CheckNIP(nip, Id, division);
            }
            catch (SoapException e)
            {
                throw (new AdeClientException(e));
            }
            catch (WebException e)
            {
                transformWebException(e);
                throw;
            }
        }

        /// <summary>
        /// Shows received message in browser.
        /// </summary>
        /// <param name="Id"></param>
        /// <exception cref="AdeClientException">An error occured.</exception>
        /// <exception cref="COMException">Application does not respond</exception>
        [ComVisible(true)]
        public void ShowDocument(int Id)
        {
             // Downloads the whole message through ReceiveMessage, with the int Id widened to
             // long, so unknown message types throw before anything is shown.
             ReceiveMessage(Id).ShowDocument();
        }
    }
}
