/*
 * Dialog in which the user describes a problem before logs are mailed. The caller sets CzyBlad,
 * shows the dialog modally, then reads WyslijMaila and Opis. Send accepts only descriptions of at
 * least 50 characters; shorter ones bring up a message and leave the dialog open. Cancel, Escape
 * or closing the window leaves WyslijMaila false.
 */
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Messages
{
	/// <summary>
	/// Formularz opisu błędu używany w przypadku wysyłania logów do Dalnerixa.
	/// </summary>
	[Procedure(ProcedureId.Root_ErrorDescriptionForm)]
	[View(ViewId.OpisProblemuView)]
	public class OpisProblemuView : OpForm, IOpisProblemuView
	{
		private OpisProblemuPresenter _OpisProblemuPresenter = null;
		private bool _WyslijMaila = false;
		/// <summary>
		/// Chooses between the error-report and plain-log instructions when the form loads.
		/// </summary>
		private bool _CzyBlad = false;

		private IContainer components = null;
		private OpRibbonPageGroup uxRibbonPageGroup;
		private OpImageListFromGlobalResource uxImageList;
		private OpButton uxCancelButton;
		private OpTabControl opTabControl1;
		private OpTabPage opTabPage1;
		private OpButton uxSendMailButton;
		private OpTextArea uxProblemTextArea;
		private OpLabel uxProblemLabel1;
		private OpLabel uxProblemLabel2;

		public OpisProblemuView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// ctor
		/// </summary>
		public OpisProblemuView(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			// The presenter supplies the context whose MessageShower reports a description that is
			// too short.
			_OpisProblemuPresenter = new OpisProblemuPresenter(this);
		}

		/// <summary>
		/// Ładuje dane do formularza wraz z odczytaniem konfiguracji wyglądu okna.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The label text is chosen at load time, so CzyBlad set after the dialog is shown has
			// no effect.
			uxProblemLabel1.Text = CzyBlad ? Properties.Resources.OpisProblemuView_W_tym_miejscu_prosze_opisac_jakie_czynnosci : Properties.Resources.OpisProblemuView_W_tym_miejscu_prosimy_szczegolowo_opisac_zaistniala_sytuacje;
			uxProblemLabel2.Text = Properties.Resources.OpisProblemuView_ZGLOSZENIA_ZAWIERAJACE_OPISANY_SZCZEGOLOWO_SCENARIUSZ;
		}
		/// <summary>
		/// Pobiera informację, czy dodawanie opisu służy do wysłania logów o awarii (zgłoszenia błędu)
		/// </summary>
		public bool CzyBlad
		{
			get { return _CzyBlad; }
			set { _CzyBlad = value; }
		}
		/// <summary>
		/// Pobiera wpisany w oknie opis problemu
		/// </summary>
		public string Opis
		{
			get { return uxProblemTextArea.Text; }
		}
		/// <summary>
		/// Pobiera informację, czy wysłać maila z logami systemu
		/// </summary>
		public bool WyslijMaila
		{
			get { return _WyslijMaila; }
		}

		private void uxCancelButton_Click(object sender, EventArgs e)
		{
			_WyslijMaila = false;
			Close();
		}

		private void uxSendMailButton_Click(object sender, EventArgs e)
		{
			// Length counts every character, spaces and line breaks included, so 49 characters
			// still show the message.
			if (uxProblemTextArea.Text.Length < 50)
			{
				_OpisProblemuPresenter.Context.MessageShower.ShowMessage(OptimaMessageId.Root_MinSignForEmailLog);
			}
			else
			{

				// The flag is set before Close so the caller can read it after ShowDialog returns.
				_WyslijMaila = true;
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls from resources. The cancel button is made the form's CancelButton,
		/// and MinimumSize is taken from the size loaded from resources, so the form cannot shrink
		/// below it.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpisProblemuView));
			this.uxRibbonPageGroup = new OpRibbonPageGroup();
			this.uxImageList = new OpImageListFromGlobalResource();
			this.uxCancelButton = new OpButton();
			this.opTabControl1 = new OpTabControl();
			this.opTabPage1 = new OpTabPage();
			this.uxProblemLabel2 = new OpLabel();
			this.uxProblemLabel1 = new OpLabel();
			this.uxSendMailButton = new OpButton();
			this.uxProblemTextArea = new OpTextArea();
			((ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((ISupportInitialize)(this.uxRibbon)).BeginInit();
			((ISupportInitialize)(this.uxImageList)).BeginInit();
			((ISupportInitialize)(this.opTabControl1)).BeginInit();
			this.opTabControl1.SuspendLayout();
			((ISupportInitialize)(this.opTabPage1)).BeginInit();
			this.opTabPage1.SuspendLayout();
			((ISupportInitialize)(this.uxProblemTextArea.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSendMailButton, resources.GetString("uxSendMailButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxProblemTextArea, resources.GetString("uxProblemTextArea.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.Images = this.uxImageList;
			this.uxRibbon.LargeImages = this.uxImageList;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxRibbonPageGroup
			// 
			this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
			// 
			// uxCancelButton
			// 
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.DialogResult = DialogResult.Cancel;
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.Name = "uxCancelButton";
			this.uxCancelButton.Click += new EventHandler(this.uxCancelButton_Click);
			// 
			// opTabControl1
			// 
			resources.ApplyResources(this.opTabControl1, "opTabControl1");
			this.opTabControl1.Name = "opTabControl1";
			this.opTabControl1.SelectedTabPage = this.opTabPage1;
			this.opTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.opTabPage1});
			// 
			// opTabPage1
			// 
			this.opTabPage1.Controls.Add(this.uxProblemLabel2);
			this.opTabPage1.Controls.Add(this.uxProblemLabel1);
			this.opTabPage1.Controls.Add(this.uxSendMailButton);
			this.opTabPage1.Controls.Add(this.uxProblemTextArea);
			this.opTabPage1.Controls.Add(this.uxCancelButton);
			this.opTabPage1.Name = "opTabPage1";
			resources.ApplyResources(this.opTabPage1, "opTabPage1");
			// 
			// uxProblemLabel2
			// 
			resources.ApplyResources(this.uxProblemLabel2, "uxProblemLabel2");
			this.uxProblemLabel2.Name = "uxProblemLabel2";
			// 
			// uxProblemLabel1
			// 
			resources.ApplyResources(this.uxProblemLabel1, "uxProblemLabel1");
			this.uxProblemLabel1.Name = "uxProblemLabel1";
			// 
			// uxSendMailButton
			// 
			resources.ApplyResources(this.uxSendMailButton, "uxSendMailButton");
			this.uxSendMailButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSendMailButton.ImageOptions.Image")));
			this.uxSendMailButton.Name = "uxSendMailButton";
			this.uxSendMailButton.Click += new EventHandler(this.uxSendMailButton_Click);
			// 
			// uxProblemTextArea
			// 
			resources.ApplyResources(this.uxProblemTextArea, "uxProblemTextArea");
			this.uxProblemTextArea.MenuManager = this.uxRibbon;
			this.uxProblemTextArea.Name = "uxProblemTextArea";
			// 
			// OpisProblemuView
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxCancelButton;
			this.Controls.Add(this.opTabControl1);
			this.MinimumSize = this.Size;
			this.Name = "OpisProblemuView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.opTabControl1, 0);
			((ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((ISupportInitialize)(this.uxRibbon)).EndInit();
			((ISupportInitialize)(this.uxImageList)).EndInit();
			((ISupportInitialize)(this.opTabControl1)).EndInit();
			this.opTabControl1.ResumeLayout(false);
			((ISupportInitialize)(this.opTabPage1)).EndInit();
			this.opTabPage1.ResumeLayout(false);
			this.opTabPage1.PerformLayout();
			((ISupportInitialize)(this.uxProblemTextArea.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
