/*
 * Shows a login form for a cloud SSO service and reports to the caller what to do once the form
 * closes. OnLoad sets the title and button visibility from the chosen service kind and fills in
 * the login stored in the operator parameters. The logon button checks both fields, then passes
 * the credentials, Url and OpenWebrowserAfterSuccess to SSOService.Go. It stores the result in
 * ActionAfter and the token URL in UrlWithGtwToken, both public for the caller. RodzajUslugi and
 * CalledForNotifications must be set before the form loads, and Url and OpenWebrowserAfterSuccess
 * before the user logs on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.SSO
{
	/// <summary>
	/// Forma Logowania do serwisu SSO Cloud.
	/// </summary>
	[ProcedureAttribute(ProcedureId.SSOLogin)]
	[ViewAttribute(ViewId.SSOLogin)]
	public class SSOLoginView : OpRibbonForm, ISSOLoginView
	{
		#region Private fields
		/// <summary>
		/// Holds the enum's default value until a button handler or the iKsiegowosc branch of
		/// OnLoad assigns it.
		/// </summary>
		public SSODialogResult ActionAfter;

		private OpValidationProvider uxValidationProvider;
		private Presenters.SSOLoginPresenter m_Presenter;
		private SSORodzajUslugi m_RodzajUslugi;
		private String m_Url;
		private bool m_OpenWebrowserAfterSuccess = true;
		private bool m_CalledForNotifications;
		/// <summary>
		/// Filled only through the out parameter of SSOService.Go in the logon handler.
		/// </summary>
		public String UrlWithGtwToken;

		private IContainer components;
		private OpRibbonPageGroup uxRibbonPageGroup;
		private OpImageListFromGlobalResource uxSmallImageList;
		private OpLabel uxLoginLabel;
		private OpTextBox uxLoginTextBox;
		private OpLabel uxPasswordLabel;
		private OpTextBox uxPasswordTextBox;
		private OpButton uxNoLogonButton;
		private OpButton uxLogonButton;
		private OpImage opImage1;
		private OpLabel uxTitleLabel;
		private OpPanel opPanel1;
		private OpButton uxHelpButton;
		private OpLabel uxNotificationsText2;
		private OpLabel uxNotificationsText1;
		#endregion

		#region Aplication Logic
		public SSOLoginView()
		{
			m_OpenWebrowserAfterSuccess = true;
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor creates m_Presenter, which OnLoad and the logon and help handlers
		/// read through Context.
		/// </summary>
		public SSOLoginView(ViewContext context)
			: base(context)
		{
			m_OpenWebrowserAfterSuccess = true;
			InitializeComponent();
			m_Presenter = new SSOLoginPresenter(this);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			String title = Properties.Resources.SSOLoginView_Logowanie_do_Dalnerix_Cloud;
			// Service kinds without a case keep the title applied from resources.
			switch (RodzajUslugi)
			{
				case SSORodzajUslugi.CommunityERP:
					uxTitleLabel.Text = title + " - " + Properties.Resources.Spolecznosc_Dalnerix_ERP;
					break;
				case SSORodzajUslugi.SupportCenter:
					uxTitleLabel.Text = title + " - " + Properties.Resources.System_Obslugi_Zgloszen;
					break;
				case SSORodzajUslugi.TwojaIndywidualnaStrona:
					uxTitleLabel.Text = title + " - " + Properties.Resources.Twoja_Indywidualna_Strona;
					break;
				case SSORodzajUslugi.iKsiegowosc:
					// Set before any login, so closing the window without logging on still reports
					// a modal browser for this service.
					ActionAfter = SSODialogResult.OpenModalWebBrowserAndClose;
					uxTitleLabel.Text = title + " - " + Properties.Resources.iKsiegowosc24;
					uxNoLogonButton.Visible = false;
					uxHelpButton.Visible = true;
					break;
				case SSORodzajUslugi.DalnerixShipping:
					uxTitleLabel.Text = title + " - " + Properties.Resources.DalnerixShipping;
					uxNoLogonButton.Visible = false;
					break;
			}

			// Fills in the SSO login read from the current operator's parameters.
			uxLoginTextBox.Text = (m_Presenter.Context.LoginData.Login.OperatorParam as CDNBase.IParametryOperatora).SSOLogin;
			// The two notification labels show only when the caller set CalledForNotifications.
			if (!CalledForNotifications)
				uxNotificationsText1.Visible = uxNotificationsText2.Visible = false;
		}
		#endregion

		#region Public methods

		public SSORodzajUslugi RodzajUslugi
		{
			get { return m_RodzajUslugi; }
			set { m_RodzajUslugi = value; }
		}

		/// <summary>
		/// Url strony na ktorej po poprawnym zalogowaniu za pomoca LoginToken powinna znalezc sie przegladarka.
		/// </summary>
		public String Url
		{
			get { return m_Url; }
			set { m_Url = value; }
		}

		public bool OpenWebrowserAfterSuccess
		{
			get { return m_OpenWebrowserAfterSuccess; }
			set { m_OpenWebrowserAfterSuccess = value; }
		}

		public bool CalledForNotifications
		{
			get { return m_CalledForNotifications; }
			set { m_CalledForNotifications = value; }
		}
		#endregion

		#region IView Members

		event EventHandler IView.Load
		{
			add
			{
				this.Load += value;
			}
			remove
			{
				this.Load -= value;
			}
		}

		bool IView.Visible
		{
			get
			{
				return this.Visible;
			}
		}

		void IView.Close()
		{
			this.Close();
		}
		#endregion

		private void uxNoLogonButton_Click(object sender, EventArgs e)
		{
			ActionAfter = SSODialogResult.OpenWebBrowserAndClose;
			Close();
		}

		private void uxLogonButton_Click(object sender, EventArgs e)
		{
			// Both boxes have IsNotBlank rules; the || short-circuits, so a blank login returns
			// without checking the password.
			if (!uxValidationProvider.Validate(uxLoginTextBox) ||
				!uxValidationProvider.Validate(uxPasswordTextBox))
				return;

			SSOService s = new SSOService(m_Presenter.Context);
			ActionAfter = s.Go(uxLoginTextBox.Text, uxPasswordTextBox.Text, Url, out UrlWithGtwToken, OpenWebrowserAfterSuccess);
			// Exit closes the form, and OpenWebBrowserAndClose goes through the no-logon handler,
			// which sets the same value and closes. Any other result leaves the form open.
			switch (ActionAfter)
			{
				case SSODialogResult.Exit:
					Close();
					break;
				case SSODialogResult.OpenWebBrowserAndClose:
					uxNoLogonButton_Click(null, null);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Wywolanie Help.
		/// </summary>
		private void uxHelpButton_Click(object sender, EventArgs e)
		{
			// OnLoad makes this button visible for the iKsiegowosc service kind.
			UrlRunner r = new UrlRunner(m_Presenter.Context);
			r.Run(Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.HelpUrl, "");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Caps both boxes at 128 characters, masks the password and makes the logon button the
		/// AcceptButton, so Enter runs the login.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(SSOLoginView));
			OpConditionValidationRule opConditionValidationRule1 = new OpConditionValidationRule();
			OpConditionValidationRule opConditionValidationRule2 = new OpConditionValidationRule();
			this.uxRibbonPageGroup = new OpRibbonPageGroup();
			this.uxSmallImageList = new OpImageListFromGlobalResource(this.components);
			this.uxValidationProvider = new OpValidationProvider(this.components);
			this.uxLoginTextBox = new OpTextBox();
			this.uxPasswordTextBox = new OpTextBox();
			this.uxLoginLabel = new OpLabel();
			this.uxPasswordLabel = new OpLabel();
			this.uxNoLogonButton = new OpButton();
			this.uxLogonButton = new OpButton();
			this.opImage1 = new OpImage();
			this.uxTitleLabel = new OpLabel();
			this.opPanel1 = new OpPanel();
			this.uxNotificationsText2 = new OpLabel();
			this.uxNotificationsText1 = new OpLabel();
			this.uxHelpButton = new OpButton();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSmallImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPasswordTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opPanel1)).BeginInit();
			this.opPanel1.SuspendLayout();
			this.SuspendLayout();
			this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.uxRibbonPageGroup});
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxLoginTextBox, resources.GetString("uxLoginTextBox.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxPasswordTextBox, resources.GetString("uxPasswordTextBox.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxNoLogonButton, resources.GetString("uxNoLogonButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxLogonButton, resources.GetString("uxLogonButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxHelpButton, resources.GetString("uxHelpButton.StatusMessage"));
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.GroupAnimationLength = 0;
			this.uxRibbon.Images = this.uxSmallImageList;
			this.uxRibbon.LargeImages = this.uxSmallImageList;
			this.uxRibbon.PageAnimationLength = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
			resources.ApplyResources(this.uxLoginTextBox, "uxLoginTextBox");
			this.uxLoginTextBox.Name = "uxLoginTextBox";
			this.uxLoginTextBox.Properties.MaxLength = 128;
			opConditionValidationRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank;
			resources.ApplyResources(opConditionValidationRule1, "opConditionValidationRule1");
			this.uxValidationProvider.SetValidationRule(this.uxLoginTextBox, opConditionValidationRule1);
			resources.ApplyResources(this.uxPasswordTextBox, "uxPasswordTextBox");
			this.uxPasswordTextBox.Name = "uxPasswordTextBox";
			this.uxPasswordTextBox.Properties.MaxLength = 128;
			this.uxPasswordTextBox.Properties.PasswordChar = '*';
			this.uxPasswordTextBox.Properties.UseSystemPasswordChar = true;
			opConditionValidationRule2.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank;
			resources.ApplyResources(opConditionValidationRule2, "opConditionValidationRule2");
			this.uxValidationProvider.SetValidationRule(this.uxPasswordTextBox, opConditionValidationRule2);
			this.uxLoginLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxLoginLabel.Appearance.Font")));
			this.uxLoginLabel.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxLoginLabel, "uxLoginLabel");
			this.uxLoginLabel.Name = "uxLoginLabel";
			this.uxPasswordLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxPasswordLabel.Appearance.Font")));
			this.uxPasswordLabel.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxPasswordLabel, "uxPasswordLabel");
			this.uxPasswordLabel.Name = "uxPasswordLabel";
			resources.ApplyResources(this.uxNoLogonButton, "uxNoLogonButton");
			this.uxNoLogonButton.Name = "uxNoLogonButton";
			this.uxNoLogonButton.Click += new System.EventHandler(this.uxNoLogonButton_Click);
			this.uxLogonButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxLogonButton.Appearance.Font")));
			this.uxLogonButton.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxLogonButton, "uxLogonButton");
			this.uxLogonButton.Name = "uxLogonButton";
			this.uxLogonButton.Click += new System.EventHandler(this.uxLogonButton_Click);
			resources.ApplyResources(this.opImage1, "opImage1");
			this.opImage1.BackColor = System.Drawing.Color.White;
			this.opImage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.opImage1.Name = "opImage1";
			this.opImage1.TabStop = false;
			this.uxTitleLabel.Appearance.BackColor = System.Drawing.Color.White;
			this.uxTitleLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTitleLabel.Appearance.Font")));
			this.uxTitleLabel.Appearance.ForeColor = System.Drawing.Color.Black;
			this.uxTitleLabel.Appearance.Options.UseBackColor = true;
			this.uxTitleLabel.Appearance.Options.UseFont = true;
			this.uxTitleLabel.Appearance.Options.UseForeColor = true;
			resources.ApplyResources(this.uxTitleLabel, "uxTitleLabel");
			this.uxTitleLabel.Name = "uxTitleLabel";
			this.opPanel1.Controls.Add(this.uxNotificationsText2);
			this.opPanel1.Controls.Add(this.uxNotificationsText1);
			this.opPanel1.Controls.Add(this.uxLoginLabel);
			this.opPanel1.Controls.Add(this.uxLoginTextBox);
			this.opPanel1.Controls.Add(this.uxPasswordLabel);
			this.opPanel1.Controls.Add(this.uxPasswordTextBox);
			resources.ApplyResources(this.opPanel1, "opPanel1");
			this.opPanel1.Name = "opPanel1";
			resources.ApplyResources(this.uxNotificationsText2, "uxNotificationsText2");
			this.uxNotificationsText2.Name = "uxNotificationsText2";
			resources.ApplyResources(this.uxNotificationsText1, "uxNotificationsText1");
			this.uxNotificationsText1.Name = "uxNotificationsText1";
			resources.ApplyResources(this.uxHelpButton, "uxHelpButton");
			this.uxHelpButton.Name = "uxHelpButton";
			this.uxHelpButton.Click += new System.EventHandler(this.uxHelpButton_Click);
			this.AcceptButton = this.uxLogonButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.uxHelpButton);
			this.Controls.Add(this.opPanel1);
			this.Controls.Add(this.uxTitleLabel);
			this.Controls.Add(this.opImage1);
			this.Controls.Add(this.uxLogonButton);
			this.Controls.Add(this.uxNoLogonButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("SSOLoginView.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "SSOLoginView";
			this.Controls.SetChildIndex(this.uxNoLogonButton, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxLogonButton, 0);
			this.Controls.SetChildIndex(this.opImage1, 0);
			this.Controls.SetChildIndex(this.uxTitleLabel, 0);
			this.Controls.SetChildIndex(this.opPanel1, 0);
			this.Controls.SetChildIndex(this.uxHelpButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSmallImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLoginTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPasswordTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opPanel1)).EndInit();
			this.opPanel1.ResumeLayout(false);
			this.opPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
