/*
 * A ribbon dialog for viewing and changing whether a chosen month is open or closed, and its
 * closing date. Values are fetched and saved through the presenter. Initialize picks the previous
 * month and loads the status list. OnShown and each later month change load the stored status and
 * date into _statusMiesiecaZamkniety and _dataZamkniecia, which serve as the baseline. The
 * dropdown index (0 open, 1 closed) and the date editor are compared with that baseline to set
 * read-only states and to lock the accept button when nothing differs. Accepting sends the month,
 * the closed flag and the date to the presenter, then closes the form.
 */
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Ribbon;
using DevExpress.Utils;
using System;

using OpPanel = Optima.Common.View.WinForms.Controls.OpPanel;
using OpDropDown = Optima.Common.View.WinForms.Controls.OpDropDown;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpDateEdit = Optima.Common.View.WinForms.Controls.OpDateEdit;
using OpHeader = Optima.Common.View.WinForms.Controls.OpHeader;
using OpImageListFromGlobalResource = Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource;
using OpLabel = Optima.Common.View.WinForms.Controls.OpLabel;
using OpMonthEdit = Optima.Common.View.WinForms.Controls.OpMonthEdit;
using OpRibbonForm = Optima.Common.View.WinForms.OpRibbonForm;
using OpRibbonPageGroup = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup;
using OpValidationProvider = Optima.Common.View.WinForms.Components.OpValidationProvider;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms
{
	[View(ViewId.WymianaDanychIWDStatusMiesiaca)]
	[Procedure(ProcedureId.WymianaKPIWD)]
	public class WymianaDanychIWDStatusMiesiaca : OpRibbonForm, IWymianaDanychIWDStatusMiesiacaView
	{
		private WymianaDanychIWDStatusMiesiacaPresenter _presenter = null;

		private IWDStatusZamkniecieMiesiaca _statusMiesiecaZamkniety;
		private DateTime _dataZamkniecia;
		/// <summary>
		/// Keeps month-change handling off until OnShown has loaded the baseline, so the month set
		/// in Initialize triggers no lookup.
		/// </summary>
		private bool _isShown = false;

		private System.ComponentModel.IContainer components = null;
		private OpRibbonPageGroup uxRibbonPageGroup;
		private OpImageListFromGlobalResource uxImageList;
		private OpButton uxAcceptButton;
		private OpValidationProvider uxValidationProvider;
		private OpMonthEdit uxMiesiac;
		private OpLabel opLabel2;
		private OpDateEdit uxDataZamkn;
		private OpLabel opLabel1;
		private OpLabel uxDefDokKPLabel;
		private OpDropDown uxStatus;
		private OpLabel uxDescriptionLabel;
		private OpHeader uxHeader;
		private OpPanel opPanel1;

		public WymianaDanychIWDStatusMiesiaca()
		{
			InitializeComponent();
		}

		public WymianaDanychIWDStatusMiesiaca(ViewContext context)
			: base(context)
		{
			InitializeComponent();

			_presenter = new WymianaDanychIWDStatusMiesiacaPresenter(this);
		}

		#region AczkolwiekJestInicjalizowanywePresenterze :)

		public override void Initialize()
		{
			base.Initialize();

			// On any day of the current month this preselects the month before it.
			uxMiesiac.EditValue = DateTime.Today.AddMonths(-1);

			uxStatus.DataSource = _presenter.LadujStatusy();
		}
		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);

			BlokadaButtonuZatwierdz();
			// The lower bound for the closing date comes from GetSqlToday on the presenter's data
			// context, not from the local clock.
			uxDataZamkn.Properties.MinValue = _presenter.Context.Data.SqlUtils.GetSqlToday();

			// Must be set before the calls below so that later month edits are handled by
			// uxMiesiac_AfterEditValueChanged.
			_isShown = true;

			UstawStatus();
			uxStatus_Changed();
			Status_Changed();
		}

		private void uxStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			Status_Changed();
			BlokadaButtonuZatwierdz();
		}

		private void Miesiac_Changed(object sender, EventArgs e)
		{
			BlokadaButtonuZatwierdz();
		}

		private void uxStatus_Changed()
		{
			uxStatus.ReadOnly = IsYearInPast;
		}

		private void Status_Changed()
		{
			bool statusZmieniony = StatusMiesiecaZamkniety != _statusMiesiecaZamkniety;
			// If the chosen status differs from the stored one, the date resets to today;
			// otherwise the stored date is restored.
			uxDataZamkn.EditValue = statusZmieniony ? DateTime.Today : _dataZamkniecia;
			// The date stays read-only when the status is closed, when it is open with no stored
			// date (MinValue), or when IsYearInPast is true.
			uxDataZamkn.ReadOnly = (
				   StatusMiesiecaZamkniety == IWDStatusZamkniecieMiesiaca.Zamkniety
				|| (StatusMiesiecaZamkniety == IWDStatusZamkniecieMiesiaca.Otwarty && (DateTime)uxDataZamkn.EditValue == DateTime.MinValue)
				) || IsYearInPast;
		}

		private bool IsYearInPast
		{
			get
			{
				DateTime today = DateTime.Today;
				// Months are counted as year*12+month. For example, month 5 against a current
				// month 6 of the same year gives 12Y+5 < 12Y+6, so the result is false. The
				// current month or any later one gives true.
				int miesiacDoWyswietleniaija = uxMiesiac.Year * 12 + uxMiesiac.Month;
				int aktualnyMiesiac = today.Year * 12 + today.Month;

				return miesiacDoWyswietleniaija >= aktualnyMiesiac;
			}
		}

		private void BlokadaButtonuZatwierdz()
		{
			// The accept button is locked unless the status or the date differs from the baseline
			// loaded by UstawStatus.
			bool czyJestCoDoZapisania = StatusMiesiecaZamkniety != _statusMiesiecaZamkniety
				|| DataZamkniecia != _dataZamkniecia;
			uxAcceptButton.Lock(!czyJestCoDoZapisania);
		}

		private void uxMiesiac_AfterEditValueChanged(object sender, EventArgs e)
		{
			if (_isShown)
			{
				UstawStatus();
				uxStatus_Changed();
				Status_Changed();
				BlokadaButtonuZatwierdz();
			}
		}

		private void uxAcceptButton_Click(object sender, EventArgs e)
		{
			// Index 1 means closed, the same mapping that StatusMiesiecaZamkniety uses.
			_presenter.SaveChanges((DateTime)uxMiesiac.EditValue,
								   uxStatus.SelectedIndex == 1,
								   (DateTime)uxDataZamkn.EditValue);
			this.Close();
		}

		private void UstawStatus()
		{

			bool statusMiesiacaZamkniety;
			DateTime dataZamkniecia;
			// The presenter returns the stored state of the month through the out parameters, and
			// these become the baseline for the comparisons.
			_presenter.GetZamknMies((DateTime)uxMiesiac.EditValue, out statusMiesiacaZamkniety, out dataZamkniecia);
			_statusMiesiecaZamkniety = statusMiesiacaZamkniety ? IWDStatusZamkniecieMiesiaca.Zamkniety : IWDStatusZamkniecieMiesiaca.Otwarty;
			_dataZamkniecia = dataZamkniecia;
			uxStatus.SelectedIndex = statusMiesiacaZamkniety ? 1 : 0;
			uxDataZamkn.EditValue = dataZamkniecia;
		}
		#endregion

		#region Pomocnicze

		private IWDStatusZamkniecieMiesiaca StatusMiesiecaZamkniety
		{
			get { return uxStatus.SelectedIndex == 1 ? IWDStatusZamkniecieMiesiaca.Zamkniety : IWDStatusZamkniecieMiesiaca.Otwarty; }
		}

		private DateTime DataZamkniecia
		{
			get { return (DateTime)uxDataZamkn.EditValue; }
		}

		#endregion

		private void uxDescriptionLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			// Empty links are ignored; any other link is opened by UrlRunner with the presenter's
			// context.
			if (!string.IsNullOrEmpty(e.Link))
			{
				UrlRunner urlRunner = new UrlRunner(_presenter.Context);
				urlRunner.Run(e.Link, "");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WymianaDanychIWDStatusMiesiaca));
			this.uxRibbonPageGroup = new OpRibbonPageGroup();
			this.uxImageList = new OpImageListFromGlobalResource(this.components);
			this.uxAcceptButton = new OpButton();
			this.uxValidationProvider = new OpValidationProvider(this.components);
			this.uxStatus = new OpDropDown();
			this.uxMiesiac = new OpMonthEdit();
			this.uxDefDokKPLabel = new OpLabel();
			this.opLabel1 = new OpLabel();
			this.uxDataZamkn = new OpDateEdit();
			this.opLabel2 = new OpLabel();
			this.uxDescriptionLabel = new OpLabel();
			this.uxHeader = new OpHeader();
			this.opPanel1 = new OpPanel();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMiesiac)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataZamkn.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataZamkn.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opPanel1)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbonToolsPage
			// 
			this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.uxRibbonPageGroup});
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxAcceptButton, resources.GetString("uxAcceptButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxStatus, resources.GetString("uxStatus.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxMiesiac, resources.GetString("uxMiesiac.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxDataZamkn, resources.GetString("uxDataZamkn.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.GroupAnimationLength = 0;
			this.uxRibbon.Images = this.uxImageList;
			this.uxRibbon.LargeImages = this.uxImageList;
			this.uxRibbon.PageAnimationLength = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxRibbonPageGroup
			// 
			this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
			// 
			// uxAcceptButton
			// 
			resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
			this.uxAcceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxAcceptButton.Image = "";
			this.uxAcceptButton.Name = "uxAcceptButton";
			this.uxAcceptButton.Click += new System.EventHandler(this.uxAcceptButton_Click);
			// 
			// uxStatus
			// 
			resources.ApplyResources(this.uxStatus, "uxStatus");
			this.uxStatus.Name = "uxStatus";
			this.uxStatus.PersistenceMode = Settings.View.ControlSettingPersistenceMode.Always;
			this.uxStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxStatus.Properties.Buttons"))))});
			this.uxStatus.Properties.DropDownRows = 10;
			this.uxValidationProvider.SetRequired(this.uxStatus, true);
			this.uxStatus.SelectedIndexChanged += new System.EventHandler(this.uxStatus_SelectedIndexChanged);
			// 
			// uxMiesiac
			// 
			resources.ApplyResources(this.uxMiesiac, "uxMiesiac");
			this.uxMiesiac.ContainerControl = this;
			this.uxMiesiac.Name = "uxMiesiac";
			this.uxMiesiac.AfterEditValueChanged += new System.EventHandler(this.uxMiesiac_AfterEditValueChanged);
			// 
			// uxDefDokKPLabel
			// 
			resources.ApplyResources(this.uxDefDokKPLabel, "uxDefDokKPLabel");
			this.uxDefDokKPLabel.Name = "uxDefDokKPLabel";
			// 
			// opLabel1
			// 
			resources.ApplyResources(this.opLabel1, "opLabel1");
			this.opLabel1.Name = "opLabel1";
			// 
			// uxDataZamkn
			// 
			resources.ApplyResources(this.uxDataZamkn, "uxDataZamkn");
			this.uxDataZamkn.MenuManager = this.uxRibbon;
			this.uxDataZamkn.Name = "uxDataZamkn";
			this.uxDataZamkn.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.uxDataZamkn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDataZamkn.Properties.Buttons"))))});
			this.uxDataZamkn.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDataZamkn.Properties.CalendarTimeProperties.Buttons"))))});
			this.uxDataZamkn.Properties.ReadOnly = true;
			this.uxDataZamkn.AfterEditValueChanged += new System.EventHandler(this.Miesiac_Changed);
			// 
			// opLabel2
			// 
			resources.ApplyResources(this.opLabel2, "opLabel2");
			this.opLabel2.Name = "opLabel2";
			// 
			// uxDescriptionLabel
			// 
			this.uxDescriptionLabel.AllowHtmlString = true;
			resources.ApplyResources(this.uxDescriptionLabel, "uxDescriptionLabel");
			this.uxDescriptionLabel.Name = "uxDescriptionLabel";
			this.uxDescriptionLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDescriptionLabel_HyperlinkClick);
			// 
			// uxHeader
			// 
			resources.ApplyResources(this.uxHeader, "uxHeader");
			this.uxHeader.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.uxHeader.Appearance.Options.UseBackColor = true;
			this.uxHeader.ContainerControl = this;
			this.uxHeader.Name = "uxHeader";
			// 
			// opPanel1
			// 
			resources.ApplyResources(this.opPanel1, "opPanel1");
			this.opPanel1.Name = "opPanel1";
			// 
			// WymianaDanychIWDStatusMiesiaca
			// 
			this.AcceptButton = this.uxAcceptButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.opPanel1);
			this.Controls.Add(this.uxHeader);
			this.Controls.Add(this.uxDescriptionLabel);
			this.Controls.Add(this.opLabel2);
			this.Controls.Add(this.uxDataZamkn);
			this.Controls.Add(this.opLabel1);
			this.Controls.Add(this.uxDefDokKPLabel);
			this.Controls.Add(this.uxStatus);
			this.Controls.Add(this.uxMiesiac);
			this.Controls.Add(this.uxAcceptButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("WymianaDanychIWDStatusMiesiaca.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "WymianaDanychIWDStatusMiesiaca";
			this.Controls.SetChildIndex(this.uxAcceptButton, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxMiesiac, 0);
			this.Controls.SetChildIndex(this.uxStatus, 0);
			this.Controls.SetChildIndex(this.uxDefDokKPLabel, 0);
			this.Controls.SetChildIndex(this.opLabel1, 0);
			this.Controls.SetChildIndex(this.uxDataZamkn, 0);
			this.Controls.SetChildIndex(this.opLabel2, 0);
			this.Controls.SetChildIndex(this.uxDescriptionLabel, 0);
			this.Controls.SetChildIndex(this.uxHeader, 0);
			this.Controls.SetChildIndex(this.opPanel1, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMiesiac)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataZamkn.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataZamkn.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opPanel1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
