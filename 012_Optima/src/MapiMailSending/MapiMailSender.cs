/*
 * Sends a MailMessage by one of three routes, tried in order: the application's e-mail editor
 * view, OutlookMailSender when the default client's name contains MICROSOFT OUTLOOK, or a separate
 * MapiMail helper process. For the helper route, the MAPI parameters prepared by the constructor
 * and the converted message are XML-serialized into two named pipes, and the helper is started
 * with both pipe paths. The helper's exit code later raises SendCompleted. _mail and _process are
 * kept between Send and the exit handler. The result of probing the client's MAPI library is
 * cached in static fields that all instances share.
 */
using System;
using System.Net.Mail;
using System.Runtime.InteropServices;
using log4net;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic.Mail;
using Optima.Common.Logic.Mail.MapiParameters;
using Optima.Common.log4netExtensions;
using Optima.Common.Logic.Properties;
using System.Reflection;
using Optima.Common.Logic;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Security.AccessControl;
using System.Xml.Serialization;
using Optima.ERP;
using Optima.Common.Licensing;

namespace MapiMailSending
{
	/// <summary>
	/// Use one instance per send: Send stores the message and the helper process in fields, and the
	/// exit handler reads those fields later.
	/// </summary>
	[System.ComponentModel.Localizable(false)]
    class MapiMailSender : IDisposable
	{
        #region Privates

        private static readonly ILog Log = LogManager.GetLogger(typeof(MapiMailSender));

        /// <summary>
        /// SetMapiParameters replaces this object in the constructor. Send then sets its Action,
        /// send flags and MailClientParameters before serializing it.
        /// </summary>
        private Optima.Common.Logic.Mail.MapiParameters.Parameters _parameters = new Optima.Common.Logic.Mail.MapiParameters.Parameters();

        /// <summary>
        /// Used only by IsMapi32DllNotSimple, to check whether the mail client's MAPI library
        /// exports MAPISendMail.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)]string path);

        [DllImport("kernel32", SetLastError = true)]
        static extern IntPtr GetProcAddress(IntPtr hProcess, [MarshalAs(UnmanagedType.LPStr)]string name);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool FreeLibrary(IntPtr hprocess);

        /// <summary>
        /// The helper process started for the pipe route; the Exited handler reads it and Dispose
        /// releases it.
        /// </summary>
        private System.Diagnostics.Process _process;

        private MailMessage _mail;

        /// <summary>
        /// Cache of the last library probe: accessDll holds the path stored after the probe and
        /// accessedDll its result. Both are static, so every sender shares them.
        /// </summary>
        private static string accessDll = null;
        private static bool accessedDll;

        /// <summary>
        /// Pipe paths passed to the helper as its two command-line arguments. The serialized
        /// Parameters go to the ConfigPipe client and the serialized Message to the MessagePipe
        /// client.
        /// </summary>
        private const string readDir = "\\\\.\\pipe\\ConfigPipe";
        private const string writeDir = "\\\\.\\pipe\\MessagePipe";
        /// <summary>
        /// The helper executables are started by file name; the 64-bit one is chosen when
        /// IsMapi32DllNotSimple returns true.
        /// </summary>
        private const string mapiMailPath32 = "MapiMail.exe";
        private const string mapiMailPath64 = "MapiMail_x64.exe";

        #endregion Privates

        #region Constructors

        /// <summary>
		/// Initializes a new instance of the MapiMailSender class.
		/// </summary>
        public MapiMailSender(IntPtr sender, string userLogin, string password)
        {
            SetMapiParameters(sender, userLogin, password);
        }
        #endregion Constructors

        #region Event handlers
        /// <summary>
        /// Raised with the outcome for the Outlook and helper routes. The editor route opens a view
        /// and returns without raising it.
        /// </summary>
        public event EventHandler<MailSendEventArgs> SendCompleted;
        #endregion

        #region Sender methods

