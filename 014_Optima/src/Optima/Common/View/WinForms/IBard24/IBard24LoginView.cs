/*
 * A login dialog that collects a login and password and passes them to a presenter, which performs
 * the login and reports back through OnLoginSuccessful, OnLoginFailed or OnLoginCancelled. Those
 * methods raise the matching events and, for success or cancel, set DialogResult to OK or No and
 * close the form. The context constructor creates the presenter last, after IsLogged and LoginFor
 * are set. When the form is shown, it fills the login and sets focus. The save-password checkbox
 * appears only when LoginFor is empty and the presenter matches the typed login.
 */
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.View.IBard24.Login;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Helpers;
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.IBard24
{
	[Procedure(ProcedureId.oIBard24Login)]
	[View(ViewId.OknoOglIBard24Login)]
	public class IBard24LoginView : OpForm, IIBard24LoginView
	{
        /// <summary>
        /// Only the context constructor creates this; the parameterless constructor leaves it null.
        /// </summary>
        private readonly IBard24LoginPresenter _presenter;

        public IBard24LoginView()
			: base()
		{
			InitializeComponent();

            _presenter = null;

			//inicjalizacja "donglowych" property używanych w widokach logowania
			IsLogged = false;
			LoginFor = string.Empty;
		}
		public IBard24LoginView(ViewContext context)
			: base(context)
		{
			InitializeComponent();

            _presenter = null;

            //inicjalizacja "donglowych" property używanych w widokach logowania
            IsLogged = false;
            LoginFor = string.Empty;

            //ustawiam presenter jak najpuźniej, czyli po inicjalizacji "donglowych" property, które moga być używane w metodach prezentera wywoływanych w OnLoad
            _presenter = new IBard24LoginPresenter(this);
		}
		/// <summary>
		/// LoginPrompt is read during this call, so it must be assigned before Initialize runs.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			InitializeViewControls();
		}
		private void InitializeViewControls()
		{
			if (LoginPrompt.IsNullOrEmpty())
			{
                HideHeader();
			}
			else this.uxInfoPrompt.Text = LoginPrompt;
		}
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			SetFocus();
            // SetFocus has already applied the checkbox rule once. From here on, each change to
            // the login text applies it again.
            uxLogin.AfterEditValueChanged += AdjustUiShowSavePasswordByFocusChanged;
		}
        void AdjustUiShowSavePasswordByFocusChanged(object sender, EventArgs e)
        {
            AdjustUiShowSavePasswordByFocus();
        }
        private void AdjustUiShowSavePasswordByFocus()
        {
            // If LoginFor is set, for example "abc", the checkbox is hidden whatever login is
            // typed. Unchecking it as well means a hidden box never passes true to LoginUser.
            if (LoginFor.IsNullOrEmpty() && _presenter.ItIsCurrentOpeUserLogin(uxLogin.Text))
                uxSavePassword.Visible = true;
            else
            {
                uxSavePassword.Checked = false;
                uxSavePassword.Visible = false;
            }
        }
		private void SetFocus()
		{
			// An empty login box gets the presenter's default login and keeps focus. A login
			// already filled in, for example through InitializeLogin, sends focus to the password
			// box.
			if (string.IsNullOrEmpty(uxLogin.Text))
			{
				uxLogin.Text = _presenter.DefaultLogin;
                uxLogin.Select();
			}
			else
			{
				uxPassword.Select();
			}

            AdjustUiShowSavePasswordByFocus();
		}
        /// <summary>
        /// Sprawdza sposób tzn. czy jest uzupełniony <see cref="LoginPrompt"/> i na jego podstawie ustawia wygląd
        /// Wyglad uzależniony od tego czy jest pusty <see cref="LoginPrompt"/>, wtedy:
        /// a) jeżeli <see cref="LoginPrompt"/> jest pusty ukrywam panel i tym samym ukrywam informacje Prompt
        /// b) jeżeli <see cref="LoginPrompt"/> wypełniony to pokazuje Info z PROMPT
        /// </summary>
        private void HideHeader()
        {
            // The height is read before the panel is hidden. For example, a form 300 high with an
            // 80-high info panel becomes 220 high. MinimumSize then locks that height, and the
            // login panel moves to the top.
            int infoPanelHeight = uxInfoPanel.Height;

            uxInfoPanel.Visible = false;

            uxLoginPanel.Location = new System.Drawing.Point(0, 0);

            this.Size = new System.Drawing.Size(this.Width, this.Height - infoPanelHeight);
            this.MinimumSize = this.Size;
        }
		#region Events

		/// <summary>
		/// Zdarzenie jest wywoływane w momencie poprawnego zalogowania
		/// użytkownika do systemu
		/// </summary>
		public event EventHandler LoginSuccessful;

		/// <summary>
		/// Zdarzenie jest wywoływane w momencie niepoprawnego zalogowania
		/// użytkownika do systemu
		/// </summary>
		public event EventHandler LoginFailed;

		/// <summary>
		/// Zdarzenie jest wywoływane w momencie gdy użytkownika anuluje
		/// logowanie do systemu
		/// </summary>
		public event EventHandler LoginCancelled;
		#endregion

		#region Properties

		public bool ShowPassword
		{
			// The password label is hidden and shown together with the box.
			get { return uxPassword.Visible; }
			set
			{
				this.uxPassword.Visible = value;
				this.uxCHaslo_Prompt.Visible = value;
			}
		}

		public String Password
		{
			get { return uxPassword.Text; }
			set { uxPassword.Text = value; }
		}

		public void SelectPassword()
		{
			this.uxPassword.Select();
		}

		#endregion

		public void OnLoginSuccessful()
		{
			// IBard24Starter treats only DialogResult.OK as success. IsLogged turns true only
			// after LoginSuccessful handlers have run, so those handlers still read false.
			this.DialogResult = DialogResult.OK;
			Close();
			
			if (LoginSuccessful != null)
				LoginSuccessful(this, EventArgs.Empty);

            IsLogged = true;
		}
        public void InitializeLogin(string login)
        {
            uxLogin.Text = login;
        }
        public bool IsLogged { get; private set; }

		public void OnLoginFailed()
		{
			if (this.LoginFailed != null)
				LoginFailed(this, EventArgs.Empty);
		}

		public void OnLoginCancelled()
		{
			if (this.LoginCancelled != null)
				LoginCancelled(this, EventArgs.Empty);

			// This sets No rather than Cancel. Any result other than OK counts as failure for the
			// starter.
			DialogResult = DialogResult.No;
			Close();
		}

		public void ShowInfo(OptimaMessageException message)
		{
			// The whole Parameters collection is passed as one element of the argument array.
			if (message.Parameters != null && message.Parameters.Count > 0)
				ViewManager.ShowMessage(message.MessageId, new object[] { message.Parameters });
			else ViewManager.ShowMessage(message.MessageId);
		}
		public string LoginFor { get; set; }
		public string LoginPrompt { get; set; }

		private void uxAcceptButton_Click(object sender, EventArgs e)
		{
            _presenter.LoginUser(uxLogin.Text, uxPassword.Text, uxSavePassword.Checked);
			// Focus returns to the password box after every attempt.
			uxPassword.Select();
		}

		private void uxCancel_Click(object sender, EventArgs e)
		{
            // This button is also the form's CancelButton, so pressing Escape reaches this handler
            // too.
            _presenter.Cancel();
		}

		#region Designer

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The login is required and limited to 255 characters. The password is masked with '*' and
		/// limited to 340 characters. The accept button is the form's AcceptButton, so Enter starts
		/// a login.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(IBard24LoginView));
			this.uxLoginLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxLogin = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxCHaslo_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxAcceptButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxSavePassword = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider();
			this.uxInfoPrompt = new Optima.Common.View.WinForms.Controls.OpTextArea();
			this.uxLoginPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
			this.uxInfoPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxInfoPrompt.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginPanel)).BeginInit();
			this.uxLoginPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxInfoPanel)).BeginInit();
			this.uxInfoPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxLogin, resources.GetString("uxLogin.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxPassword, resources.GetString("uxPassword.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxAcceptButton, resources.GetString("uxAcceptButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxLoginLabel
			// 
			resources.ApplyResources(this.uxLoginLabel, "uxLoginLabel");
			this.uxLoginLabel.Name = "uxLoginLabel";
			// 
			// uxLogin
			// 
			resources.ApplyResources(this.uxLogin, "uxLogin");
			this.uxLogin.Name = "uxLogin";
			this.uxLogin.Properties.MaxLength = 255;
			this.uxValidationProvider.SetRequired(this.uxLogin, true);
			// 
			// uxCHaslo_Prompt
			// 
			resources.ApplyResources(this.uxCHaslo_Prompt, "uxCHaslo_Prompt");
			this.uxCHaslo_Prompt.Name = "uxCHaslo_Prompt";
			// 
			// uxPassword
			// 
			resources.ApplyResources(this.uxPassword, "uxPassword");
			this.uxPassword.Name = "uxPassword";
			this.uxPassword.Properties.MaxLength = 340;
			this.uxPassword.Properties.PasswordChar = '*';
			// 
			// uxAcceptButton
			// 
			resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
			this.uxAcceptButton.Image = "Wybor32";
			this.uxAcceptButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAcceptButton.ImageOptions.Image")));
			this.uxAcceptButton.Name = "uxAcceptButton";
			this.uxAcceptButton.Click += new System.EventHandler(this.uxAcceptButton_Click);
			// 
			// uxCancel
			// 
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Image = "Anuluj32";
			this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
			// 
			// uxSavePassword
			// 
			resources.ApplyResources(this.uxSavePassword, "uxSavePassword");
			this.uxSavePassword.MenuManager = this.uxRibbon;
			this.uxSavePassword.Name = "uxSavePassword";
			this.uxSavePassword.Properties.Caption = resources.GetString("uxSavePassword.Properties.Caption");
			// 
			// uxInfoPrompt
			// 
			resources.ApplyResources(this.uxInfoPrompt, "uxInfoPrompt");
			this.uxInfoPrompt.Name = "uxInfoPrompt";
			this.uxInfoPrompt.Properties.ReadOnly = true;
			this.uxInfoPrompt.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// uxLoginPanel
			// 
			resources.ApplyResources(this.uxLoginPanel, "uxLoginPanel");
			this.uxLoginPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.uxLoginPanel.Controls.Add(this.uxLogin);
			this.uxLoginPanel.Controls.Add(this.uxPassword);
			this.uxLoginPanel.Controls.Add(this.uxSavePassword);
			this.uxLoginPanel.Controls.Add(this.uxAcceptButton);
			this.uxLoginPanel.Controls.Add(this.uxLoginLabel);
			this.uxLoginPanel.Controls.Add(this.uxCancel);
			this.uxLoginPanel.Controls.Add(this.uxCHaslo_Prompt);
			this.uxLoginPanel.Name = "uxLoginPanel";
			// 
			// uxInfoPanel
			// 
			resources.ApplyResources(this.uxInfoPanel, "uxInfoPanel");
			this.uxInfoPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.uxInfoPanel.Controls.Add(this.uxInfoPrompt);
			this.uxInfoPanel.Name = "uxInfoPanel";
			// 
			// IBard24LoginView
			// 
			this.AcceptButton = this.uxAcceptButton;
			this.AutoPersistSettings = false;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxCancel;
			this.Controls.Add(this.uxInfoPanel);
			this.Controls.Add(this.uxLoginPanel);
			this.Customizable = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "IBard24LoginView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxLoginPanel, 0);
			this.Controls.SetChildIndex(this.uxInfoPanel, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLogin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSavePassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxInfoPrompt.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginPanel)).EndInit();
			this.uxLoginPanel.ResumeLayout(false);
			this.uxLoginPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxInfoPanel)).EndInit();
			this.uxInfoPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// These controls are created in InitializeComponent. The status message provider, hot key
		/// provider and ribbon are used there but not declared in this class.
		/// </summary>
		private Optima.Common.View.WinForms.Controls.OpTextBox uxLogin;
		private Optima.Common.View.WinForms.Controls.OpLabel uxCHaslo_Prompt;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxPassword;
		private Optima.Common.View.WinForms.Controls.OpButton uxAcceptButton;
		private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
		private Optima.Common.View.WinForms.Controls.OpLabel uxLoginLabel;
		private Optima.Common.View.WinForms.Controls.OpCheckBox uxSavePassword;
		private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
		private Optima.Common.View.WinForms.Controls.OpTextArea uxInfoPrompt;
		private Optima.Common.View.WinForms.Controls.OpPanel uxLoginPanel;
		private Optima.Common.View.WinForms.Controls.OpPanel uxInfoPanel;

		#endregion
	}
}
