/*
 * Collects a certificate file, a key file, a password and a save-password choice for offline KSeF
 * use. The accept button is enabled only when both pickers hold paths to existing files and the
 * password is non-empty. Clicking accept records the chosen paths. When terminal-client data is in
 * use, it first copies the files to temporary names and records those instead. Closing with OK
 * then checks the password against the recorded key file, unless the fake value is active, and
 * keeps the dialog open when the check fails.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.KSeF;
using Optima.Common.View;
using Optima.Common.View.KSeF;
using Optima.Common.View.WinForms;
using Optima.Common.View.Presenters.KSeF;
using Optima.Common.View.WinForms.Controls;
using System.Security;
using System.IO;

using OpFormForParams = Priteno.Common.View.WinForms.OpFormForParams;
namespace Optima.Common.View.WinForms.KSeF
{
    [View(ViewId.KSeFCerificateOfflineView)]
    [Procedure(ProcedureId.KSeFCerificateOfflineView)]     
    public partial class KSeFCerificateOfflineView : OpFormForParams, IKSeFCerificateOfflineView
    {
        #region prywatne zmienne
            /// <summary>
            /// _cert and _key back CrtFileName and KeyFileName. They start empty and are filled by
            /// SaveFilesNames on accept.
            /// </summary>
            private KSeFCerificateOfflinePresenter _presenter = null;
            private string _cert;
            private string _key;
            private bool _useFakeValue = false;  
        #endregion             
    
        #region Konstruktor
        public KSeFCerificateOfflineView() 
        {             
            InitializeComponent();
            this._cert = string.Empty;
            this._key = string.Empty;
        }

        /// <summary>
        /// Both pickers open existing files only. Their terminal-client mode follows the
        /// application setting read by UseClientFiles.
        /// </summary>
        public KSeFCerificateOfflineView(ViewContext context) : base(context) 
        {             
            InitializeComponent();
            this._cert = string.Empty;
            this._key = string.Empty;

            this._presenter = new KSeFCerificateOfflinePresenter(this);
            this.AttachPresenter(this._presenter); 

            this.uxCertificatePicker.Mode = this.uxPriveteKeyPicker.Mode = Optima.Common.View.Common.FilePickerMode.OpenFile;
            this.uxCertificatePicker.CheckFileExists = this.uxPriveteKeyPicker.CheckFileExists = DevExpress.Utils.DefaultBoolean.True;
            this.uxPassword.Properties.UseSystemPasswordChar = true;
            this.uxPriveteKeyPicker.UseDataFromTerminalClient = this.uxCertificatePicker.UseDataFromTerminalClient = UseClientFiles();
        }

        /// <summary>
        /// Any non-zero application setting counts as true.
        /// </summary>
        private bool UseClientFiles()
        {
            return OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;
        }

        #endregion   

        #region Interakcja z UI
        private void OnEditValueChanged(object sender, EventArgs e)
        {
            SetAcceptButton();
        }

        private void SetAcceptButton()
        {
            OpButton acceptButton = this.AcceptButton as OpButton;
            if (acceptButton != null)
            {
                // ReadOnly becomes true if any of the five checks fails. For example, a valid
                // certificate, a valid key and an empty password still block accept.
                acceptButton.ReadOnly = string.IsNullOrEmpty(this.uxCertificatePicker.EditValue?.ToString())
                    || string.IsNullOrEmpty(this.uxPriveteKeyPicker.EditValue?.ToString())
                    || !this.uxCertificatePicker.FileExists()
                    || !this.uxPriveteKeyPicker.FileExists()
                    || Convert.ToString(this.uxPassword.EditValue ?? "") == String.Empty;
            }
        }

        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad(e);

            // Both pickers share one handler because each only re-evaluates the accept button. The
            // password handler also clears the fake-value flag.
            this.uxCertificatePicker.EditValueChanged += OnEditValueChanged;
            this.uxPriveteKeyPicker.EditValueChanged += OnEditValueChanged; 
            this.uxPassword.EditValueChanged += OnPasswordTextChanged;
            this.SetAcceptButton();
            // SaveFilesNames fills CrtFileName and KeyFileName, and ValidateFiles reads
            // KeyFileName when the form closes with OK.
            this.GetAcceptButton().Click += this.SaveFilesNames;
        }

        private void SaveFilesNames(object sender, EventArgs e)
        {
            this.CrtFileName = this.uxCertificatePicker.SelectedPath;
            this.KeyFileName = this.uxPriveteKeyPicker.SelectedPath;

            // When client files are used, each picked file is saved under a temporary name. The
            // properties are then switched to those temporary paths, replacing the originally
            // selected ones.
            if (UseClientFiles())
            {
                string tempCRTFileName = this.uxCertificatePicker.GetTempFileName;
                string tempKEYFileName = this.uxPriveteKeyPicker.GetTempFileName;

                this.uxCertificatePicker.SaveInOptimaFileSystem(this.CrtFileName, tempCRTFileName, false);
                this.uxPriveteKeyPicker.SaveInOptimaFileSystem(this.KeyFileName, tempKEYFileName, false);

                this.CrtFileName = tempCRTFileName;
                this.KeyFileName = tempKEYFileName;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only an OK close is checked, and an active fake value skips the check. Cancelling
            // and resetting DialogResult to None keeps the dialog open for correction.
            if (DialogResult == DialogResult.OK && !this._useFakeValue && !this.ValidateFiles())
            {
                e.Cancel = true;
                DialogResult = DialogResult.None;
            }
            base.OnFormClosing(e);
        }

        private bool ValidateFiles()
        {
            byte[] pfxContent;
            try
            {
                // If the key file cannot be read, validation returns true and the close proceeds.
                pfxContent = File.ReadAllBytes(this.KeyFileName);
            }
            catch
            {
                return true;
            }

            OfflineCertPasswordResult result = KSeFOfflineCertificateValidator.ValidatePassword(
                pfxContent, this.uxPassword.Text);

            switch (result)
            {
                case OfflineCertPasswordResult.Ok:
                // Content that is not PKCS#12 passes as well, so only a confirmed wrong password
                // or a failed validation keeps the dialog open.
                case OfflineCertPasswordResult.NotPkcs12:
                    return true;

                case OfflineCertPasswordResult.InvalidPassword:
                    // Shows a password error and returns false, which makes OnFormClosing cancel
                    // the close.
                    Context.ViewManager.ShowMessage(OptimaMessageId.KSeF_CertificatePasswordError);
                    return false;

                // Any unlisted result is treated like CannotValidate and keeps the dialog open.
                case OfflineCertPasswordResult.CannotValidate:
                default:
                    Context.ViewManager.ShowMessage(OptimaMessageId.KSeF_CertificateException);
                    return false;
            }
        }

        /// <summary>
        /// Helper do wyswietlania komunikatow bledow z odpowiednia ikona i dzwiekiem.
        /// </summary>
        private void ShowMessageBoxAndFocus(String message)
        {
            // Afterwards the password text is focused and fully selected, so new typing replaces
            // it.
            XtraMessageBox.Show(this, message, "Certyfikat KSeF offline",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.uxPassword.Focus();
            this.uxPassword.SelectAll();
        }

        private void OnPasswordTextChanged(Object sender, EventArgs e)
        {
            // Any password edit clears the fake-value flag, so the typed password is validated on
            // close.
            this._useFakeValue = false;
            this.SetAcceptButton();

        }
        /// <summary>
        /// Copies the current text character by character into a new SecureString and makes it
        /// read-only. Empty text yields an empty instance.
        /// </summary>
        private SecureString ConvertPasswordToSecureString()
        {
            var result = new SecureString();

            var passwordAsString = this.uxPassword.Text;

            foreach (var passwordChar in passwordAsString)
                result.AppendChar(passwordChar);

            result.MakeReadOnly();

            return result;
        }
        #endregion  

        #region IKSeFCerificateOfflineView Members

        public string CrtFileName
        {
            set
            {
                this._cert = value;
            }
            get
            {
                return this._cert;
            }
        }

        public string KeyFileName
        {
            set
            {
                this._key = value;
            }
            get
            {
                return this._key;
            }
        }

        public SecureString Password
        {
            get 
            {
                // Each read builds a new SecureString from the text box, not a stored one.
                return this.ConvertPasswordToSecureString();
            }
        }

        public Boolean SavePassword
        {
            get
            {
                // Reads the checkbox state live at the time of the call.
                return uxSavePasswordInWindowsUserProfile.Checked;
            }
        }

        public bool UseFakeValue
        {
            get { return this._useFakeValue;}
            set
            { 
                this._useFakeValue = value;
                // Setting true fills the password box with a fixed string. Setting false leaves
                // the text unchanged.
                if (this._useFakeValue) this.SetFakeValue(); 
            }
        }

        private void SetFakeValue()
        {  
            this.uxPassword.Text = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"; 
        }
        #endregion  
    }
}