        /// <summary>
        /// NullUserName becomes true when the login is null or empty. The window handle is stored
        /// as an int parent handle.
        /// </summary>
        private void SetMapiParameters(IntPtr userWindowHandle, string userLogin, string password)
		{
            _parameters = new Optima.Common.Logic.Mail.MapiParameters.Parameters();
            _parameters.SetParentHandle((int)userWindowHandle);
            _parameters.LogonParameters.UserName = userLogin;
            _parameters.LogonParameters.Password = password;
            _parameters.LogonParameters.NullUserName = String.IsNullOrEmpty(userLogin) ? true : false;
            _parameters.LogonParameters.Flags = 0;

        }

        /// <summary>
        /// The routes are tried in order and the first that applies returns. The message is
        /// converted to its MAPI form before a route is chosen. show=true sets the send flag value
        /// 8, otherwise the flags are 0.
        /// </summary>
        public void Send(Object ViewManager, MailMessage mail, bool show)
        {
            _mail = mail;
            _parameters.Action = Optima.Common.Logic.Mail.MapiParameters.Action.Send;
            _parameters.SendParameters.Flags = show ? 8 : 0;

            Optima.Common.Logic.Mail.MapiParameters.Message msg = MailConverter.CreateMapiMessage(mail);

            bool useEMailEditor = false;
            // Editor route: it is used only with the WinForms view manager, matched by full type
            // name because ViewManager is typed as Object. It also needs an operator e-mail
            // account and either the CrmPro licence, or CrmProXl outside ErpInfo.IsOptima.
            // Example: account count 1, only CrmProXl and IsOptima true gives false, so the
            // Outlook or helper route is used.
            if ((ViewManager != null) && (ViewManager.GetType().FullName == "Optima.Common.View.WinForms.ViewManager"))
            {
                try
                {
                    int emailAccountDefined = ((CDNBase.IParametryOperatora)OptimaContext.Instance.LoginData.Login.OperatorParam).EMailAccountDefined;
                    bool haveOne = OptimaContext.Instance.LicenseManager.HasLicense(License.CrmPro);
                    bool haveTwo = OptimaContext.Instance.LicenseManager.HasLicense(License.CrmProXl);
                    bool isOptimaScope = ErpInfo.IsOptima;

                    if ((emailAccountDefined > 0) && ((haveOne) || (haveTwo && !isOptimaScope)))
                    {
                        useEMailEditor = true;
                    }
                }
                catch
                {
                    // Any failure while reading operator parameters or licences, such as a failed
                    // cast of OperatorParam, falls back to the other routes.
                    useEMailEditor = false;
                }
            }

            if (useEMailEditor)
            {
                int procID = -2;
                EMailManager _email = new EMailManager();
                _email.Action = EMailAction.SaveOrSend;

                // Recipients are joined as DisplayName<Address> followed by a semicolon and a
                // space. The list therefore keeps a trailing separator, and an address without a
                // display name becomes <Address>.
                foreach (MailAddress ma in mail.Bcc)
                {
                    _email.BCC += ma.DisplayName + "<" + ma.Address + ">; ";
                }

                // An HTML body is stored in both Body and BodyHTML. A plain body goes to Body with
                // an empty BodyHTML, and the HTML flag is set from IsBodyHtml below.
                if (mail.IsBodyHtml)
                {
                    _email.Body = mail.Body;
                    _email.BodyHTML = mail.Body;
                }
                else
                {
                    _email.Body=mail.Body;
                    _email.BodyHTML = "";
                }

                _email.CallProcID = (ProcedureId)procID;
                
                foreach (MailAddress ma in mail.CC)
                {
                    _email.CC += ma.DisplayName + "<" + ma.Address + ">; ";
                }

                foreach (Attachment att in mail.Attachments)
                {
                    // Attachments backed by a FileStream keep their path; attachments built from
                    // other streams are written to a temporary file first.
                    _email.CommonAttachments.Add(new EMailAttachement() { AttachementType = 9, Path = GetAttachmentPath(att) });
                }

                _email.HTML = mail.IsBodyHtml;
                _email.Priorytet = (int)mail.Priority;
                _email.ProcID = (ProcedureId)procID;
                _email.Subject = mail.Subject;

                foreach (MailAddress ma in mail.To)
                {
                    _email.To += ma.DisplayName + "<" + ma.Address + ">; ";
                }

                _email.EvaluateExpressions = true;

                // The view manager's members are reached through ReflectionHelper because only its
                // type name was checked. The new editor view receives the EMailManager in MailInfo
                // and is shown as an MDI child.
                Object view = ReflectionHelper.InvokeMethod(ViewManager, "CreateView", ViewId.EmailEdycja);
                ReflectionHelper.SetProperty(view, "MailInfo", _email);
                ReflectionHelper.InvokeMethod(ViewManager, "ShowMdiChild", view);

                return;
            }

            if (IsOutlookDefault())
            {
                OutlookMailSender outlookConnector = new OutlookMailSender();
                try
                {
                    // A false result is reported as a failure with an empty message. Exceptions
                    // are logged and reported through SendCompleted instead of reaching the
                    // caller.
                    bool result = outlookConnector.Send(mail, show, _parameters);
                    OnSend(result ? new MailSendEventArgs(mail, true) : new MailSendEventArgs(mail, false, ""));
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    // Reflection wraps the exception thrown by the Outlook call, so the inner
                    // exception is logged and its message reported.
                    Log4NetExtensions.ErrorSpec(Log, Resources.EMail_BladComOutlook + " (TIE)", ex.InnerException);
                    OnSend(new MailSendEventArgs(mail, false, ex.InnerException.Message));
                }
                catch (Exception ex)
                {
                    Log4NetExtensions.ErrorSpec(Log, Resources.EMail_BladComOutlook + " (E)", ex);
                    OnSend(new MailSendEventArgs(mail, false, ex.Message));
                }
                return;
            }

            // Helper route: the client's DLLPath from the registry, or mapi32.dll, is probed to
            // choose the helper's bitness. The same path is passed to the helper in
            // MailClientParameters.
            var mapiDllPath = GetMapiDllPath(GetDefaultMailClient());
            var use64Bit = IsMapi32DllNotSimple(mapiDllPath);
            var pipeOut = new IpcPipeClient(writeDir);
            var pipeIn = new IpcPipeClient(readDir);
            _parameters.MailClientParameters = mapiDllPath;

            // Both payloads are written before the helper starts; the helper receives the same two
            // pipe paths as arguments.
            WriteDataToPipe(pipeIn, typeof(Optima.Common.Logic.Mail.MapiParameters.Parameters), _parameters);
            WriteDataToPipe(pipeOut, typeof(Optima.Common.Logic.Mail.MapiParameters.Message), msg);

            StartSenderProcess(use64Bit);
            // EnableRaisingEvents must be true or Exited never fires.
            _process.Exited += _process_Exited;
            _process.EnableRaisingEvents = true;
        }

