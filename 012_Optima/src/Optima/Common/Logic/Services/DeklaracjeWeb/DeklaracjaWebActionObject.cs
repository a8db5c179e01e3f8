/*
 * Lets a COM caller hand back a result object from the web declarations screen and act on it. Run
 * reads the action type and either prepares an e-mail carrying the declaration PDF or stores
 * navigation data for the caller to read. For mail, the employee's details are loaded from the
 * database when EmployeeId is positive. A file name and an optional PDF password are derived from
 * those details, and the PDF is renamed and attached. The message is then shown through the mail
 * manager, using the view manager the caller set. Navigation only copies the token and navigation
 * type into the public properties.
 */
using Optima.Common.Licensing;
using Optima.Common.Logic.Wydruki;



using System;
using System.IO;
using System.Net.Mail;
using Optima.Common.View;
using Optima.Common.Logic.Mail;
using Optima.Common.Logic.Services.DeklaracjeWeb.Common;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services.DeklaracjeWeb {
    /// <summary>
    /// Registered for COM with a fixed class id and ProgId, exposing only
    /// IDeklaracjaWebActionObject as its interface and raising events through
    /// DeklaracjaWebActionObjectEvents.
    /// </summary>
    [ComVisible(true)]
    [Guid("7BC00EAF-F3D2-4B41-8B61-74CD7B03483E")]
    [ProgId("Optima.DeklaracjaWebActionObject")]
    [ComDefaultInterface(typeof(IDeklaracjaWebActionObject))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(DeklaracjaWebActionObjectEvents))]
    public class DeklaracjaWebActionObject : IDeklaracjaWebActionObject {
        public object ViewManager
        {
            get => _viewManager;
            set => _viewManager = value;
        }
        public int EmployeeId { get => _employeeId; set => _employeeId = value; }
        public string Symbol { get => _symbol; set => _symbol = value; }
        public string Token { get => _token; set => _token = value; }
        public bool CanNavigate { get => _canNavigate; set => _canNavigate = value; }
        public NavigationType? NavigationType { get => _navigationType; set => _navigationType = value; }

        private string _email;
        private string _fileName;
        private string _fileNameEmp;
        private string _password;
        private DesktopReturnDataMailDto _mailDto;
        private DesktopReturnDataNavigationDto _navigationDto;
        /// <summary>
        /// Typed as object so any view manager can pass through COM; SendMail opens the password
        /// dialog only when its runtime type is the WinForms view manager.
        /// </summary>
        private object _viewManager;
        private int _employeeId;
        private string _symbol;
        private string _token;
        private bool _canNavigate;
        private NavigationType? _navigationType;

        /// <summary>
        /// The mail fields start empty so the empty-string checks in SendMail and the concatenation
        /// in PrepareFileName work before, or without, any employee data.
        /// </summary>
        public DeklaracjaWebActionObject()
        {
            _email = string.Empty;
            _fileName = string.Empty;
            _fileNameEmp = string.Empty;
            _password = string.Empty;
        }
        public void Run(object parameters)
        {
            // The parameter must implement IDesktopReturnDataDto or the cast throws; action types
            // other than the two handled here are ignored silently.
            switch (((IDesktopReturnDataDto)parameters).ActionType)
            {
                case DesktopReturnDataActionType.SendMail:
                    _mailDto = parameters as DesktopReturnDataMailDto;
                    SendMail();
                    break;
                case DesktopReturnDataActionType.NavigateToDeclaration:
                    _navigationDto = parameters as DesktopReturnDataNavigationDto;
                    Navigate();
                    break;
            }
        }

        private void SendMail()
        {
            // When that access flag is set, mailing requires the named license; without it a
            // message is shown and no mail is prepared.
            if (OptimaContext.IsCivAccessGranted && !OptimaContext.Instance.LicenseManager.HasLicense(License.PROFIT_COMPLETE_INFO_VEND))
            {
                OptimaContext.Instance.MessageShower.ShowMessage(OptimaMessageId.LicenseRequired);
                return;
            }

            string file = _mailDto.FilePath;
            bool encrypt = _mailDto.Encrypt;
            // Nothing happens when the DTO carries no path or the file no longer exists.
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return;

            MailManager mailManager = new MailManager();
            MailMessage message = new MailMessage();
            // The order matters: PrepareFileName builds on the surname and first name that
            // PreparePersonalData stores.
            PreparePersonalData();
            PrepareFileName();

            #region WYKONYWANIE MAILA
            if (encrypt)
            {
                // The password can still be empty here only when no employee was loaded, because
                // PreparePersonalData falls back to PESEL or birth date; the dialog is offered
                // only for the WinForms view manager.
                if (string.IsNullOrEmpty(_password) && ViewManager.GetType().FullName == "Optima.Common.View.WinForms.ViewManager")
                {
                    dynamic model = ((dynamic)ViewManager).CreateView(ViewId.WyborHaslaPDF);
                    using (model)
                    {
                        model.InformationLabelText = Properties.Resources.DeklaracjaWebActionObject_PodajHasloDlaWydrukuPracownika;
                        if (model.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            _password = model.Password;
                    }
                }
                // If the dialog was cancelled or could not be shown, the PDF is sent unencrypted.
                if (!string.IsNullOrEmpty(_password))
                {
                    PdfEncrypter pe = new PdfEncrypter();
                    pe.Encrypt(file, _password);
                }
            }

            // Without an address no recipient is added to the message.
            if (!string.IsNullOrEmpty(_email))
            {
                message.To.Add(new MailAddress(_email));
            }
            message.Subject = string.Format(Properties.Resources.DeklaracjaWebActionObject_Deklaracja, _symbol);
            // The PDF is renamed in its own folder, replacing any file of the same name; for
            // example, _fileNameEmp "Surname_Name_X1" gives "Surname_Name_X1.pdf".
            string newFile = Path.Combine(Path.GetDirectoryName(file), _fileNameEmp + ".pdf");
            if (File.Exists(newFile))
                File.Delete(newFile);
            File.Move(file, newFile);
            // The attachment is disposed once Show returns.
            using (Attachment attachment = new Attachment(newFile))
            {
                message.Attachments.Add(attachment);
                mailManager.Show(ViewManager, message);
            }

            #endregion
        }

        private void PreparePersonalData()
        {
            if (_employeeId > 0)
            {
                using (CDNBase.AdoSessionClass session = (CDNBase.AdoSessionClass)OptimaContext.Instance.OptimaAccess.CreateSession())
                {
                    CDNPrac.IPracownik employee = (CDNPrac.IPracownik)session.CreateObject("CDN.Pracownicy", "PRA_PraId = " + _employeeId);
                    DateTime today = DateTime.Now;
                    // Name, e-mail and PESEL come from the employee's history entry valid at the
                    // current date and time.
                    CDNPrac.IHistoria emp = (CDNPrac.IHistoria)employee.Historia[today];
                    _email = emp.Email;
                    _fileName = emp.Nazwisko + "_" + emp.Imie1;
                    _password = employee.HasloDoWydrukow;
                    if (string.IsNullOrEmpty(_password))
                    {
                        // Fallback password: the PESEL, or the birth date as yyyyMMdd when PESEL
                        // is empty; a birth date of 5 March 1990 gives "19900305".
                        _password = string.IsNullOrEmpty(emp.Pesel) ? emp.DataUr.ToString("yyyyMMdd") : emp.Pesel;
                    }
                }
            }
        }

        private void PrepareFileName()
        {
            // For example, _fileName "Surname_Name" and _symbol "X1" give "Surname_Name_X1"; with
            // no employee loaded the result is just "X1".
            if (!string.IsNullOrEmpty(_fileName))
            {
                _fileNameEmp = _fileName + "_";
            }
            _fileNameEmp += _symbol;
        }
        
        private void Navigate()
        {
            // The COM caller reads Token and NavigationType afterwards; CanNavigate is not changed
            // here.
            Token = _navigationDto.Token;
            NavigationType = _navigationDto.NavigationType;
        }
    }
}
