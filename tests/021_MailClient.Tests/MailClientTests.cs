/*
 * Runs the mail client against local servers started once per test class. The SMTP server is built
 * on the Dovecot instance, and messages sent through it to the local mailboxes are read back over
 * POP3 and IMAP. The mailboxes persist across tests, so each test puts a GUID in its subject and
 * searches by that subject. Attachments, saved files and packages go under one temporary directory
 * that the fixture deletes at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// xUnit creates this once for MailClientTests and disposes it after the last test in the
    /// class.
    /// </summary>
    public sealed class MailServersFixture : IDisposable
    {
        public Dovecot Dovecot { get; } = new Dovecot();
        public SmtpServer Smtp { get; }
        /// <summary>
        /// The GUID gives every run its own directory, so earlier leftovers never mix in.
        /// </summary>
        public string TempDir { get; } = Path.Combine(Path.GetTempPath(), "mailclient-tests-" + Guid.NewGuid().ToString("N"));

        public MailServersFixture()
        {
            Directory.CreateDirectory(TempDir);
            // MailBase logs under %appdata%.
            Environment.SetEnvironmentVariable("appdata", Path.Combine(TempDir, "appdata"));
            // The variable is set under both spellings, so lookups find it on systems where
            // environment variable names are case-sensitive.
            Environment.SetEnvironmentVariable("APPDATA", Path.Combine(TempDir, "appdata"));
            // The SMTP server is created only after Dovecot, which it is built on.
            Smtp = new SmtpServer(Dovecot);
        }

        public void Dispose()
        {
            // The SMTP server is disposed before Dovecot, and the temporary directory is deleted
            // with everything in it.
            Smtp.Dispose();
            Dovecot.Dispose();
            Directory.Delete(TempDir, true);
        }
    }

    public class MailClientTests : IClassFixture<MailServersFixture>
    {
        private readonly MailServersFixture m_Servers;

        public MailClientTests(MailServersFixture servers)
        {
            m_Servers = servers;
        }

        /// <summary>A sender with the SMTP server's address in its settings, a subject, a body and a file attached.</summary>
        private MailSender Sender(string subject, string attachmentText, out string attachmentPath)
        {
            // A six-character GUID prefix keeps the attachment file names of different tests
            // apart.
            attachmentPath = Path.Combine(m_Servers.TempDir, "raport-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            File.WriteAllText(attachmentPath, attachmentText);
            MailSender sender = new MailSender();
            sender.SetCredentials("sender", "pass", "127.0.0.1", m_Servers.Smtp.Port, 0, AuthMethod.PLAIN, "", 0, 0);
            sender.SetTimeout(10);
            sender.SetFrom("biuro@firma.example", "Biuro Firmy");
            sender.SetSubject(subject);
            sender.SetBody("Dzień dobry, w załączniku raport.", BodyType.PLAIN);
            sender.AddAttachment(attachmentPath);
            return sender;
        }

        [Fact]
        public void Send_DeliversMessageWithAttachmentToSmtpServer()
        {
            string subject = "Raport " + Guid.NewGuid().ToString("N");
            MailSender sender = Sender(subject, "wiersz 1\r\nwiersz 2", out string attachment);
            sender.AddTo("odbiorca@firma.example", "Jan Kowalski");

            // Send reports its outcome as a MailClientException instead of throwing; an Error of 0
            // means the message was delivered.
            MailClientException result = sender.Send();

            Assert.Equal(0, result.Error);
            byte[] raw;
            // The server adds to Received while the test reads it, so reads take its lock. Each
            // entry pairs the accepted recipients (Key) with the raw message bytes (Value).
            lock (m_Servers.Smtp.Received)
                raw = m_Servers.Smtp.Received.Single(m => Encoding.ASCII.GetString(m.Value).Contains(subject)).Value;
            // MimeKit parses the raw message, so the header, body and attachment are checked as
            // received.
            MimeKit.MimeMessage message = MimeKit.MimeMessage.Load(new MemoryStream(raw));
            Assert.Equal(subject, message.Subject);
            Assert.Equal("biuro@firma.example", message.From.Mailboxes.Single().Address);
            Assert.Equal("Dzień dobry, w załączniku raport.", message.TextBody.Trim());
            MimeKit.MimePart part = message.Attachments.OfType<MimeKit.MimePart>().Single();
            Assert.Equal(Path.GetFileName(attachment), part.FileName);
            using (MemoryStream content = new MemoryStream())
            {
                // The attachment content is decoded from its transfer encoding before it is
                // compared.
                part.Content.DecodeTo(content);
                Assert.Equal("wiersz 1\r\nwiersz 2", Encoding.UTF8.GetString(content.ToArray()));
            }
        }

        [Fact]
        public void Send_RefusedRecipientIsReportedAndOthersStillGetTheMessage()
        {
            string subject = "Odmowa " + Guid.NewGuid().ToString("N");
            MailSender sender = Sender(subject, "x", out _);
            // Two addresses are separated by a semicolon, one of them with a display name; the
            // second one is refused by the server.
            sender.ParseAddressesTo("Jan <jan@firma.example>; nikt@refused.example");

            MailClientException result = sender.Send();

            // Error 1 with status 550 reports the refused address, yet the message still goes out
            // to the others.
            Assert.Equal(1, result.Error);
            Assert.Equal("550", result.StatusCode);
            Assert.Contains("nikt@refused.example", result.FailedRecipient);
            // ErrorText must name the address, then "Status/Bład: 550/", then the server's
            // rejection text, and must contain no brace.
            Assert.Matches(@"^[^{]*nikt@refused\.example Status/Bład: 550/[^{]*Recipient address rejected[^{]*$", result.ErrorText);
            lock (m_Servers.Smtp.Received)
                Assert.Equal(new[] { "jan@firma.example" }, m_Servers.Smtp.Received.Single(m => Encoding.ASCII.GetString(m.Value).Contains(subject)).Key);
        }

        [Fact]
        public void ReceivePop3_GetsTheSentMessageWithItsAttachment()
        {
            string subject = "POP3 " + Guid.NewGuid().ToString("N");
            MailSender sender = Sender(subject, "dane POP3", out string attachment);
            sender.AddTo("pop@localhost", "");
            Assert.Equal(0, sender.Send().Error);

            MailReceiverPOP receiver = new MailReceiverPOP();
            receiver.SetCredentials("pop", Dovecot.Password, "127.0.0.1", m_Servers.Dovecot.Pop3Port, 0, AuthMethod.PLAIN, "", 0);
            int uidlSupported = 0;
            // The ref argument is set to 1 when the server supports UIDL.
            receiver.OpenSession("", "", ref uidlSupported, 0);
            MailClientException error = new MailClientException();
            // Problems while fetching are reported in the error object that is passed in, not
            // thrown.
            IMailMessage[] messages = receiver.GetAllNewMessages(false, error);
            receiver.EndSession(true);

            Assert.Equal(1, uidlSupported);
            IMailMessage message = messages.Single(m => m.Topic == subject);
            Assert.Equal(0, error.Error);
            Assert.Equal("biuro@firma.example", message.FromEMail);
            Assert.Equal(BodyType.PLAIN, message.ContentType);
            Assert.Equal("Dzień dobry, w załączniku raport.", message.Body.Trim());
            Assert.False(string.IsNullOrEmpty(message.UIDL));
            IMailAttachment received = message.Attachments.Single();
            Assert.Equal(Path.GetFileName(attachment), received.AttachmentFileName);
            string saveDir = Path.Combine(m_Servers.TempDir, "pop-save");
            Directory.CreateDirectory(saveDir);
            received.Save(saveDir);
            // The saved file takes the attachment's own name inside the given directory.
            Assert.Equal("dane POP3", File.ReadAllText(saveDir + "\\" + received.AttachmentFileName));
        }

        [Fact]
        public void ReceivePop3_SecondSessionOnTheSameReceiverGetsTheNewMessage()
        {
            string first = "POP3 1 " + Guid.NewGuid().ToString("N");
            string second = "POP3 2 " + Guid.NewGuid().ToString("N");
            MailSender sender = Sender(first, "x", out _);
            sender.AddTo("pop@localhost", "");
            Assert.Equal(0, sender.Send().Error);
            MailReceiverPOP receiver = new MailReceiverPOP();
            receiver.SetCredentials("pop", Dovecot.Password, "127.0.0.1", m_Servers.Dovecot.Pop3Port, 0, AuthMethod.PLAIN, "", 0);
            int uidlSupported = 0;
            receiver.OpenSession("", "", ref uidlSupported, 0);
            Assert.Contains(receiver.GetAllNewMessages(false, new MailClientException()), m => m.Topic == first);
            // EndSession closes the first session; the same receiver then opens a second one.
            receiver.EndSession(true);

            sender = Sender(second, "y", out _);
            sender.AddTo("pop@localhost", "");
            Assert.Equal(0, sender.Send().Error);
            // The second session on the same receiver must still list the message sent after the
            // first one ended.
            receiver.OpenSession("", "", ref uidlSupported, 0);
            IMailMessage[] messages = receiver.GetAllNewMessages(false, new MailClientException());
            receiver.EndSession(true);

            Assert.Contains(messages, m => m.Topic == second);
        }

        [Fact]
        public void ReceiveImap_GetsTheSentMessageWithItsAttachment()
        {
            string subject = "IMAP " + Guid.NewGuid().ToString("N");
            MailSender sender = Sender(subject, "dane IMAP", out string attachment);
            sender.AddTo("imap@localhost", "");
            Assert.Equal(0, sender.Send().Error);

            MailReceiverImap receiver = new MailReceiverImap();
            receiver.SetCredentials("imap", Dovecot.Password, "127.0.0.1", m_Servers.Dovecot.ImapPort, 0, AuthMethod.PLAIN, "", 0);
            // Searching by the unique subject has to find exactly one message uid in INBOX.
            int uid = receiver.SearchMessages("INBOX", subject).Single();
            IMailMessage message = receiver.GetMessageImap(uid, "INBOX");
            receiver.DisconnectClient();

            Assert.Equal(subject, message.Topic);
            Assert.Equal("biuro@firma.example", message.FromEMail);
            Assert.Equal("Dzień dobry, w załączniku raport.", message.Body.Trim());
            Assert.False(string.IsNullOrEmpty(message.ImapIdentity));
            IMailAttachment received = message.Attachments.Single();
            Assert.Equal(Path.GetFileName(attachment), received.AttachmentFileName);
        }

        [Fact]
        public void MailPackage_RoundTripsThroughMailTools()
        {
            // The source directory has the html, msg, htmlimages/img1 and att1 folders that
            // AddDirectoryToPackage packs.
            string source = Path.Combine(m_Servers.TempDir, "package-src");
            Directory.CreateDirectory(Path.Combine(source, "html"));
            Directory.CreateDirectory(Path.Combine(source, "msg"));
            Directory.CreateDirectory(Path.Combine(source, "htmlimages", "img1"));
            Directory.CreateDirectory(Path.Combine(source, "att1"));
            // The 2000 repeated characters make the HTML body much longer than the other files.
            File.WriteAllText(Path.Combine(source, "html", "body.html"), "<html><body>" + new string('x', 2000) + "</body></html>");
            File.WriteAllText(Path.Combine(source, "msg", "body.txt"), "tekst");
            File.WriteAllBytes(Path.Combine(source, "htmlimages", "img1", "logo.png"), new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            File.WriteAllText(Path.Combine(source, "att1", "umowa.txt"), "umowa");
            string package = Path.Combine(m_Servers.TempDir, "package.bin");
            string target = Path.Combine(m_Servers.TempDir, "package-out");

            MailTools tools = new MailTools();
            tools.AddDirectoryToPackage(source, package);
            tools.ExtractPackageToDirectory(package, target);

            // Extraction renames the numbered folders: att1 comes back as "1", and htmlimages/img1
            // as htmlImages/"2".
            Assert.Equal("umowa", File.ReadAllText(Path.Combine(target, "1", "umowa.txt")));
            Assert.Equal(new byte[] { 137, 80, 78, 71, 1, 2, 3 }, File.ReadAllBytes(Path.Combine(target, "htmlImages", "2", "logo.png")));
            Assert.Equal("<html><body>" + new string('x', 2000) + "</body></html>", File.ReadAllText(Path.Combine(target, "html", "body.html")));
            Assert.Equal("tekst", File.ReadAllText(Path.Combine(target, "msg", "body.txt")));
        }

        [Fact]
        public void MailPackage_ExtractedOverALongerFileOfTheSameNameReplacesIt()
        {
            string source = Path.Combine(m_Servers.TempDir, "package-over-src");
            Directory.CreateDirectory(Path.Combine(source, "att1"));
            File.WriteAllText(Path.Combine(source, "att1", "umowa.txt"), "umowa");
            string package = Path.Combine(m_Servers.TempDir, "package-over.bin");
            string target = Path.Combine(m_Servers.TempDir, "package-over-out");
            Directory.CreateDirectory(Path.Combine(target, "1"));
            // The file already in the target is longer than the packed one, so a partial overwrite
            // would leave old bytes at its end.
            File.WriteAllText(Path.Combine(target, "1", "umowa.txt"), "umowa z poprzedniego pobrania");

            MailTools tools = new MailTools();
            tools.AddDirectoryToPackage(source, package);
            tools.ExtractPackageToDirectory(package, target);

            // The extracted file holds exactly the packed text, so the longer file was replaced in
            // full.
            Assert.Equal("umowa", File.ReadAllText(Path.Combine(target, "1", "umowa.txt")));
        }
    }
}