        private void _process_Exited(object sender, EventArgs e)
        {
            // Only exit code -1 counts as a failure, and the helper's standard output and error
            // text are appended after a new line. Any other code, including other non-zero values,
            // is reported as success.
            var result = _process.ExitCode;
            OnSend(result == -1
                ? new MailSendEventArgs(_mail, false, $"{Environment.NewLine}{_process.StandardOutput.ReadToEnd()} {_process.StandardError.ReadToEnd()}")
                : new MailSendEventArgs(_mail, true));
        }

        private void WriteDataToPipe(IpcPipeClient pipeWriter, Type type, object obj)
        {
            // XmlSerializer needs the declared type, so it is passed separately and Parameters and
            // Message each get their own serializer.
            var ser = new XmlSerializer(type);
            using (StringWriter sw = new StringWriter())
            {
                ser.Serialize(sw, obj);
                pipeWriter.Message = sw.ToString();
            }

            pipeWriter.WriteMessage();
        }

        private void StartSenderProcess(bool use64Bit)
        {
            // Standard output and error are redirected so the Exited handler can read the helper's
            // messages. Redirection requires UseShellExecute to be false.
            var startInfo = new ProcessStartInfo(use64Bit ? mapiMailPath64 : mapiMailPath32, $"{readDir} {writeDir}");

            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;

            _process = Process.Start(startInfo);
        }

        public bool IsOutlookDefault()
        {
            var email_client = GetDefaultMailClient();
            // Case-insensitive substring test done by upper-casing; a null or empty client name is
            // never treated as Outlook.
            return (!string.IsNullOrEmpty(email_client) && email_client.ToUpper().Contains("MICROSOFT OUTLOOK"));
        }

