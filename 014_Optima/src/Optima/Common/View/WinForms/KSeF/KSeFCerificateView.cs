/*
 * Gathers a certificate file, a private key file and a password, and exposes them with a
 * save-password choice to the attached presenter through ISecurePassword. The accept button stays
 * locked until both paths are filled, both files exist and the password is non-empty. That lock is
 * rechecked on load and whenever a picker or the password changes. Clicking accept stores the
 * chosen paths in CrtFileName and KeyFileName. When the application reads data from a terminal
 * client, those paths are replaced with temporary copies.
 */
#region using directives

using System.Security;
using Optima.Common.View;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Presenters.KSeF;
using Optima.Common.View.KSeF;
using System.IO;
using Optima.Common.Logic;
using System.ServiceModel;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
#endregion

using OpFormForParams = Priteno.Common.View.WinForms.OpFormForParams;
namespace Optima.Common.View.WinForms.KSeF
{
	[View(ViewId.KSeFCertificate)]
	[Procedure(ProcedureId.KSeFCertificate)]
	public partial class KSeFCerificateView : OpFormForParams, IKSeFCerificateView, ISecurePassword
	{
		#region Fields

		private KSeFCerificatePresenter MyPresenter;
		private string _CrtFileName = string.Empty;
		private string _KeyFileName = string.Empty;
		private bool _UseFakeValue;

		#endregion

		#region Constructors

		public KSeFCerificateView()
		{
			InitializeComponent();
		}	

		public KSeFCerificateView(ViewContext context) : base(context)
		{
			InitializeComponent();
			
			this.MyPresenter = new KSeFCerificatePresenter(this);

			this.AttachPresenter(this.MyPresenter);
			this.uxCertificatePicker.Mode = this.uxPriveteKeyPicker.Mode = Optima.Common.View.Common.FilePickerMode.OpenFile;
			this.uxCertificatePicker.CheckFileExists = this.uxPriveteKeyPicker.CheckFileExists = DefaultBoolean.True;
			this.uxPassword.Properties.UseSystemPasswordChar = true;

			// Overrides the designer's false with the application setting, so both pickers read
			// files from the same source.
			this.uxPriveteKeyPicker.UseDataFromTerminalClient = this.uxCertificatePicker.UseDataFromTerminalClient = this.UseDataFromTerminalClient;
		}

		/// <summary>
		/// Any non-zero value of the application flag counts as true.
		/// </summary>
		private bool UseDataFromTerminalClient => OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

		#endregion

		#region IKSeFCertificateView Members

		private void InitControl(object a, EventArgs b)
		{		
			this.KeyControl_ToggleEnable();
		}

		protected override void OnLoad(EventArgs e)
		{						
			base.OnLoad(e);			
			// File events
			this.uxCertificatePicker.EditValueChanged += InitControl;
			this.uxPriveteKeyPicker.EditValueChanged += InitControl;			
			// Password edits also clear UseFakeValue before rechecking, while picker edits only
			// recheck.
			this.uxPassword.EditValueChanged += InitControlDelay;				// edit when tainted
			this.KeyControl_ToggleEnable();

			// Accept button
			this.GetAcceptButton().Click += AcceptButtonClick;
		}
		
		/// <summary>
		/// Paths are taken from the pickers only at accept time. In terminal-client mode each file
		/// is saved through SaveInOptimaFileSystem under the picker's temporary file name, and both
		/// properties then point at those copies instead of the selected paths.
		/// </summary>
		private void AcceptButtonClick(object a, EventArgs b)
		{
			this.CrtFileName = uxCertificatePicker.SelectedPath;
			this.KeyFileName = uxPriveteKeyPicker.SelectedPath;

			if(this.UseDataFromTerminalClient)
			{
				var tempCrtFile = uxCertificatePicker.GetTempFileName;
				var tempKeyFile = uxPriveteKeyPicker.GetTempFileName;
				this.uxCertificatePicker.SaveInOptimaFileSystem(this.CrtFileName, tempCrtFile, false);
				this.uxPriveteKeyPicker.SaveInOptimaFileSystem(this.KeyFileName, tempKeyFile, false);
				this.CrtFileName = tempCrtFile;
				this.KeyFileName = tempKeyFile;
			}
		}

		private void InitControlDelay(object a, EventArgs b)
		{
			// After first keystroke the password shouldn't to be tainted.
			this.UseFakeValue = false;
			this.KeyControl_ToggleEnable();
		}

		/// <summary>
		/// Password calls this on every read, building a new read-only SecureString from the
		/// current box text.
		/// </summary>
		private SecureString CreateSecurePassword()
		{
			var result = new SecureString();
			var chars = this.uxPassword.Text;
			foreach(char c in chars)
				result.AppendChar(c);
			result.MakeReadOnly();
			return result;
		}		

		#endregion

		#region ISecurePassword Members
		
		public string CrtFileName
		{ 
			set => _CrtFileName = value;
			get	=> _CrtFileName;
		}
		
		public string KeyFileName 
		{ 
			set => _KeyFileName = value;
			get => _KeyFileName;
		}
				
		public SecureString Password => CreateSecurePassword();
		public bool SavePassword => this.uxSavePasswordInWindowsUserProfile.Checked;		

		private void KeyControl_ToggleEnable()
		{		
			if(this.AcceptButton is OpButton btnCertificatePasswd)
			{	
				var isFilePathEmpty = string.IsNullOrEmpty(this.uxCertificatePicker.EditValue?.ToString());
				var isKeyFilePathEmpty = string.IsNullOrEmpty(this.uxPriveteKeyPicker.EditValue?.ToString());
				// Locked if any check fails: an empty certificate or key path, either file
				// missing, or an empty password, with null counted as empty. For example, both
				// files present and password EditValue null gives ReadOnly true. Unlike the
				// password-only dialog, there is no allow-empty option here.
				btnCertificatePasswd.ReadOnly = isFilePathEmpty || isKeyFilePathEmpty
					|| !this.uxCertificatePicker.FileExists() || !this.uxPriveteKeyPicker.FileExists()
					|| System.Convert.ToString(this.uxPassword.EditValue ?? "") == string.Empty;
			}		
		}

		/// <summary>
		/// Setting true fills the password box with a fixed non-empty text, so the button check
		/// passes on the password; setting false keeps whatever text is there.
		/// </summary>
		public bool UseFakeValue
		{
			set
			{
				this._UseFakeValue = value;
				if(this._UseFakeValue)
					this.SetFakeValue();
			}
			get
			{
				return this._UseFakeValue;
			}
		}
		
		private void SetFakeValue()
		{
			this.uxPassword.Text = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		}	

		#endregion
		
	}
}
