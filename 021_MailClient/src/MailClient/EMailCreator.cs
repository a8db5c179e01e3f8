/*
 * Collects the sender, recipients, subject, body, attachments and threading headers through setter
 * methods, and CreateEmail turns them into a LumiSoft Mail_Message. The MIME tree comes from
 * Create_innermsg, which chooses bare text, multipart/alternative, multipart/related or
 * multipart/mixed. The choice depends on the body type and on the two attachment lists. After
 * SetCertificate has been called, that tree is serialized and signed, and the message becomes
 * multipart/signed: the content is the first part and an smime.p7s signature is the second.
 * Signing goes either through the RDPFile component or through SecureBlackbox, using a certificate
 * taken from the current user's personal store by thumbprint.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using LumiSoft.Net.Mail;
using LumiSoft.Net.MIME;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Security.Cryptography;
using MailClient.Properties;
using SBCustomCertStorage;
using SBMessages;
using System.IO;
using SBWinCertStorage;
using SBX509;
using SBUtils;

namespace MailClient
{
    class EMailCreator
    {
        /// <summary>
        /// Error code carried by every COMException thrown from the signing path, whichever signing
        /// backend failed.
        /// </summary>
        private const int SignatureErrorCode = -2147121189;
        /// <summary>
        /// Assigned to TElMessageSigner.HashAlgorithm. The micalg parameter written in CreateEmail
        /// says sha-256, so the two values must be kept in agreement.
        /// </summary>
        private const int HashAlgorithmSha256 = 28932;

        /// <summary>
        /// Used only as the domain part of the id built by GenerateMessageID.
        /// </summary>
        private string smtpHost = "";

        private bool isHtmlBody;
        /// <summary>
        /// Certificate thumbprint set by SetCertificate. It is looked up in the CurrentUser
        /// personal store, or passed straight to RDPFile when isCiv is set.
        /// </summary>
        private string thumbfingerpr = "";

        private string body = "";
        
        private LumiSoft.Net.Mail.Mail_t_MailboxList fromAddress = new LumiSoft.Net.Mail.Mail_t_MailboxList();
        private Mail_t_AddressList toAdress = new Mail_t_AddressList();
        private Mail_t_AddressList ccAddress = new Mail_t_AddressList();
        private Mail_t_AddressList bccAdress = new Mail_t_AddressList();
        private bool isSigned;
        private List<EMailCreatorAttachement> attachements = new List<EMailCreatorAttachement>();
        private List<EMailCreatorAttachement> attachementsInline = new List<EMailCreatorAttachement>();

        /// <summary>
        /// Holds only In-Reply-To and References; CreateEmail copies each of them when it is
        /// present.
        /// </summary>
        private Dictionary<string, string> headers = new Dictionary<string, string>();
        private string messageId="";
        private Mail_t_AddressList replyTo = new Mail_t_AddressList();

        private Mail_t_MailboxList dispositionNotificationTo = new Mail_t_MailboxList();
        private System.Net.Mail.MailPriority priority;
        /// <summary>
        /// Fixed at construction. When true, CreateSignatureSBB signs through RDPFile and never
        /// touches SecureBlackbox or SelectCertificate.
        /// </summary>
        private bool isCiv;
        private string subject = "";
        public EMailCreator(string smtpHost, bool isCiv)
        {
            this.smtpHost = smtpHost;
            this.isCiv = isCiv;
        }
        public LumiSoft.Net.Mail.Mail_t_AddressList ToAdress
        {
            get { return toAdress; }
            set { toAdress = value; }
        }

        public LumiSoft.Net.Mail.Mail_t_AddressList CcAddress
        {
            get { return ccAddress; }
            set { ccAddress = value; }
        }

        public LumiSoft.Net.Mail.Mail_t_AddressList BccAdress
        {
            get { return bccAdress; }
            set { bccAdress = value; }
        }

        /// <summary>
        /// Builds a new message from the current state on each call. Date is stamped at call time.
        /// MessageID is whatever GenerateMessageID last produced, so call GenerateMessageID first
        /// if an id is wanted.
        /// </summary>
        public Mail_Message CreateEmail()
        {
            Mail_Message message = new Mail_Message();

            // Set message headers
            message.MimeVersion = "1.0";
            message.MessageID = messageId;
            if (headers.ContainsKey("In-Reply-To") == true)
            {
                message.InReplyTo = headers["In-Reply-To"];
            }
            message.ReplyTo = replyTo;
            if (headers.ContainsKey("References") == true)
            {
                message.References = headers["References"];
            }
            message.DispositionNotificationTo = dispositionNotificationTo;
            message.Date = DateTime.Now;
            message.From = fromAddress;
            message.To = toAdress;
            message.Cc = ccAddress;
            message.Subject = subject;

            // Normal, and any value other than Low or High, leaves Importance null.
            switch (priority)
            {
                case System.Net.Mail.MailPriority.Low: message.Importance = "low"; break;
                case System.Net.Mail.MailPriority.High: message.Importance = "high"; break;
                default: message.Importance = null; break;
            }

            //Message body
            if (!isSigned)
            {

                MIME_b body = Create_innermsg();
                // Only a bare text/plain body (plain text without attachments) gets
                // quoted-printable at message level; multipart bodies carry encodings on their own
                // parts.
                if (body is MIME_b_Text)
                {
                    message.ContentTransferEncoding = LumiSoft.Net.MIME.MIME_TransferEncodings.QuotedPrintable;
                }
                message.Body = body;
            }
            else
            {
                //Create main multipart/signed 
                MIME_b_MultipartSigned multiPartSigned = new MIME_b_MultipartSigned
                    (
                        new MIME_h_ContentType(MIME_MediaTypes.Multipart.signed)
                            {
                                Parameters =
                                    {
                                        ["protocol"] = "application/pkcs7-signature", ["micalg"] = "sha-256"
                                    },
                                Param_Boundary = System.Guid.NewGuid().ToString().Replace('-', '.')
                            }
                    );
                // The multipart/signed body is attached first and filled afterwards. Its
                // Guid-based boundary differs from the inner ones.
                message.Body = multiPartSigned;

                // This entity is exactly what gets signed. Its headers and body must be complete
                // before CreateSignatureSBB serializes it, and must not change afterwards, or the
                // signature will not match the transmitted part.
                MIME_Entity entity_msg = new MIME_Entity();

                MIME_b innerMsg = Create_innermsg();
                entity_msg.Body = innerMsg;

                if (innerMsg is MIME_b_Text)
                {
                    entity_msg.ContentTransferEncoding = LumiSoft.Net.MIME.MIME_TransferEncodings.QuotedPrintable;
                }

                multiPartSigned.BodyParts.Add(entity_msg);

                //Sign our entity data and attach it.
                byte[] signedData = CreateSignatureSBB(entity_msg);

                // The signature bytes go into a stream rewound to 0, so CreateAttachmentPkcs7
                // reads them from the start and reports the full length.
                MemoryStream ms = new MemoryStream();
                ms.Write(signedData, 0, signedData.Length);
                ms.Position = 0;
                
                multiPartSigned.BodyParts.Add(CreateAttachmentPkcs7(ms));
            }

            return message;
        }

        
        /// <summary>
        /// Process-wide flag, so later calls to Init skip setting the license key again.
        /// </summary>
        private static bool intialized = false;

        /// <summary>
        /// Must run before any SecureBlackbox store or signer is created; CreateSignatureSBB calls
        /// it right before doing so.
        /// </summary>
        private static void Init()
        {
            if (!intialized)
            {
                SBUtils.__Global.SetLicenseKey("YOUR_SECUREBLACKBOX_LICENSE_KEY");
                intialized = true;
            }
        }

        /// <summary>
        /// Serializes the entity as UTF-8 with Q encoded words and returns signature bytes over
        /// exactly those bytes. With isCiv, RDPFile signs using the thumbprint, and any failure is
        /// rethrown as a COMException with SignatureErrorCode. Otherwise SecureBlackbox signs with
        /// the certificate from SelectCertificate and includes that certificate and its chain.
        /// </summary>
        private byte[] CreateSignatureSBB(MIME_Entity entity_msg)
        {
            //Serialize entity to memory stream
            using (var ms = new MemoryStream())
            {
                LumiSoft.Net.MIME.MIME_Encoding_EncodedWord mime_encoding_encodedWord = new LumiSoft.Net.MIME.MIME_Encoding_EncodedWord(LumiSoft.Net.MIME.MIME_EncodedWordEncoding.Q, Encoding.UTF8);
                entity_msg.ToStream(ms, mime_encoding_encodedWord, Encoding.UTF8);
                // Rewound because ToStream leaves the position at the end, and the signer reads
                // from the current position.
                ms.Position = 0;

                if (isCiv)
                {
                    var rdp = new RDPFileLib.RDPFile();
                    try
                    {
                        return rdp.SignPkcs7(ms.ToArray(), thumbfingerpr);
                    }
                    catch (Exception ex)
                    {
                        throw new COMException(ex.Message, SignatureErrorCode);
                    }
                }
                    
                Init();

                // Sign file with msgSigner
                TElMemoryCertStorage memStore = new TElMemoryCertStorage();
                // Throws before anything is signed if no thumbprint is configured, or if the
                // certificate cannot be found or lacks a private key.
                var x509 = SelectCertificate();

                memStore.Clear();
                // The memory store holds only this certificate, so it is the one the signer uses.
                memStore.Add(x509, true);

                TElMessageSigner msgSigner = new TElMessageSigner();
                msgSigner.CertStorage = memStore;
                // The signing time is recorded in UTC.
                msgSigner.SigningTime = DateTime.UtcNow;
                msgSigner.HashAlgorithm = HashAlgorithmSha256;
                msgSigner.IncludeCertificates = true;
                msgSigner.IncludeChain = true;

                using (var msg = new MemoryStream())
                {
                    // Signs ms.Length bytes of ms into msg. A non-zero result becomes a
                    // COMException whose text includes that code.
                    int result = msgSigner.Sign(ms, msg, true, ms.Length);

                    // Check for errors
                    if (result != 0)
                    {
                        throw new COMException(string.Format(Resources.Komponent_podpisu_zwrócił_błąd_0, result), SignatureErrorCode);
                    }

                    var signMsg = msg.ToArray();
                    // A zero result with no output is also treated as a failure.
                    if (signMsg.Length == 0)
                    {
                        throw new COMException(Resources.Komponent_podpisu_zwrócił_pustą_wiadomość, SignatureErrorCode);
                    }

                    return signMsg;
                }
            }
           
        }

        /// <summary>
        /// Finds the certificate with the configured thumbprint through X509Store and requires that
        /// it has a private key. It then looks for the byte-identical certificate in
        /// SecureBlackbox's view of the same MY store, so the signer receives an object of its own
        /// type. Finally it checks that this object can sign.
        /// </summary>
        private TElX509Certificate SelectCertificate()
        {
            if (thumbfingerpr.Length == 0)
            {
                throw new Exception(Resources.EmailCreator_WKonfiguracjiNieWybranoCertyfikatu);
            }

            var cert = new TElX509Certificate();

            var certs = new TElWinCertStorage();
            certs.SystemStores.BeginUpdate();
            try
            {
                certs.SystemStores.Clear();
                // Restricts the SecureBlackbox store to the personal store MY, the same store
                // opened below through StoreName.My.
                certs.SystemStores.Add("MY");
            }
            finally
            {
                certs.SystemStores.EndUpdate();
            }

            X509Certificate2 systemCert;
            var certStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                certStore.Open(OpenFlags.ReadOnly);

                // Exact thumbprint match. The false argument returns matching certificates
                // regardless of validity, so an expired certificate is still found.
                var certificates = certStore.Certificates.Find(X509FindType.FindByThumbprint, thumbfingerpr, false);
                if (certificates.Count == 0)
                {
                    throw new Exception(string.Format(Resources.EmailCreator_NaKomputerzeNieZnalezionoCertyfikatu, thumbfingerpr));
                }
                // If several certificates match, the first one is used.
                systemCert = certificates[0];
            }
            finally
            {
                certStore.Close();
            }

            if (!systemCert.HasPrivateKey)
            {
                throw new Exception(Resources.EmailCreator_PodpisywanieWyslanejWiadomosciNiePowiodloSie);
            }

            bool flag = true;

            // Compares the raw encoding of each candidate with the system certificate byte by
            // byte, and only for candidates of equal length. The first identical candidate becomes
            // cert.
            for (int i = 0; i < certs.Count; i++)
            {
                flag = true;
                byte[] buffer = certs.get_Certificates(i).CertificateBinary;

                if (buffer.Length == systemCert.RawData.Length)
                {
                    for (int j = 0; j < systemCert.RawData.Length; j++)
                    {
                        if (systemCert.RawData[j] != buffer[j])
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        cert = certs.get_Certificates(i);
                        break;
                    }
                }
            }
            if (!flag)
            {
                throw new ApplicationException(Resources.EmailCreator_NieMoznaZaladowacCertyfikatu + systemCert.IssuerName.Name);
            }
            // The matched certificate must report both signing capability and an available private
            // key.
            if (!cert.CanSign || !cert.PrivateKeyExists)
            {
                throw new ApplicationException(Resources.EmailCreator_NieprawidlowyCertyfikatPodpisu);
            }
            return cert;
        }
        
        /// <summary>
        /// Plain text without attachments is returned as bare text/plain. Plain text with
        /// attachments becomes multipart/mixed with the text first. HTML with no attachments of
        /// either kind becomes multipart/alternative, holding a fixed resource notice and the HTML.
        /// With inline resources, the HTML goes into multipart/related followed by those resources;
        /// that part is returned alone when there are no regular attachments. Regular attachments
        /// are appended last inside multipart/mixed. Inline resources are used only for HTML
        /// bodies.
        /// </summary>
        private MIME_b Create_innermsg()
        {
            MIME_h_ContentType h_ContentType = new MIME_h_ContentType(MIME_MediaTypes.Multipart.mixed);
            // Dashes become dots, so 3f2504e0-4f89-11d3-... gives 3f2504e0.4f89.11d3.... Each
            // multipart draws its own Guid, so nested boundaries differ.
            h_ContentType.Param_Boundary = System.Guid.NewGuid().ToString().Replace('-', '.');
            MIME_b_MultipartMixed multipartMixed = new MIME_b_MultipartMixed(h_ContentType);

            //Mixed body with plain text view if attachments.
            if (!isHtmlBody)
            {
                MIME_Entity plainTextBody = new MIME_Entity();
                MIME_b_Text plainText = new MIME_b_Text(MIME_MediaTypes.Text.plain);
                plainTextBody.Body = plainText;
                plainText.SetText(MIME_TransferEncodings.QuotedPrintable, Encoding.UTF8, body);
                if (attachements.Count == 0)//text message
                {
                    // Returned without the mixed container; CreateEmail then sets quoted-printable
                    // on the enclosing entity.
                    return plainText;
                }
                multipartMixed.BodyParts.Add(plainTextBody);
            }
            else//alternative body with plain and html views
            {
                MIME_Entity htmlBody = new MIME_Entity();
                MIME_h_ContentType h_ContentTypeAlternative = new MIME_h_ContentType(MIME_MediaTypes.Multipart.alternative);
                h_ContentTypeAlternative.Param_Boundary = Guid.NewGuid().ToString().Replace('-', '.');
                MIME_b_MultipartAlternative multipartAlternative = new MIME_b_MultipartAlternative(h_ContentTypeAlternative);

                MIME_Entity plainTextBody = new MIME_Entity();
                MIME_b_Text bodyPlainText = new MIME_b_Text(MIME_MediaTypes.Text.plain);
                plainTextBody.Body = bodyPlainText;
                // The plain-text alternative is a fixed notice from the resources, not a
                // conversion of the HTML body.
                bodyPlainText.SetText(MIME_TransferEncodings.QuotedPrintable, Encoding.UTF8, Resources.EmailCreator_NieMoznaWyswietlicWiadomosci);

                multipartAlternative.BodyParts.Add(plainTextBody);

                htmlBody.Body = multipartAlternative;

                MIME_Entity htmlTextBody = new MIME_Entity();
                MIME_b_Text bodyHtmlText = new MIME_b_Text(MIME_MediaTypes.Text.html);
                htmlTextBody.Body = bodyHtmlText;
                bodyHtmlText.SetText(MIME_TransferEncodings.QuotedPrintable, Encoding.UTF8, body);

                if (attachements.Count == 0  && attachementsInline.Count==0)//message without attachments and inline attachments
                {
                    multipartAlternative.BodyParts.Add(htmlTextBody);
                    
                    return multipartAlternative;
                }

                //message with inline attachments
                if (attachementsInline.Count > 0)
                {
                    MIME_Entity multiRelatedBody = new MIME_Entity();
                    MIME_h_ContentType h_ContentTypeRelated = new MIME_h_ContentType(MIME_MediaTypes.Multipart.related);
                    h_ContentTypeRelated.Param_Boundary = Guid.NewGuid().ToString().Replace('-', '.');
                    MIME_b_MultipartRelated multipartRelated = new MIME_b_MultipartRelated(h_ContentTypeRelated);

                    multipartRelated.BodyParts.Add(htmlTextBody);
                
                    multiRelatedBody.Body = multipartRelated;

                    foreach (EMailCreatorAttachement att in attachementsInline)
                    {
                        // Each inline resource follows the HTML part and carries its own content
                        // type and Content-ID.
                        multipartRelated.BodyParts.Add(CreateAttachment(att.Path, MIME_DispositionTypes.Inline, att.ContentId, att.ContentType));
                    }

                    if (attachements.Count == 0)//message without attachments
                    {
                        return multipartRelated;
                    }

                    multipartMixed.BodyParts.Add(multiRelatedBody);
                }
                else//message without inline attachments
                {
                    multipartMixed.BodyParts.Add(htmlTextBody);
                }
                
            }

           // Reached for plain text with attachments and for HTML with regular attachments.
           // Attachments are appended in the order they were added.
           foreach (EMailCreatorAttachement att in attachements)//add other attachments
            {
                multipartMixed.BodyParts.Add(CreateAttachment(att.Path));
            }

            return multipartMixed;
        }

        /// <summary>
        /// Creates new attachment entity.
        /// </summary>
        /// <param name="file">File to attach.</param>
        /// <returns></returns>
        private MIME_Entity CreateAttachment(string file)
        {
            // Regular attachments pass an empty content id and type; the non-inline branch never
            // reads them.
            return CreateAttachment(file, MIME_DispositionTypes.Attachment, "", "");
        }

        /// <summary>
        /// Creates new attachment entity.
        /// </summary>
        /// <param name="file">File to attach.</param>
        /// <returns></returns>
        private MIME_Entity CreateAttachment(string file, string dispositionType, string contentId, string contentType)
        {
            // A null path is rejected before any entity is built.
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            MIME_Entity retVal = new MIME_Entity();

            MIME_b_Application bodyPart;

            // Inline parts use the caller's content type. Every other disposition is sent as
            // application/octet-stream, whatever the file contains.
            if (dispositionType == MIME_DispositionTypes.Inline)
            {
                bodyPart = new MIME_b_Application(contentType);
                // The Content-ID is bracketed if it is not already, so img1 becomes <img1>. An
                // empty id is left as it is.
                if (contentId.Length > 0 && contentId[0] != '<')
                { contentId = "<" + contentId + ">"; }
                retVal.ContentID = contentId;
            }
            else
            {
                bodyPart = new MIME_b_Application(MIME_MediaTypes.Application.octet_stream);
            }

            retVal.Body = bodyPart;
            bodyPart.SetDataFromFile(file, MIME_TransferEncodings.Base64);


            retVal.ContentType.Param_Name = Path.GetFileName(file);

            FileInfo fileInfo = new FileInfo(file);
            // The disposition parameters come from the file on disk at build time: its name, byte
            // length, and creation, write and access times.
            MIME_h_ContentDisposition disp = new MIME_h_ContentDisposition(dispositionType);
            disp.Param_FileName = Path.GetFileName(file);
            disp.Param_Size = fileInfo.Length;
            disp.Param_CreationDate = fileInfo.CreationTime;
            disp.Param_ModificationDate = fileInfo.LastWriteTime;
            disp.Param_ReadDate = fileInfo.LastAccessTime;
            retVal.ContentDisposition = disp;
            return retVal;
        }

        /// <summary>
        /// Creates new PKCS#7 signature attachment entity.
        /// </summary>
        /// <param name="stream">Signature data.</param>
        /// <returns></returns>
        private MIME_Entity CreateAttachmentPkcs7(Stream stream)
        {
            // Expects the stream positioned at the start of the signature; its full Length is
            // reported as the disposition size.
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            MIME_Entity retVal = new MIME_Entity();
            MIME_b_Application bodyPart = new MIME_b_Application("application/pkcs7-signature");
            retVal.Body = bodyPart;
            bodyPart.SetData(stream, MIME_TransferEncodings.Base64);
            // Fixed name smime.p7s, used both as the content-type name and as the disposition file
            // name.
            retVal.ContentType.Param_Name = "smime.p7s";

            MIME_h_ContentDisposition disp = new MIME_h_ContentDisposition(MIME_DispositionTypes.Attachment);
            disp.Param_FileName = "smime.p7s";
            disp.Param_Size = stream.Length;
            retVal.ContentDisposition = disp;
            return retVal;
        }

        /// <summary>
        /// Returns an empty placeholder mailbox instead of null when no sender is set; otherwise
        /// returns the first sender.
        /// </summary>
        public Mail_t_Mailbox FromMailbox
        {
            get
            {
                if (fromAddress == null || fromAddress.Count == 0)
                {
                    return new Mail_t_Mailbox("", "");
                }
                return fromAddress[0];
            }
        }

        /// <summary>
        /// Replaces the whole sender list, so only the last call's address remains.
        /// </summary>
        public void SetFrom(string address, string displayName)
        {
            fromAddress=new Mail_t_MailboxList();
            // Mail_t_Mailbox takes the display name first, the reverse of this method's parameter
            // order; the same holds in every adder below.
            fromAddress.Add(new Mail_t_Mailbox(displayName, address));
        }

        public void AddTo(string address, string displayName)
        {
            toAdress.Add(new Mail_t_Mailbox(displayName, address));
        }

        public void ClearTo()
        {
            toAdress.Clear();
        }

        public void AddCc(string address, string displayName)
        {
            ccAddress.Add(new Mail_t_Mailbox(displayName, address));
        }

        public void ClearCc()
        {
            ccAddress.Clear();
        }

        public void AddBcc(string address, string displayName)
        {
            bccAdress.Add(new Mail_t_Mailbox(displayName, address));
        }

        public void ClearBcc()
        {
            bccAdress.Clear();
        }

        /// <summary>
        /// RTF is rejected. PLAIN selects a text/plain body, and every other BodyType is treated as
        /// HTML.
        /// </summary>
        public void SetBody(string body, BodyType bt)
        {
            if (bt == BodyType.RTF)
            {
                throw new ArgumentException("RTF body not supported");
            }
            if (bt == BodyType.PLAIN)
            {
                this.body = body;
                isHtmlBody = false;
            }
            else
            {
                this.body = body;
                isHtmlBody = true;
            }
        }

        /// <summary>
        /// Kept for Create_innermsg, which reads these only for HTML bodies.
        /// </summary>
        public void AddLinkedResourceToBody(string fileName, string contentID, string contentType)
        {
            attachementsInline.Add(new EMailCreatorAttachement(fileName, contentID, contentType));
        }

        public void AddAttachment(string fileName)
        {
            attachements.Add(new EMailCreatorAttachement(fileName));
        }

        public void ClearAttachments()
        {
            attachements.Clear();
        }

        public void SetPriority(Priority prio)
        {
            // Cast by numeric value, so Priority's members must line up with MailPriority's
            // (Normal 0, Low 1, High 2).
            priority = (System.Net.Mail.MailPriority)prio;
        }

        /// <summary>
        /// Same effect as SetFrom: the sender list is replaced by this single mailbox.
        /// </summary>
        public void SetSender(string address, string displayName)
        {
            fromAddress = new Mail_t_MailboxList();
            fromAddress.Add(new Mail_t_Mailbox(displayName, address));
        }

        public string Subject
        {
            get { return subject; }
        }

        public void SetSubject(string subject)
        {
            this.subject = subject;
        }

        /// <summary>
        /// Appends to the Reply-To list rather than replacing it.
        /// </summary>
        public void SetReplyTo(string address, string displayName)
        {
            replyTo.Add(new Mail_t_Mailbox(displayName, address));
        }

        public void AddRequestReceipt(string returnReceiptAddress)
        {
            // Each call adds another receipt address with an empty display name.
            dispositionNotificationTo.Add(new Mail_t_Mailbox("", returnReceiptAddress));
        }

        /// <summary>
        /// Accumulates ids separated by single spaces: calls with &lt;a&gt; and then &lt;b&gt; give
        /// References "&lt;a&gt; &lt;b&gt;".
        /// </summary>
        public void AddReferences(string msgUID)
        {
            if (headers.ContainsKey("References"))
            {
                headers["References"] = headers["References"] + " " + msgUID;
            }
            else
            {
                headers["References"] = msgUID;
            }
        }

        public void SetInReplyTo(string msgUID)
        {
            // Overwrites any earlier In-Reply-To value.
            headers["In-Reply-To"] = msgUID;
        }

        /// <summary>
        /// Matches the (address, displayName) shape of SetFrom, AddTo and the other adders, so
        /// ParseAddressesString can feed any of them.
        /// </summary>
        private delegate void AddDelegate(string email, string descr);

        public void ParseAddressesReplyTo(string address)
        {
            ParseAddressesString(address, SetReplyTo);

        }

        public void ParseAddressesFrom(string address)
        {
            // Because SetFrom replaces the list, only the last entry of the string survives as
            // sender.
            ParseAddressesString(address, SetFrom);

        }

        public void ParseAddressesTo(string address)
        {
            ParseAddressesString(address, AddTo);

        }

        public void ParseAddressesCc(string address)
        {
            ParseAddressesString(address, AddCc);

        }

        public void ParseAddressesBcc(string address)
        {
            ParseAddressesString(address, AddBcc);
        }

        /// <summary>
        /// Splits on ';', trims each entry and skips blank ones, so "x; ; y;" yields two mailboxes.
        /// Each remaining entry is parsed by Mail_t_Mailbox.Parse, and its address and display name
        /// are passed to add in that order.
        /// </summary>
        private void ParseAddressesString(string addresses, AddDelegate add)
        {
            string[] splitAddress = addresses.Split(';');
            foreach (string s in splitAddress)
            {
                //Parse address
                if (!string.IsNullOrEmpty(s.Trim()))
                {
                    Mail_t_Mailbox mailbox=Mail_t_Mailbox.Parse(s.Trim());
                    add(mailbox.Address, mailbox.DisplayName);
                }
            }
        }
        


        /// <summary>
        /// Builds &lt;32 hex digits@smtpHost&gt; from a Guid in N format (no dashes or braces),
        /// stores it for CreateEmail and returns it.
        /// </summary>
        public string GenerateMessageID()
        {
            Guid g=Guid.NewGuid();
            messageId = "<" + g.ToString("N") + "@" + smtpHost + ">";
            return messageId;
        }

        /// <summary>
        /// Turns signing on for every later CreateEmail call. The thumbprint itself is checked only
        /// when signing runs.
        /// </summary>
        public void SetCertificate(string thumbfingerprint)
        {
            isSigned = true;
            thumbfingerpr = thumbfingerprint;
        }
    }
}
