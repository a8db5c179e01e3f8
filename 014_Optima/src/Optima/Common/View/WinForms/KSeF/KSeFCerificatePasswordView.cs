/*
 * Collects a certificate password in a masked box, plus a save-password choice, and hands them to
 * the presenter through ISecurePassword. The accept button is locked while the box is empty,
 * unless AllowEmptyPassord is true. That lock is checked on load and again on each edit after
 * load. UseFakeValue lets the box show a fixed non-empty text until the user edits it, which
 * clears the flag.
 */
#region using directives

using System.Security;
using Optima.Common.View;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Presenters.KSeF;
using Optima.Common.View.KSeF;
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
	[View(ViewId.KSeFCertificatePassword)]
	[Procedure(ProcedureId.KSeFCertificatePassword)]
	public partial class KSeFCerificatePasswordView : OpFormForParams, IKSeFCerificatePasswordView, ISecurePassword
	{
		#region Fields

		private KSeFCerificatePasswordPresenter MyPresenter;
		/// <summary>
		/// Defaults to true, so an empty password never locks the accept button unless this is set
		/// to false.
		/// </summary>
		private bool _AllowEmptyPassord = true;
		private bool _UseFakeValue;

		#endregion

		#region Constructors

		public KSeFCerificatePasswordView()
		{
			InitializeComponent();
		}	

		public KSeFCerificatePasswordView(ViewContext context) : base(context)
		{
			InitializeComponent();

			this.MyPresenter = new KSeFCerificatePasswordPresenter(this);
			this.AttachPresenter(this.MyPresenter);
			this.uxPassword.Properties.UseSystemPasswordChar = true;

		}

		#endregion

		#region IKSeFCertificateView Members

		protected override void OnLoad(EventArgs e)
		{						
			base.OnLoad(e);
			this.KeyControl_ToggleEnable();
			// Subscribed only after base.OnLoad and the first check, so changes made to the box
			// before the form loads, such as a fake value, don't reach UataintPassword and clear
			// the flag.
			this.uxPassword.EditValueChanged += UataintPassword;
		}		

		private void InitControl(object a, EventArgs b)
		{
			this.KeyControl_ToggleEnable();
		}

		private void UntaintPassword(object a, EventArgs b)
		{
			// After first keystroke the password shouldn't to be tainted.
			// The note: use fake value check.			
			this.uxPassword.EditValueChanged += UataintPassword;
		}

		/// <summary>
		/// Any edit after load means the box no longer holds the fake text, so the flag is dropped
		/// (the text stays) and the button is rechecked.
		/// </summary>
		private void UataintPassword(object a, EventArgs b)
		{
			this.UseFakeValue = false;
			this.KeyControl_ToggleEnable();
		}

		/// <summary>
		/// Password calls this on every read, so each read yields a separate read-only instance
		/// copied from the current text.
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

		public SecureString Password => CreateSecurePassword();
		public bool SavePassword => this.uxSavePassword.Checked;	

		public bool AllowEmptyPassord
		{
			set { this._AllowEmptyPassord = value; }
			get { return this._AllowEmptyPassord; }
		}

		private void KeyControl_ToggleEnable()
		{		
			if(this.AcceptButton is OpButton btnCertificatePasswd)
			{	
				// Null EditValue becomes "" first, so null and empty both count as empty; e.g.
				// AllowEmptyPassord false with EditValue null gives ReadOnly true.
				var isPasswordEmpty = System.Convert.ToString(this.uxPassword.EditValue ?? "") == string.Empty;
				btnCertificatePasswd.ReadOnly = (!this.AllowEmptyPassord && isPasswordEmpty);
			}		
		}

		/// <summary>
		/// Setting true writes a fixed non-empty text into the box, so the button check sees a
		/// filled password; setting false leaves the text unchanged.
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
