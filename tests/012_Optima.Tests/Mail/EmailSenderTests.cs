using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using CDNBase;
using MailClient.Tests;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.Mail;
using Xunit;

namespace Optima.Tests012.Mail
{
    /// <summary>
    /// A message EmailSender makes (the program's CDN.Wiadomosci over the configuration database) goes out through its
    /// account's SMTP server (a small one in the test). SaveMail first looks its folder up in T-SQL (SELECT TOP 1),
    /// which PostgreSQL refuses: its next steps are taken here as it takes them (sending status, save, Wyslij into the
    /// account's folder of type 2, save).
    /// </summary>
    public class EmailSenderTests
    {
        [Fact]
        public void MessageForTwoAddresseesGoesOutThroughTheAccountsServer()
        {
            using (var smtp = new SmtpServer(null))
            {
                LoginServiceTests.Execute("DELETE FROM CDN.MailIdentyfikatory; DELETE FROM CDN.MailZalaczniki; DELETE FROM CDN.MailWiadomosci;" +
                    "DELETE FROM CDN.MailFoldery; DELETE FROM CDN.MailKontaEMail;" +
                    "INSERT INTO CDN.MailKontaEMail (MKE_MKEID, MKE_Nazwa, MKE_EMail, MKE_OpisOd, MKE_SMTP, MKE_SMTPPort, MKE_Uzytkownik, MKE_Haslo, MKE_MetodaAutoryzacji)" +
                    $" VALUES (32, 'Biuro', 'biuro@firma.example', 'Biuro Firmy', '127.0.0.1', {smtp.Port}, 'biuro', 'tajne', 5);" +
                    "INSERT INTO CDN.MailFoldery (MFL_MFLID, MFL_MKEID, MFL_Nazwa, MFL_Typ, MFL_Systemowy) VALUES (320, 32, 'Wysłane', 2, 1)");
                var service = LoginServiceTests.Start(out OptimaContext context);
                service.GetOperatorProperties("ADMIN", true);
                service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
                IAdoSession session = context.OptimaAccess.CreateSession();
                string faktura = Path.Combine(Path.GetTempPath(), "FA-1-2024.txt");
                File.WriteAllText(faktura, "Faktura FA/1/2024");

                var sender = new EmailSender(session, null, "jan@firma.example; anna@firma.example", null, null, 32, 0, false, MailBodyType.Plain);
                sender.LoadMailTitle("Faktura FA/1/2024");
                sender.LoadMailContent("Dzień dobry, w załączniku faktura.");
                sender.AddAttachment(faktura);
                Assert.False(sender.KontoNieaktywne());
                sender.MailToSend.Status = 6;
                session.Save();
                sender.MailToSend.Wyslij(320);
                session.Save();

                var received = smtp.Received.Single();
                Assert.Equal(new[] { "jan@firma.example", "anna@firma.example" }, received.Key);
                MimeKit.MimeMessage message = MimeKit.MimeMessage.Load(new MemoryStream(received.Value));
                Assert.Equal("Faktura FA/1/2024", message.Subject);
                Assert.Equal("biuro@firma.example", message.From.Mailboxes.Single().Address);
                Assert.Equal("Dzień dobry, w załączniku faktura.", message.TextBody.Trim());
                Assert.Equal("FA-1-2024.txt", message.Attachments.OfType<MimeKit.MimePart>().Single().FileName);
                Assert.Equal("6 320 1", Row(session, "SELECT MWD_Status || ' ' || MID_MFLID || ' ' || (SELECT COUNT(*) FROM CDN.MailZalaczniki WHERE MZA_MWDID = MWD_MWDID)" +
                    " FROM CDN.MailWiadomosci JOIN CDN.MailIdentyfikatory ON MID_MWDID = MWD_MWDID"));

                // No addressee: the mail client's own refusal (its reason, "Nie zdefiniowano adresata wiadomości", is the
                // inner exception of its text), before anything is handed to the server.
                var empty = new EmailSender(session, null, string.Empty, null, null, 32, 0, false, MailBodyType.Plain);
                session.Save();
                var error = Assert.Throws<COMException>(() => empty.MailToSend.Wyslij(320));
                Assert.StartsWith("Nie można dostarczyć do żadnego z adresatów", error.Message);
                Assert.Single(smtp.Received);
            }
        }

        private static string Row(IAdoSession session, string sql)
        {
            return session.ConfigConnection.Execute(sql, out object _, 1).Fields[0].Value.ToString();
        }
    }
}
