/*
 * Sends a System.Net.Mail message by one of three routes, chosen in Send: the program's own e-mail
 * editor view, Outlook driven through COM when the default mail client name contains "MICROSOFT
 * OUTLOOK", or otherwise a separate MapiMail process. The constructor fills the logon part of the
 * shared Parameters object, and Send sets its action and send flags before any route uses it. On
 * the MapiMail route the parameters and the converted message are XML-serialized into two
 * PipeServer instances, each listening on its own thread. The child process is then started with
 * both pipe names as arguments, and its Exited handler turns the exit code into a MailSent event.
 * The Outlook route raises MailSent synchronously, while the editor route raises nothing and
 * leaves the result to the opened view. The last probed MAPI DLL path and its result are kept in
 * static fields shared by all instances.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Xml.Serialization;
using log4net;
using MailMapiConversion;
using Microsoft.Win32;
using NamedPipeMessaging;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.log4netExtensions;
using Optima.Common.Logic;
using Optima.Common.Logic.Mail;
using Optima.Common.Logic.Mail.MapiParameters;
using Optima.Common.Logic.Properties;
using OutlookDelivery;
using SD = System.Diagnostics;

namespace MapiInterop
{
    /// <summary>
    /// Wrapper for MapiMail
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    internal class MapiMailSender : IDisposable
    {
        /// <summary>
        /// Zdarzenie wysylania wiadomosci przez MAPI
        /// </summary>
        public event EventHandler<MailSendEventArgs> MailSent;
        /// <summary>
        /// Process
        /// </summary>
        SD::Process process;
        /// <summary>
        /// Logger used for logging messages
        /// </summary>
        static readonly ILog Log = LogManager.GetLogger(typeof(MapiMailSender));
        /// <summary>
        /// Nazwa potoku
        /// </summary>
        private static readonly String ConfigPipeName = @"\\.\pipe\ConfigPipe";
        /// <summary>
        /// Passed together with ConfigPipeName as the two command-line arguments of the started
        /// process; the config pipe carries the serialized Parameters and this pipe the serialized
        /// Message.
        /// </summary>
        private static readonly String MessagePipeName = @"\\.\pipe\MessagePipe";
        /// <summary>
        /// Nazwa pliku wykonywalnego wysylajacego 
        /// </summary>
        private static readonly String MailProcess = @"MapiMail.exe";
        /// <summary>
        /// Started instead of MailProcess when IsMapiUnavailable returns true, that is, when
        /// MAPISendMail could not be found from inside this process.
        /// </summary>
        private static readonly String MailProcess_x64 = @"MapiMail_x64.exe";

        //kontrola dostępności MAPI
        private static string lastMapi32Path = null;
        /// <summary>
        /// Cache for IsMapiUnavailable. It is static, so it is shared by every instance; while
        /// lastMapi32Path is still null, any non-null path is probed.
        /// </summary>
        private static bool lastVersionStatus = false;

        /// <summary>
        /// Wiadomosc wyslana przez MAPI
        /// </summary>
        System.Net.Mail.MailMessage mailMessage;
        /// <summary>
        /// Created by the constructor; Send and Read change only Action and the send flags. The
        /// object is either serialized to the config pipe or handed to OutlookMailSender.
        /// </summary>
        private Optima.Common.Logic.Mail.MapiParameters.Parameters _mapiParameters;

        /// <summary>
        /// Tworzy obiekt typu <see cref="MapiMailSender"/>
        /// </summary>
        /// <param name="parentHandle">Uchwyt do okna z którego został wysłany mail</param>
        public MapiMailSender(IntPtr parentHandle, String userName, String pwd)
        {
            // The user name and password are stored as given; an empty user name switches the
            // logon to the no-credentials form.
            InitializeMapiParameters(parentHandle, userName, pwd);
        }

        private void InitializeMapiParameters(IntPtr parentHandle, String userName, String pwd)
        {
            _mapiParameters = new Optima.Common.Logic.Mail.MapiParameters.Parameters();

            // Stored through ToInt64, so the handle keeps the same width whether this process runs
            // as 32-bit or 64-bit.
            _mapiParameters.SetParentHandle(parentHandle.ToInt64());
            _mapiParameters.LogonParameters.UserName = userName;
            _mapiParameters.LogonParameters.Password = pwd;
            // For example, a null or "" user name gives true, and the Outlook route then calls
            // Logon with null profile and password.
            _mapiParameters.LogonParameters.NullUserName = string.IsNullOrEmpty(userName);
            // A value of 0 has neither the Dialog nor the NewSession bit set, so the Outlook Logon
            // receives false for both of those arguments.
            _mapiParameters.LogonParameters.Flags = 0;
        }

        /// <summary>
        /// Wysyla wiadomosc przez edytor e-mail programu, Outlooka albo proces MapiMail
        /// </summary>
        public void Send(object ViewManager, MailMessage mail, Boolean show)
        {
            this.mailMessage = mail;
            _mapiParameters.Action = Optima.Common.Logic.Mail.MapiParameters.Action.Send;
            // Showing the message selects EditMail; otherwise Default is used.
            _mapiParameters.SendParameters.Flags = show ? (int)SendFlags.EditMail : (int)SendFlags.Default;

            // Converted before any route is chosen, but this instance is written only to the
            // message pipe; SendViaOutlook converts the MailMessage again itself.
            Message emailMessage = MapiMessageExtensions.ToMapiMessage(mail);

            bool useEmailEditor = false;

            // The editor route is considered only when the runtime type's full name matches
            // exactly; the view is then driven through reflection by method and property names.
            if (ViewManager != null && ViewManager.GetType().FullName == "Optima.Common.View.WinForms.ViewManager")
            {
                try
                {
                    int emailAccountsCount = OptimaContext.Instance.LoginData.Login.OperatorParam.EMailAccountDefined;
                    bool allowEmailMerge = OptimaContext.Instance.LicenseManager.HasLicense(License.EMailHandel);
                    bool allowEmailMergeFK = OptimaContext.Instance.LicenseManager.HasLicense(License.eMailFinanseKsiegowosc);
                    bool isErp = Optima.ERP.ErpInfo.IsOptima;

                    // The editor is used only when at least one e-mail account is defined and
                    // either the EMailHandel license is present, or the eMailFinanseKsiegowosc
                    // license is present while IsOptima is false. For example, 2 accounts, no
                    // EMailHandel, the FK license and IsOptima true give false.
                    if (emailAccountsCount > 0)
                    {
                        if (allowEmailMerge || (allowEmailMergeFK && !isErp))
                        {
                            useEmailEditor = true;
                        }
                    }
                }
                catch  
                {
                    // Any failure while reading the context or the licenses falls back to the
                    // Outlook or MapiMail route instead of aborting the send.
                    useEmailEditor = false;
                }
            }

            if (useEmailEditor)
            {
                // The same value is cast to ProcedureId for both CallProcID and ProcID.
                int procId = -2;
                Optima.Common.Logic.Wydruki.EMailManager mailManager = new Optima.Common.Logic.Wydruki.EMailManager();
                mailManager.Action = Optima.Common.Logic.Wydruki.EMailAction.SaveOrSend;
                // Each address is appended as DisplayName<Address> followed by "; ". An empty
                // display name leaves only the bracketed address, and the last entry keeps its
                // trailing separator.
                foreach (MailAddress adr in mail.Bcc)
                    mailManager.BCC += adr.DisplayName + "<" + adr.Address + ">; ";

                if (mail.IsBodyHtml)
                {
                    // For HTML mail the same text goes into both Body and BodyHTML; plain text
                    // leaves BodyHTML empty. The HTML flag itself is set separately below.
                    mailManager.Body = mail.Body;
                    mailManager.BodyHTML = mail.Body;
                }
                else
                {
                    mailManager.Body = mail.Body;
                    mailManager.BodyHTML = "";
                }
                mailManager.CallProcID = (Optima.Common.ProcedureId)procId;
                foreach (MailAddress adr in mail.CC)
                    mailManager.CC += adr.DisplayName + "<" + adr.Address + ">; ";
                foreach (System.Net.Mail.Attachment att in mail.Attachments)
                    mailManager.CommonAttachments.Add(new Optima.Common.Logic.Wydruki.EMailAttachement() { AttachementType = 9, Path = GetAttachmentPath(att) });

                mailManager.HTML = mail.IsBodyHtml;
                // MailPriority is cast to its numeric value: Normal 0, Low 1, High 2.
                mailManager.Priorytet = (int)mail.Priority;
                mailManager.ProcID = (Optima.Common.ProcedureId)procId;
                mailManager.Subject = mail.Subject;

                foreach (MailAddress adr in mail.To)
                    mailManager.To += adr.DisplayName + "<" + adr.Address + ">; ";
                mailManager.EvaluateExpressions = true;

                // MailInfo must be set on the created view before ShowMdiChild displays it.
                object emailView = ReflectionHelper.InvokeMethod(ViewManager, "CreateView", Optima.Common.View.ViewId.EmailEdycja);
                ReflectionHelper.SetProperty(emailView, "MailInfo", mailManager);
                ReflectionHelper.InvokeMethod(ViewManager, "ShowMdiChild", emailView);

                // Returns without raising MailSent; the shown editor view owns the rest of the
                // send.
                return;
            }

            //wysyłka przez Outlooka, jeśli jest domyślnym klientem poczty
            if (IsOutlookDefaultClient()) 
            {
                // SendViaOutlook either returns or throws. A true result reports success with a
                // null error, and a false one reports failure with an empty message.
                var outlookSender = new OutlookMailSender();
                try
                {
                    if (outlookSender.SendViaOutlook(mail, show, _mapiParameters))
                    {
                        OnMailSend(new MailSendEventArgs(mail, true, null));
                    }
                    else
                    {
                        OnMailSend(new MailSendEventArgs(mail, false, ""));
                    }
                }
                catch (System.Reflection.TargetInvocationException tie)
                {
                    // The reflection-based COM calls wrap Outlook errors in
                    // TargetInvocationException, so the inner exception is both logged and
                    // reported.
                    Log.ErrorSpec(Resources.EMail_BladComOutlook + " (TIE)", tie.InnerException);
                    OnMailSend(new MailSendEventArgs(mail, false, tie.InnerException.Message));
                }
                catch (Exception ex)
                {
                    Log.ErrorSpec(Resources.EMail_BladComOutlook + " (E)", ex);
                    OnMailSend(new MailSendEventArgs(mail, false, ex.Message));
                }
            }
            else
            {
                //wyslij przez Maila

                //pobieranie sciezki do dll wykorzystywanego klienta pocztowego
                string path = GetMailClientDllPath(GetCurrentMailClient());
                //sprawdzenie, czy biblioteke MAPI da sie zaladowac w biezacym procesie
                bool old = IsMapiUnavailable(path);

                //utworzenie kanalu komunikacyjnego
                PipeServer pipeConfigClient = new PipeServer(ConfigPipeName);
                // Both pipe servers are created and started before StartProcess, so that the child
                // has endpoints to connect to; each writes its message once and then closes.
                PipeServer pipeMessageClient = new PipeServer(MessagePipeName);

                //ustaw sciezke do mapi
                _mapiParameters.MailClientParameters = path;

                //wyslij konfiguracje
                Serialize(pipeConfigClient, typeof(Optima.Common.Logic.Mail.MapiParameters.Parameters), _mapiParameters);

                //wyslij wiadomosc
                Serialize(pipeMessageClient, typeof(Message), emailMessage);

                //uruchomienie procesu MapiMail
                StartProcess(old);

                // Without EnableRaisingEvents, Exited never fires. MailSent for this route is
                // therefore raised asynchronously, after the child ends and off the calling
                // thread.
                process.EnableRaisingEvents = true;
                process.Exited += new EventHandler(ProcessExited);
            }
        }

        private void ProcessExited(Object sender, EventArgs args)
        {
            // Only an exit code of -1 counts as failure, and its message is a newline, the child's
            // standard output, a space and its standard error. Any other code, such as 0 or 3, is
            // reported as success.
            int exitCode = process.ExitCode;

            if (exitCode == -1)
            {
                OnMailSend(new MailSendEventArgs(mailMessage, false, Environment.NewLine + process.StandardOutput.ReadToEnd() + " " + process.StandardError.ReadToEnd()));
            }
            else
            {
                OnMailSend(new MailSendEventArgs(mailMessage, true, null));
            }
        }

        /// <summary>
        /// Serializacja obiektu i przekazanie go do potoku
        /// </summary>
        private void Serialize(PipeServer pipeClient, Type type, Object @object)
        {
            // The whole object is serialized to an in-memory XML string; PipeServer then writes it
            // to the client as UTF-16 bytes.
            XmlSerializer serializer = new XmlSerializer(type);

            using (StringWriter sw = new StringWriter())
            {
                serializer.Serialize(sw, @object);
                pipeClient.Message = sw.ToString();
            }

            // Must follow setting Message, because the listening thread writes whatever Message
            // holds once a client connects.
            pipeClient.Start();
        }

        private void StartProcess(bool old)
        {
            // Both pipe names are joined with one space into the argument string. Standard output
            // and standard error are redirected so that ProcessExited can read them on failure.
            SD::ProcessStartInfo info = new SD::ProcessStartInfo(old ? MailProcess_x64 : MailProcess, String.Format("{0} {1}", ConfigPipeName, MessagePipeName));
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            // Requires UseShellExecute to be false, which is set above.
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            process = SD::Process.Start(info);
        }

        /// <summary>
        /// Odpala zdarzenie MailSent
        /// </summary>
        /// <param name="args">Wynik wysylki</param>
        private void OnMailSend(MailSendEventArgs args)
        {
            // Raised only when there is at least one subscriber; the Outlook route raises it on
            // the caller's thread, while the MapiMail route raises it from the Exited handler.
            if (MailSent != null)
                MailSent(this, args);
        }

        /// <summary>
        /// Attachments backed by a FileStream keep their path; attachments built from other
        /// streams are written to a temporary file first.
        /// </summary>
        private static string GetAttachmentPath(System.Net.Mail.Attachment att)
        {
            // A FileStream already has a file, so its Name is returned and nothing is copied.
            if (att.ContentStream is FileStream)
                return ((FileStream)att.ContentStream).Name;

            // Each call gets a new temp subdirectory named by a GUID in 32-hex-digit form, so
            // attachments with the same file name do not collide.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Path.GetFileName strips any directory part from att.Name; an empty or null name
            // gives the file name "attachment".
            string path = Path.Combine(dir, String.IsNullOrEmpty(att.Name) ? "attachment" : Path.GetFileName(att.Name));
            if (att.ContentStream.CanSeek)
                att.ContentStream.Position = 0;
            using (var fs = File.Create(path))
                att.ContentStream.CopyTo(fs);
            return path;
        }

        /// <summary>
        /// Zwalnia process
        /// </summary>
        public void Dispose()
        {     
            // Only the MapiMail process is held here; the other routes keep nothing to release.
            if (process != null)
                process.Dispose();
        }

        public bool IsOutlookDefaultClient()
        {
            string client = GetCurrentMailClient(); 
            // Case-insensitive substring test; for example, a client value of "Microsoft Outlook"
            // gives true, and null or empty gives false.
            return !string.IsNullOrEmpty(client) && client.ToUpper().Contains("MICROSOFT OUTLOOK");
        }

        public String GetCurrentMailClient()
        {

            //pobierz wartość z konfiguracji operatora
            string defaultClient = OptimaContext.Instance.ConfigAccess.GetValue("KlientPocztyEmail");
            //pobierz domyślny klient z preferencji
            if (string.IsNullOrWhiteSpace(defaultClient))
            {
                //trzeba przeszukać aktualnego operatora
                using (RegistryKey current = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Clients\Mail"))
                {
                    if (current != null)
                    {
                        defaultClient = current.GetValue("") as String;
                    }

                    // Falls back to HKLM when the HKCU key is missing or its default value is
                    // empty; the method returns null when neither has a value.
                    if (current == null || String.IsNullOrEmpty(defaultClient))
                    {
                        using (RegistryKey machine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\Mail"))
                        {
                            if (machine != null)
                            {
                                defaultClient = machine.GetValue("") as String;
                            }
                        }
                    }
                }
            }
            return defaultClient;
        }

        public String GetMailClientDllPath(String mailClientName)
        {
            // Used when the client's key or its DLLPath value is missing. A null client name opens
            // the base Mail key itself, because concatenating null adds nothing.
            String dllPath = @"mapi32.dll";  //Sciezka do dll uzywanego klienta poczty

            // ExecuteKey gives read-only access, which is enough for GetValue.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\Mail\" + mailClientName, RegistryRights.ExecuteKey))
            {
                    if (key != null && key.GetValue("DLLPath") != null)
                    {
                        dllPath = key.GetValue("DLLPath").ToString();
                    }
            }

            return dllPath;
        }


        /// <summary>
        /// These kernel32 imports serve only IsMapiUnavailable, which loads a DLL just long enough
        /// to look up one export.
        /// </summary>
        [DllImport("kernel32.dll")]

        //pobieranie HANDLE do biblioteki
        private static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string lpszLib);


        /// <summary>
        /// Export names are ANSI strings, so the name is marshalled as LPStr and no A/W suffix is
        /// searched for.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention
             =CallingConvention.StdCall)]

        static extern IntPtr GetProcAddress(IntPtr hModule,

            [MarshalAs(UnmanagedType.LPStr)] string procName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        // Zwalnia biblioteke zaladowana przez LoadLibrary

        private static extern bool FreeLibrary(IntPtr hModule);

        //zwraca wartosc true, gdy biblioteki nie udalo sie zaladowac albo nie udostepnia ona funkcji MAPISendMail
        //zwraca false, gdy biblioteka udostepnia funkcje MAPISendMail
        public bool IsMapiUnavailable(String path)
        {
            //sprawdz czy zapamietano aktualna sciezke
            if (lastMapi32Path == path)
                return lastVersionStatus;

            //nowy zapamietaj nowe status
            //zmienna określająca czy MAPI jest niedostepne
            Boolean isOld = true;
            // Resolves environment variables in the registry DLLPath value before LoadLibrary. The
            // already expanded value is what gets cached.
            path = Environment.ExpandEnvironmentVariables(path);

            // A DLL that cannot be loaded into this process, for example one built for another
            // bitness, returns IntPtr.Zero and leaves isOld true.
            IntPtr ptr = LoadLibrary(path);

            // check the load
            if (ptr != IntPtr.Zero)
            {
                // access the function
                IntPtr ptr2 = GetProcAddress(ptr, "MAPISendMail");
                // Only a found MAPISendMail export sets the result to false; a loaded DLL without
                // it still counts as unavailable.
                if (ptr2 != IntPtr.Zero)
                {
                    isOld = false;
                }
                // The library is released at once, because only the presence of the export
                // matters.
                FreeLibrary(ptr);
            }

            //zapamiętaj dane
            lastMapi32Path = path;
            // Remembered for the next call with the same path, which then skips LoadLibrary.
            lastVersionStatus = isOld;

            return lastVersionStatus;
        }

        public void Read()
        {
            // Only the action changes; nothing is sent or started here.
            _mapiParameters.Action = Optima.Common.Logic.Mail.MapiParameters.Action.Read;
        }
    }
}