        public string GetDefaultMailClient()
        {
            // The configured client name wins. The registry default value under
            // SOFTWARE\Clients\Mail is read only when the configured value is null or white space:
            // first for the current user, then for the machine if the user key is missing or its
            // value is empty. If nothing is found, the configured value is returned unchanged and
            // may be null or blank.
            string mailClient = OptimaContext.Instance.ConfigAccess.GetValue("KlientPocztyEmail");

            if (string.IsNullOrWhiteSpace(mailClient))
            {
                using (var currentUser = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Clients\Mail"))
                {
                    if (currentUser != null)
                    {
                        mailClient = currentUser.GetValue("") as string;
                    }

                    if ((currentUser == null) || string.IsNullOrEmpty(mailClient))
                    {
                        using (var localMachine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\Mail"))
                        {
                            if (localMachine != null)
                            {
                                mailClient = localMachine.GetValue("") as string;
                            }
                        }
                    }
                }
            }
            return mailClient;
        }

        public string GetMapiDllPath(string emailClientName)
        {
            // Falls back to mapi32.dll when the client's HKLM key or its DLLPath value is missing;
            // the key is opened with read/execute rights only.
            string mapiDllPath = "mapi32.dll";
            using (var key = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\Clients\Mail\{emailClientName}", RegistryRights.ExecuteKey))
            {
                if (key != null && key.GetValue("DLLPath") != null)
                {
                    mapiDllPath = key.GetValue("DLLPath").ToString();
                }
            }

            return mapiDllPath;
        }

        public bool IsMapi32DllNotSimple(string dllPath)
        {
            // A call whose argument equals accessDll returns the cached result without loading the
            // library.
            if (accessDll == dllPath)
            {
                return accessedDll;
            }
            
            // Returns true when the library cannot be loaded or does not export MAPISendMail, and
            // in both cases Send starts the 64-bit helper. Environment variables in a registry
            // path are expanded before loading.
            bool result = true;
            dllPath = Environment.ExpandEnvironmentVariables(dllPath);
            var module = LoadLibrary(dllPath);
            if (module != IntPtr.Zero)
            {
                var address = GetProcAddress(module, "MAPISendMail");
                if (address != IntPtr.Zero)
                {
                    result = false;
                }

                // The module is freed as soon as the export has been checked; only the boolean
                // result is kept.
                FreeLibrary(module);
            }
            accessDll = dllPath;
            accessedDll = result;
            return accessedDll;
        }

        #endregion Sender methods

        #region Helpers

        /// <summary>
        /// Changes only the pending action on _parameters; Send always resets it to Action.Send.
        /// </summary>
        public void Read()
		{
            _parameters.Action = Optima.Common.Logic.Mail.MapiParameters.Action.Read;
        }

        private static string GetAttachmentPath(Attachment att)
        {
            // A file-backed attachment is referenced by its own file name, without copying.
            if (att.ContentStream is FileStream)
            {
                return ((FileStream)att.ContentStream).Name;
            }

            // Each copied attachment gets its own GUID-named temporary folder, so attachments with
            // the same name do not overwrite each other. Path.GetFileName drops any folder part of
            // att.Name, and a missing name becomes attachment.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string name = String.IsNullOrEmpty(att.Name) ? "attachment" : Path.GetFileName(att.Name);
            string path = Path.Combine(dir, name);
            // Seekable streams are rewound in case they were already read; a non-seekable stream
            // is copied from its current position.
            if (att.ContentStream.CanSeek)
            {
                att.ContentStream.Position = 0;
            }

            using (var fs = File.Create(path))
            {
                att.ContentStream.CopyTo(fs);
            }

            return path;
        }

        /// <summary>
        /// Handlers run on the thread that calls OnSend; for the helper route, that is the thread
        /// raising Process.Exited.
        /// </summary>
        private void OnSend(MailSendEventArgs e)
        {
            if (SendCompleted != null)
            {
                SendCompleted(this, e);
            }
        }

        /// <summary>
        /// Releases only the helper process object; a helper that is still running is not stopped.
        /// </summary>
        public void Dispose()
        {
            _process?.Dispose();
        }
        #endregion Helpers
    }
}
