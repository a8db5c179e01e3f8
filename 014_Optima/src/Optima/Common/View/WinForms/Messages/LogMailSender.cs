/*
 * Packs the program's logs into a zip and hands a prepared mail to MailManager, addressed to a
 * fixed support address. When a ViewManager is passed, the user first describes the problem in
 * OpisProblemuView. Cancelling there ends the whole send, and otherwise the description becomes
 * the start of the mail body. The zip, subject and body are built inside a wait operation of the
 * log manager. The LogZipper is disposed when MailManager raises MailSend, or at once if preparing
 * the mail throws. Error reports and plain log sends differ in subject pattern and zip file name.
 */
using System;
using System.Configuration;
using System.IO;
using Optima.Common.Logic;
using Optima.Common.Logic.Mail;
using Optima.Common.View.WinForms.Log;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Messages
{
    /// <summary>
    /// Klasa odpowiedzialna za otworzenie pocztowego klienta i wysłanie maila do Dalnerixa z logami systemu
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public static class LogMailSender
    {
        /// <summary>
        /// Wysyłanie maila w kontekście aplikacja Dalnerix Optima.Common - domyślne parametry
        /// </summary>
        /// <param name="_ViewManager">Manager widoków</param>
        public static void Send(object _ViewManager)
        {
            // Sends a non-error mail with empty basic and advanced info and the default empty
            // logsDirectory.
            Send(_ViewManager, false, string.Empty, string.Empty);
        }

        /// <summary>
        /// Wysyłanie maila w kontekście aplikacji Dalnerix Optima.Common
        /// </summary>
        /// <param name="_ViewManager">Manager widoków</param>
        /// <param name="error">Flaga błędu</param>
        /// <param name="basicInfo">Informacje podstawowe o problemie, inserowane jako temat maila</param>
        /// <param name="advancedInfo">Informacje zaawansowane o problemie, inserowane jako zawartość maila; parametr opcjonalny</param>
        public static void Send(object _ViewManager, bool error, string basicInfo, string advancedInfo, string logsDirectory = "")
        {
            var mailText = string.Empty;
            // Any other object skips the description dialog, so mailText stays empty and the body
            // holds only the environment details.
            if (_ViewManager is ViewManager)
            {
                var opisProblemuView = new OpisProblemuView((_ViewManager as ViewManager).ViewContext);
                // Must be set before ShowDialog, because OnLoad picks the label text from it.
                opisProblemuView.CzyBlad = error;
                opisProblemuView.ShowDialog();
                // WyslijMaila is true only after Send was clicked with a long enough description.
                if (!opisProblemuView.WyslijMaila)
                    return;
                mailText = opisProblemuView.Opis;
            }

            var logZipper = new LogZipper(OptimaContext.Instance);

            // basicInfo is flattened to a single line for the subject; a null value would fail
            // here.
            basicInfo = ClearData(basicInfo);

            Optima.Common.Logic.OptimaContext.Instance.LogManager.StartOpenWait(Properties.Resources.PreparingEmailMessage, () =>
                                                                       {
                                                                           try
                                                                           {

                                                                               AddAdvancedInfoToLog(logZipper, advancedInfo);
                                                                               // The zip name depends on the error flag;
                                                                               // logsDirectory is passed on unchanged, empty by
                                                                               // default.
                                                                               var tempZipFile = logZipper.PrepareZipLogFile(logsDirectory, GetZipFileName(error));

                                                                               var message = new System.Net.Mail.MailMessage()
                                                                                                 {
                                                                                                     Subject = CreateSubject(error, basicInfo),
                                                                                                     Body = CreateBody(mailText)
                                                                                                 };

                                                                               message.To.Add("logs@support.example");
                                                                               message.Attachments.Add(new System.Net.Mail.Attachment(tempZipFile.FileInfo.FullName));

                                                                               MailManager sender = new MailManager();
                                                                               EventHandler<MailSendEventArgs> senderOnSend = null;
                                                                               // The zipper is kept alive until MailManager reports
                                                                               // the send, because the attachment refers to the zip
                                                                               // file it prepared.
                                                                               senderOnSend = (o, e) => logZipper?.Dispose();

                                                                               sender.MailSend += senderOnSend;
                                                                               sender.Show(_ViewManager, message);
                                                                           }
                                                                           catch
                                                                           {
                                                                               // On failure the zipper is released here, and the
                                                                               // exception is rethrown to StartOpenWait.
                                                                               logZipper?.Dispose();
                                                                               throw;
                                                                           }
                                                                       });
        }

        private static string ClearData(string doWylaniab)
        {
            // Environment.NewLine is replaced first, then any leftover bare \n, for example
            // "a\r\nb\nc " becomes "a b c"; a lone \r is kept.
            return doWylaniab.Replace(Environment.NewLine, " ").Replace("\n", " ").Trim();
        }

        private static string CreateBody(string text)
        {
            // Braces in the user's text are doubled so that the string.Format below keeps them
            // literal, for example "{x}" becomes "{{x}}" and comes out as "{x}".
            string problemInformation = text.Replace("{", "{{").Replace("}", "}}") +
                                        "\r\n\r\n{0}{1}{2}{3}";

            string hasp = EnvironmentInfo.GetHASPUserName();
            // Each environment part is either empty or a labelled line, so missing data leaves no
            // empty label in the body.
            hasp = String.IsNullOrEmpty(hasp) ? String.Empty : String.Format("Kod klienta : {0}{1}", hasp, Environment.NewLine);

            string haspNr = EnvironmentInfo.GetHASPKeyNumber();
            haspNr = String.IsNullOrEmpty(haspNr) ? String.Empty : String.Format("Numer instalacji : {0}{1}", haspNr, Environment.NewLine);


            string licInfo = EnvironmentInfo.GetLicenseString();
            licInfo = String.IsNullOrEmpty(licInfo) ? String.Empty : String.Format("Pobrane moduły : {0}", licInfo);

            // {0} adds a newline after the blank line, followed by the client code, installation
            // number and module lines.
            string copy = string.Format(problemInformation, Environment.NewLine, hasp, haspNr, licInfo);

            return copy;
        }

        private static string CreateSubject(bool error, string basicInfo)
        {
            // The error pattern uses user name, basicInfo, an optional period and the version; the
            // log pattern skips {2}{3} and uses the app name, for example "ABC", "Save failed"
            // gives "ABC. Save failed. " plus the version.
            string pattern = error ? "{0}. {2}{3} {1}" : "{0} - logi programu Dalnerix ERP {4} {1}";

            var subject = string.Format(pattern, EnvironmentInfo.GetHASPUserName(), VersionFactory.GetAssemblyFileVersion(), basicInfo, basicInfo.EndsWith(".") ? String.Empty : ".", GetAppName());

            // Flattens again, since the inserted user name, version or app name could carry line
            // breaks.
            subject = ClearData(subject);
            return subject;
        }

        private static string GetZipFileName(bool error)
        {
            // Spaces are removed from the app name, and a dotted timestamp is appended, giving for
            // example "MyAppLogi" followed by ".yyyy.MM.dd.HH.mm.ss" and ".zip".
            return string.Format(GetZipFileNameFormat(error), GetAppName().Replace(" ", string.Empty), DateTime.Now.ToString(".yyyy.MM.dd.HH.mm.ss"));
        }

        private static string GetZipFileNameFormat(bool error)
        {
            return error ? "{0}InformacjeOProblemie{1}.zip" : "{0}Logi{1}.zip";
        }

        public static string GetAppName()
        {
            // The "Name" app setting wins; without it the ERP short name is used.
            return ConfigurationManager.AppSettings["Name"] ?? Optima.ERP.ErpResources.ErpShortName;
        }
        private static void AddAdvancedInfoToLog(LogZipper logZipper, string advancedInfo)
        {
            // Advanced info goes into the zipped logs as a separate text file only when it has
            // content.
            if (!String.IsNullOrEmpty(advancedInfo))
            {
                logZipper.AddItemToOptimaLogs("InformacjeZaawansowaneOProblemie.txt", advancedInfo);
            }
        }  
    }
}
