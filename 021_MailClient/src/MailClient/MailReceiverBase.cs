/*
 * Base for mail receivers: subclasses supply the protocol client through abstract hooks, while
 * this class runs connection tests and session opening, judges server TLS certificates against
 * ones accepted in a database, and turns each downloaded raw message into an IMailMessage. After
 * an AuthenticationException, the certificate details recorded by ValidateServerCertificate are
 * attached to a MailClientException for the caller. GetNextMessageEx downloads and parses a
 * message, fills its fields and signature state, then calls the after-create hook. When parsing
 * fails, it returns a placeholder message carrying the error and the raw text instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Security.Authentication;
using LumiSoft.Net.Mail;
using LumiSoft.Net.POP3.Client;
using LumiSoft.Net;
using ADODB;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using MailClient.Properties;
using System.Security.Cryptography.Pkcs;
using LumiSoft.Net.MIME;
using System.IO;

namespace MailClient
{
	public abstract class MailReceiverBase : MailBase
	{
		protected string m_user;
		protected string m_pass;
		protected string m_serv;
		protected int m_port;
		protected bool m_SSL;
		protected int m_authMethod;

		/// <summary>
		/// Set by ValidateServerCertificate to the DER bytes of a certificate that no stored entry
		/// matched; cleared before each connection attempt.
		/// </summary>
		protected byte[] LastInvalidCertificate;
		/// <summary>
		/// Last policy errors the validation callback saw; together with LastInvalidCertificate it
		/// decides whether an AuthenticationException is reported as a certificate problem.
		/// </summary>
		protected SslPolicyErrors LastSslPolicyErrors;
		protected string ConfigConnectionString;
		protected int Mkeid;
		/// <summary>
		/// When set, CheckAcceptedCert compares only against this certificate, replacing any
		/// database result.
		/// </summary>
		protected byte[] acceptedCertificate = null;

		protected long downoadedSizeMessages;
		public long DownoadedSizeMessages
		{
			// Integer division truncates: 5000 gives 4, and anything under 1024 gives 0.
			get { return downoadedSizeMessages / 1024; }
		}
		protected abstract void CreateClient();
		protected abstract void ClientTestConnection();
		protected abstract void ClientDisconnect();

		//Metoda ma otworzyc sesje i zwirac 1 jesli UIDL jest supported 0 jesli nie
		//Pobiera na starcie wszystkie UIDL z serwera i porownuje je z tym co jest w bazie

		public abstract int OpenSessionClient(string MailIdTableName, int UIDLSupported);

		public abstract void EndSession(bool everythingOK);

		//Liczba wszystkich wiadomosci na serwerze
		public abstract long TotalMessagesToDownload { get; }

		//wielkosc wszystkich wiadomosci na serwerze
		public abstract long TotalSizeMessagesToDownload { get; }

	
		
		protected abstract void AfterCreateMessage(bool delete);
		protected abstract void AfterCreateErrorMessage(IMailMessage msgEx);

		protected List<String> synchroErrors = new List<String>();

		protected abstract void GetMessageID(Mail_Message mail, IMailMessage msg, string ImapIdentity);


		/// <summary>
		/// The out values flow into BuildMessageFromRawData and, when that fails, into the
		/// placeholder message.
		/// </summary>
		protected abstract byte[] DownloadNextMessage(out string ImapIdentity, out bool isDraft, out bool ImapHeaderOnly);

		//Sprawdz czy jest kolejna wiadomosc

		protected abstract void checkHasMoreMessages();
		//Jeli po pobraniu wiadomosci Additional.deleteAfter == true trzeba zaznaczyc wiadomosc do skasowania
		public abstract void MarkForDeletion(string uidl, string messageid);

		//Skasuj wiadomosc z serwera
		public abstract void Delete(IMailMessage mm);


		public abstract int NewMessagesCount();
		

		//Sprawdz czy klient nadal jest polaczony
		public abstract bool Connected{ get; }

		public MailReceiverBase()
		{

		}
		public void SetCredentials(
			string user, string password, string server, int port, int useSSL, int authMethod, string configConnectionString, int mkeid)
		{
			// User, password and server are trimmed, so a null argument throws here; any useSSL
			// above zero turns SSL on.
			m_user = user.Trim();
			m_pass = password.Trim();
			m_serv = server.Trim();
			m_port = port;
			m_SSL = useSSL > 0;
			m_authMethod = authMethod;
			// These are what CheckAcceptedCert uses to look up stored certificates; OpenSession
			// overwrites them.
			this.ConfigConnectionString = configConnectionString;
			this.Mkeid = mkeid;
		}
		public void TestConnection()
		{
			try
			{
				this.CreateClient();
				// Cleared before connecting so values from an earlier attempt cannot make a plain
				// authentication failure look like a certificate problem.
				this.LastInvalidCertificate = null;
				this.LastSslPolicyErrors = SslPolicyErrors.None;
				this.ClientTestConnection();
			}
			catch (AuthenticationException ex)
			{
				try
				{
					// Disconnect failures are ignored so that the original authentication error is
					// the one that reaches the caller.
					this.ClientDisconnect();
				}catch(Exception){ }
				// A recorded certificate or policy error means TLS validation refused the server.
				// OtherExceptionData then holds, in order, the certificate bytes (or null), the
				// policy errors and "server:port", e.g. server "imap" with port 993 gives
				// "imap:993". Otherwise the exception is rethrown unchanged.
				if (this.LastInvalidCertificate != null || this.LastSslPolicyErrors != SslPolicyErrors.None)
				{
					MailClientException e = new MailClientException(ex.Message, ex);
					List<object> Data = new List<object>();
					Data.Add(this.LastInvalidCertificate);
					Data.Add(this.LastSslPolicyErrors);
					Data.Add(m_serv + ":" + m_port.ToString());
					e.OtherExceptionData = Data;
					throw e;
				}
				else
					throw;
			}
		}

		public void OpenSession(string MailIdConnectionString, string MailIdTableName, ref int UIDLSupported, int mkeid)
		{
			
			try
			{
				this.CreateClient();
				// These replace the values from SetCredentials and are set before
				// OpenSessionClient, so any certificate check made during it reads this session's
				// connection string and Mkeid.
				this.ConfigConnectionString = MailIdConnectionString;
				this.Mkeid = mkeid;
				this.LastInvalidCertificate = null;
				LastSslPolicyErrors = SslPolicyErrors.None;
				// The caller's UIDLSupported goes in as a hint and comes back replaced by
				// OpenSessionClient's result.
				UIDLSupported = OpenSessionClient(MailIdTableName, UIDLSupported);
			}
			catch (AuthenticationException ex)
			{
				// Same certificate-error packaging as TestConnection, but without disconnecting
				// first.
				if (this.LastInvalidCertificate != null || this.LastSslPolicyErrors != SslPolicyErrors.None)
				{
					MailClientException e = new MailClientException(ex.Message, ex);
					List<object> Data = new List<object>();
					Data.Add(this.LastInvalidCertificate);
					Data.Add(this.LastSslPolicyErrors);
					Data.Add(m_serv + ":" + m_port.ToString());
					e.OtherExceptionData = Data;
					throw e;
				}
				else
					throw;
			}
		}

		public bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			
			// Matches the RemoteCertificateValidationCallback signature; the errors are recorded
			// first, even when the certificate is accepted below.
			this.LastSslPolicyErrors = sslPolicyErrors;
			
			if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
				return true;
			// Only a pure chain-error report gets this second look. It passes when every
			// ChainStatus entry is NoError, which also holds for an empty list. Combined flags,
			// such as a name mismatch together with chain errors, skip this check.
			if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
			{
				var val = chain.ChainStatus;
				bool b = true;
				foreach (var v in val)
					b &= v.Status == X509ChainStatusFlags.NoError;
				if (b)
					return true;
			}

			// Otherwise the DER export, as Base64, must equal an accepted certificate; a null
			// certificate is always refused.
			if (certificate != null)
			{
				byte[] certEncoded = certificate.Export(X509ContentType.Cert);
				if (CheckAcceptedCert(this.ConfigConnectionString, Convert.ToBase64String(certEncoded), this.Mkeid))
				{
					return true;
				}
				this.LastInvalidCertificate = certEncoded; //nowa informacja o nieznanym certyfiakcie!
			}
			
			return false;
		}
	
		//Sprawdza czy przekazany certyfikat zgadza sie z takimi w DB
		private bool CheckAcceptedCert(string ConnectionStr, string certToCheck, int mkeid)
		{
			
			bool result1 = false;
			// A zero Mkeid skips the database, leaving only acceptedCertificate to decide.
			if (mkeid != 0)
			{
				
				ADODB._Connection conn = new ADODB.ConnectionClass();
				conn.CursorLocation = CursorLocationEnum.adUseClient;

				conn.Open(ConnectionStr, "", "", -1);

				string sSQL = "SELECT MKC_Certyfikat FROM CALREBEX.MailKontaCertyfikaty WHERE MKC_MKEID =" + mkeid.ToString();

				ADODB.Recordset rs = new ADODB.RecordsetClass();
				rs.Open(sSQL, conn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockUnspecified, -1);

				// Walks the rows for this Mkeid and stops at the first whose stored Base64 text
				// equals certToCheck exactly; an empty result set leaves false.
				while (!rs.BOF && !rs.EOF && rs.RecordCount > 0)
				{
					if ((string)rs.Fields[0].Value == certToCheck)
					{
						result1 = true;
						break;
					}
					rs.MoveNext();
				}

				conn.Close();
			}
			// A non-null acceptedCertificate overrides the database result, and the answer is then
			// only whether it matches.
			if (this.acceptedCertificate != null)
			{
				result1 = Convert.ToBase64String(this.acceptedCertificate) == certToCheck;
				return result1;
			}
			return result1;
		}

		public IMailMessage GetNextMessageEx(bool delete, IMailClientException mailClientException)
		{
			// Reset first, so a caller reusing one IMailClientException sees 0 and empty text
			// after a clean message.
			mailClientException.Error = 0;
			mailClientException.ErrorText = "";
			// Called outside the try, so whatever it throws reaches the caller directly and is
			// never turned into a placeholder.
			checkHasMoreMessages();
			
			byte[] wiadomosc_byte = null;
			Mail_Message wiadomosc = null;
			string ImapIdentity = "";
			bool isDraft = false;
			bool headerOnly = false;
			try
			{
				try
				{
						wiadomosc_byte = DownloadNextMessage(out ImapIdentity, out isDraft, out headerOnly);
						wiadomosc = Mail_Message.ParseFromByte(wiadomosc_byte);
				}
				catch (Exception ex)
				{
					// Download and parse failures are logged before being rethrown to the outer
					// handler.
					this.AddToLog(Resources.MailReceiverBase_BladOdbieraniaParsowania + ex.Message, LogFileEntryType.Error);
					throw ex;
				}

				//Parsuje wiadomosc, glownie ja dekoweruje i szuka attachmentow
				IMailMessage msg = BuildMessageFromRawData(wiadomosc_byte, ref wiadomosc, ImapIdentity, isDraft, headerOnly);

				//jesli all jest poprawnie pobrana wiadomosc wykonyjemy czynnosci po jej skopiowaniu
				//np. kasujemy na serwerze
				//jesli wysta?pi³ w tej fazie exception nie ma obs³ugi, niech w³¹czy makro (zostanie pobana dwukrotnie)
				AfterCreateMessage(delete);

				return msg;
			}
			catch (Exception e)
			{
				// These cases propagate: missing or empty bytes mean nothing was downloaded to
				// show, and OutOfMemoryException is rethrown as is. Any other failure becomes a
				// placeholder message below, including one in BuildMessageFromRawData or
				// AfterCreateMessage.
				if (wiadomosc_byte == null
					|| wiadomosc_byte.Length == 0
					|| (e is OutOfMemoryException)
					)
				{
					throw;
				}
				
				IMailMessage msgEx = new MailMessage();
				msgEx.From = "DALNERIX OPT!MA";
				msgEx.FromEMail = "";
				msgEx.Bcc = "";
				msgEx.Cc = "";
				DateTime received = DateTime.Now;
				// wiadomosc is null when parsing failed, so the catch keeps the current time;
				// otherwise the later of the first Received time and Date wins.
				try
				{
					if (wiadomosc.Received.Length != 0)
						received = wiadomosc.Received[0].Time;
					if (wiadomosc.Date > received)
						received = wiadomosc.Date;
				}
				catch
				{ }
				msgEx.Received = received;
				msgEx.ReplyTo = "";
				msgEx.Sent = DateTime.Now;
				msgEx.ServerMsgID = "";
				msgEx.UIDL = "";
				msgEx.ImapIdentity = ImapIdentity;
				// The subclass hook runs instead of AfterCreateMessage, so the delete flag is not
				// passed on for a placeholder.
				AfterCreateErrorMessage(msgEx);
				msgEx.ContentType = BodyType.PLAIN;
				string exType = e.GetType().ToString();
				string message = "Wystąpił błąd podczas parsowania wiadomości. Wiadomość nie może być wyświetlona poprawnie. W dalszej części wiadomości znajdują się szczegóły błędu i pełna treść wiadomości. Jeżeli e-mail nie jest poufny - prześlij ten e-mail na adres support@vendor.example w celu zdiagnozowania przyczyny wystąpienia błędu. Jeżeli e-mail zawiera poufną treść poinformuj o fakcie wystąpienia takiej sytuacji Asystę Dalnerix.\r\n"
					+ exType + ": " + e.Message + "\r\n=== Stos === \r\n" + e.StackTrace;
				// The raw bytes are decoded as ASCII, so any non-ASCII byte shows as '?'.
				msgEx.Body = message + "\r\n=== Oryginalna zawartość wiadomości ===\r\n" + System.Text.Encoding.ASCII.GetString(wiadomosc_byte);
				msgEx.DispositionNotification = "";
				msgEx.MsgPriority = Priority.Normal;
				msgEx.IsDraft = 0;
				string subject = "";
				try
				{
					// Subject decoding may fail, or wiadomosc may be null; the topic then just
					// lacks the subject.
					subject = TextUtils.DecodeQBEncodedText(wiadomosc.Subject == null ? "" : wiadomosc.Subject.ToString());
				}
				catch { }
				msgEx.Topic = "--Błąd wyświetlania wiadomości " + subject + "--";
				// A message is still returned, so the caller learns of the parse failure only
				// through these fields.
				mailClientException.Error = (int)MailClientExceptionType.MailParseExc;
				mailClientException.ErrorText = message;
				return msgEx;
			}
		}


		protected IMailMessage BuildMessageFromRawData(byte[] RawMessageData, ref Mail_Message mail, string ImapIdentity, bool isDraft, bool HeaderOnly)
		{
			IMailMessage ret = new MailMessage();
			ret.IsDraft = isDraft ? 1 : 0;
			ret.HeaderOnly = HeaderOnly ? 1 : 0;
			Mail_t_AddressList list = mail.To;
			// Without a To header, the trimmed Envelope-to header is used; any failure there
			// leaves To empty.
			if (list == null)
			{
				try
				{
					ret.To = "";
					var mh = mail.Header.GetFirst("Envelope-to");
					if (mh != null)
					{
						string tTo = mh.ValueToString();
						if (tTo != null)
						{
							tTo = tTo.Trim();
							ret.To = tTo;
						}
					}
				}
				catch { }
			}

			else
			{
				ret.To = list.ToString(";");
			}
			
			ret.Cc = mail.Cc == null ? "" : mail.Cc.ToString(";");

			// The subclass fills the identifier fields here, before the body is inspected.
			GetMessageID(mail, ret, ImapIdentity);
			
			ret.From = mail.From == null ? "" : mail.From.ToString();
			ret.FromEMail = "";
			if (mail.From != null && mail.From.Count > 0)
				ret.FromEMail = mail.From[0].Address == null ? "" : mail.From[0].Address;
			// Received is the later of the first Received header time and Date, starting from
			// Net_Utils.MinDateTime(): with 10:05 and 10:07 it is 10:07.
			DateTime received = Net_Utils.MinDateTime();

			if (mail.Received.Length != 0)
				received = mail.Received[0].Time;
			if (mail.Date > received)
				received = mail.Date;
			ret.Received = received;
			if (mail.Importance == null)
				ret.MsgPriority = Priority.Normal;
			else
			{
				// Case-insensitive, so "HIGH" and "high" both give Priority.High; unknown values
				// give Normal.
				switch (mail.Importance.ToLower())
				{
					case "high":
						ret.MsgPriority = Priority.High;
						break;
					case "low":
						ret.MsgPriority = Priority.Low;
						break;
					default:
						ret.MsgPriority = Priority.Normal;
						break;
				}
			}

			ret.Topic = TextUtils.DecodeQBEncodedText(mail.Subject == null ? "" : mail.Subject.ToString());
			
			if (mail.DispositionNotificationTo != null && mail.DispositionNotificationTo.Count > 0)
			{
				StringBuilder sb = new StringBuilder();
				// Joins every address with ';' and no trailing separator: two addresses give
				// "a;b".
				for (int i = 0; i < mail.DispositionNotificationTo.Count; i++)
				{
					if (i == mail.DispositionNotificationTo.Count - 1)
						sb.Append(mail.DispositionNotificationTo[i].ToString());
					else
						sb.Append(mail.DispositionNotificationTo[i].ToString() + ";");
				}
				ret.DispositionNotification = sb.ToString();
			}
			else
				ret.DispositionNotification = "";
		
			// Only the first Reply-To address is kept.
			if (mail.ReplyTo != null && mail.ReplyTo.Count > 0)
				ret.ReplyTo = mail.ReplyTo[0].ToString();
			else
				ret.ReplyTo = "";
			ret.Sent = mail.Date;

			// An opaque signed body carries the real message inside the CMS data. Decode errors
			// are not caught here and go to GetNextMessageEx's handler. Because mail is passed by
			// ref, the caller's variable also becomes the inner message.
			if (mail.Body is MIME_b_ApplicationPkcs7Mime)
			{
				byte[] Data = ((MIME_b_ApplicationPkcs7Mime)mail.Body).Data;

				SignedCms signed = new SignedCms();
				signed.Decode(Data);
				byte[] contentByte = signed.ContentInfo.Content;
				mail = Mail_Message.ParseFromByte(contentByte);
				try
				{
					// CheckSignature(false) checks the signer certificates as well as the
					// signature. Success stores the whole CMS blob as Base64; failure marks type 2
					// with an empty signature.
					signed.CheckSignature(false);
					ret.DigitalSignType = 1;
					ret.DigitalSignSignature = Convert.ToBase64String(Data);
				}
				catch
				{
					ret.DigitalSignType = 2;
					ret.DigitalSignSignature = "";
				}
			}


			string Body = "";
			// Taken from the possibly replaced inner message; its cid references are rewritten
			// further down.
			if (mail.BodyHtmlText != null)
				Body = mail.BodyHtmlText;

			// For a detached signature, the first part that is not an application/pkcs7 attachment
			// is the content. The signature covers that part's bytes as sent, so they are cut from
			// RawMessageData by stream position rather than re-encoded. A missing signature part
			// gives a NullReferenceException inside the try and ends as type 2.
			if (mail.Body != null && mail.Body is MIME_b_MultipartSigned)
			{
				try
				{
					MIME_b_MultipartSigned signed = (MIME_b_MultipartSigned)(mail.Body);
					MIME_Entity content = null;
					MIME_Entity sign = null;
					foreach (MIME_Entity entity in signed.BodyParts)
					{
						bool addToContent = true;
						MIME_h_ContentDisposition dispo = entity.ContentDisposition;
						if (dispo != null && string.Equals(dispo.DispositionType, "attachment", StringComparison.InvariantCultureIgnoreCase)
							&& entity.ContentType.Type.ToLower() == "application")
						{
							if (entity.ContentType.SubType.ToLower() == "pkcs7-signature"
								|| entity.ContentType.SubType.ToLower() == "x-pkcs7-signature"
								|| entity.ContentType.SubType.ToLower() == "x-pkcs7-mime")
							{
								addToContent = false;
								sign = entity;
							}
						}
						if (addToContent && content == null)
						{
							content = entity;
						}
					}
				
					byte[] signData = ((MIME_b_SinglepartBase)sign.Body).Data;
					byte[] contentBytes;
					// ToArray copies just this window: start 300 and end 1200 give 900 bytes.
					using (MemoryStream ss = new MemoryStream(RawMessageData, content.StreamPositionStart, content.StreamPositionEnd - content.StreamPositionStart))
					{
						ss.Position = 0;
						contentBytes = ss.ToArray();
					}
					ContentInfo cont = new ContentInfo(contentBytes);
					SignedCms signed2 = new SignedCms(cont, true);
					signed2.Decode(signData);
					signed2.CheckSignature(false);

					ret.DigitalSignType = 1;
					ret.DigitalSignSignature = Convert.ToBase64String(signData);

				}
				catch (Exception)
				{
				
					ret.DigitalSignType = 2;
					ret.DigitalSignSignature = "";
				}
			}
			else if (ret.DigitalSignType == 0)
			{
				ret.DigitalSignType = 0;
				ret.DigitalSignSignature = "";
			}

			// Checked only when no signature has been found yet. The body entity counts as a
			// signature only with an attachment disposition, and is then verified as detached over
			// empty content; without that disposition nothing changes.
			if (ret.DigitalSignType == 0 && mail.Body is MIME_b_Application)
			{
				MIME_b_Application appliaction = (MIME_b_Application)mail.Body;
				MIME_Entity content = null;
				MIME_Entity sign = null;
				if (appliaction != null && appliaction.Entity != null && appliaction.Entity.ContentType != null && appliaction.Entity.ContentType.SubType != null)
				{
					if (appliaction.Entity.ContentType.SubType.ToLower() == "pkcs7-signature"
										|| appliaction.Entity.ContentType.SubType.ToLower() == "x-pkcs7-signature"
								|| appliaction.Entity.ContentType.SubType.ToLower() == "x-pkcs7-mime")
					{
						try
						{
							MIME_Entity entity = appliaction.Entity;
							bool addToContent = true;
							MIME_h_ContentDisposition dispo = entity.ContentDisposition;
							if (dispo != null && string.Equals(dispo.DispositionType, "attachment", StringComparison.InvariantCultureIgnoreCase)
								&& entity.ContentType.Type.ToLower() == "application")
							{
								if (entity.ContentType.SubType.ToLower() == "pkcs7-signature"
									|| entity.ContentType.SubType.ToLower() == "x-pkcs7-signature"
									|| entity.ContentType.SubType.ToLower() == "x-pkcs7-mime")
								{
									addToContent = false;
									sign = entity;
								}
							}
							if (addToContent && content == null)
							{
								content = entity;
							}
							if (sign != null)
							{
								byte[] signData = ((MIME_b_SinglepartBase)sign.Body).Data;

								ContentInfo cont = new ContentInfo(new byte[0]);
								SignedCms signed2 = new SignedCms(cont, true);
								signed2.Decode(signData);
								signed2.CheckSignature(false);

								ret.DigitalSignType = 1;
								ret.DigitalSignSignature = Convert.ToBase64String(signData);
							}
						}
						catch (Exception)
						{

							ret.DigitalSignType = 2;
							ret.DigitalSignSignature = "";
						}
					}
				}
			}

			MIME_Entity[] entities = mail.GetAttachments(true);
			int attCount = entities == null ? 0 : entities.Length;
			if (attCount > 0)
			{
				Dictionary<string, int> expectedNames = new Dictionary<string, int>();
				ret.Attachments = new MailAttachment[attCount];
				for (int i = 0; i < attCount; i++)
				{
					bool isInHtml = false;
					string contentId = "";
					// Angle brackets are stripped, so "<img1@host>" becomes "img1@host", which
					// matches in the HTML only as the quoted "cid:img1@host".
					if (entities[i].ContentID != null)
						contentId = entities[i].ContentID.TrimEnd(new char[] { '>' }).TrimStart(new char[] { '<' });
					if (mail.BodyHtmlText != null && mail.BodyHtmlText.Contains("\"cid:" + contentId + "\""))
					{
						isInHtml = true;
					}
					MailAttachment matt = new MailAttachment()
					{
						Mime = entities[i],
						ContentIdInHtml = isInHtml
					};
					string originalName = matt.OriginalAttachmentFileName;


					//Obcinanie nazw
					if (originalName.Length > 150)
					{
						// Names over 150 characters are cut so that stem plus extension is 150: a
						// 200-character name ending in ".pdf" keeps 146 stem characters.
						string temp = System.IO.Path.GetFileNameWithoutExtension(originalName);
						string tempExtension = System.IO.Path.GetExtension(originalName);
						temp = temp.Substring(0, 150 - tempExtension.Length);
						string finalName = temp + tempExtension;

						// Repeated truncated names get a counter before the extension, starting at
						// 1 for the second occurrence; only truncated names are tracked.
						if (expectedNames.ContainsKey(finalName))
						{
							int counter = expectedNames[finalName] + 1;
							expectedNames[finalName] = counter;
							finalName = temp + counter.ToString() + tempExtension;
						}
						else
						{
							expectedNames.Add(finalName, 0);
						}
						matt.ChangeAttachmentFileName(finalName);
					}

					ret.Attachments[i] = matt;
					// If the Content-ID was not referenced, the original file name is tried as a
					// cid reference instead.
					if (!isInHtml)
					{
						contentId = matt.OriginalAttachmentFileName;
					
						if (mail.BodyHtmlText != null && mail.BodyHtmlText.Contains("\"cid:" + contentId + "\""))
						{
							isInHtml = true;
							matt.ContentIdInHtml = true;
						} 
					}
					if (isInHtml)
					{
						// References are rewritten to the attachment's current AttachmentFileName
						// so the HTML points at that name.
						Body = Body.Replace("\"cid:" + contentId + "\"", "\"cid:" + matt.AttachmentFileName + "\"");
					}
				}
			}
			// Without HTML the plain text becomes the body, and the rewritten Body is not used.
			if (string.IsNullOrEmpty(mail.BodyHtmlText))
			{
				ret.ContentType = BodyType.PLAIN;
				ret.Body = mail.BodyText;
			}
			else
			{
				ret.ContentType = BodyType.HTML;
				ret.Body = Body;
			}

			return ret;
		}

		
		public IMailMessage GetNextMessage(IMailClientException mailClientException)
		{
			// Same as GetNextMessageEx with no deletion requested.
			return GetNextMessageEx(false, mailClientException);
		}

		public IMailMessage[] GetAllNewMessages(bool delete, IMailClientException mailClientException)
		{
			List<IMailMessage> msgs = new List<IMailMessage>();
			try
			{
				// The loop has no exit of its own. It ends at the first exception from
				// GetNextMessageEx, which is discarded, and the messages gathered so far are
				// returned. Placeholder error details survive only in the shared
				// mailClientException, from the last call.
				while (true)
				{
					msgs.Add(GetNextMessageEx(delete, mailClientException));
				}
			}
			catch (Exception ) { }
			return msgs.ToArray();
		}

		public string[] SynchroErrors
		{
			get
			{
				// Returns a copy, so callers cannot change the internal list.
				return synchroErrors.ToArray();
			}
		}
	}
}
