namespace Optima.Common.View.WinForms.RejestrOperacji
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Optima.Common.View;
	using Optima.Common.View.Common;
	using Optima.Common.View.WinForms.Common;
	using Optima.Common.View.WinForms.Controls;
	using Optima.Common.View.WinForms.Settings.View;
	using Optima.Common.View.WinForms.Components;

	/// <summary>
	/// Klasa komponentu <see cref="RejestrOperacjiExportView"/>.
	/// </summary>
	partial class RejestrOperacjiExportView
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Oczyszczenie wszystkich używanych zasobów.
		/// </summary>
		/// <param name="disposing">
		/// <c>true</c> jeżeli zarządzane zasoby powinny zostać zwolnione, w przeciwnym wypadku <c>false</c>.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(RejestrOperacjiExportView));
			this.uxZakresDat = new Optima.Common.View.WinForms.Controls.OpDateRangeEdit();
			this.uxArchiwizuj = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxClose = new Optima.Common.View.WinForms.Controls.OpButton();
			this.opChangeTrackingProvider1 = new Optima.Common.View.WinForms.Components.OpChangeTrackingProvider();
			this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
			this.uxKatalogExportu = new Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker();
			this.uxUsunWpisy = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
			this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxStatusMessageProvider.BeginInit();
			this.uxHotKeyProvider.BeginInit();
			this.uxRibbon.BeginInit();
			this.uxZakresDat.BeginInit();
			this.uxZakresDat.FromDate.Properties.CalendarTimeProperties.BeginInit();
			this.uxZakresDat.FromDate.Properties.BeginInit();
			this.uxZakresDat.ToDate.Properties.CalendarTimeProperties.BeginInit();
			this.uxZakresDat.ToDate.Properties.BeginInit();
			this.uxImageList.BeginInit();
			this.uxKatalogExportu.BeginInit();
			this.uxUsunWpisy.BeginInit();
			this.uxUsunWpisy.Properties.BeginInit();
			this.uxValidationProvider.BeginInit();
			this.SuspendLayout();
			// 
			// uxArchiwizuj
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxArchiwizuj, resources.GetString("uxArchiwizuj.StatusMessage"));
			// 
			// uxClose
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxClose, resources.GetString("uxClose.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.GroupAnimationLength = 0;
			this.uxRibbon.MaxItemId = 28;
			this.uxRibbon.PageAnimationLength = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxZakresDat
			// 
			this.uxZakresDat.ContainerControl = this;
			this.uxZakresDat.FromDate.MenuManager = this.uxRibbon;
			this.uxZakresDat.FromDate.Properties.Appearance.Options.UseTextOptions = true;
			this.uxZakresDat.FromDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.uxZakresDat.FromDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxZakresDat.FromDate.Properties.Buttons"))))});
			this.uxZakresDat.FromDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxZakresDat.FromDate.Properties.CalendarTimeProperties.Buttons"))))});
			this.uxZakresDat.FromDate.Properties.ValidateOnEnterKey = true;
			resources.ApplyResources(this.uxZakresDat.FromDate, "uxZakresDat.FromDate");
			resources.ApplyResources(this.uxZakresDat, "uxZakresDat");
			this.uxZakresDat.Name = "uxZakresDat";
			this.uxZakresDat.ToDate.MenuManager = this.uxRibbon;
			this.uxZakresDat.ToDate.Properties.Appearance.Options.UseTextOptions = true;
			this.uxZakresDat.ToDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.uxZakresDat.ToDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxZakresDat.ToDate.Properties.Buttons"))))});
			this.uxZakresDat.ToDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxZakresDat.ToDate.Properties.CalendarTimeProperties.Buttons"))))});
			this.uxZakresDat.ToDate.Properties.ValidateOnEnterKey = true;
			resources.ApplyResources(this.uxZakresDat.ToDate, "uxZakresDat.ToDate");
			// 
			// uxArchiwizuj
			// 
			resources.ApplyResources(this.uxArchiwizuj, "uxArchiwizuj");
			this.uxHotKeyProvider.SetHotKey(this.uxArchiwizuj, System.Windows.Forms.Keys.F8);
			this.uxArchiwizuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxArchiwizuj.ImageOptions.Image")));
			this.uxArchiwizuj.Name = "uxArchiwizuj";
			this.uxArchiwizuj.Click += new System.EventHandler(this.uxArchiwizuj_Click);
			// 
			// uxClose
			// 
			resources.ApplyResources(this.uxClose, "uxClose");
			this.uxClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxClose.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxClose.ImageOptions.Image")));
			this.uxClose.Name = "uxClose";
			this.uxClose.Click += new System.EventHandler(this.uxClose_Click);
			// 
			// uxImageList
			// 
			resources.ApplyResources(this.uxImageList, "uxImageList");
			// 
			// uxKatalogExportu
			// 
			this.uxKatalogExportu.Appearance.Options.UseBackColor = true;
			this.uxKatalogExportu.ContainerControl = this;
			this.uxKatalogExportu.ContextMode = (int)Optima.Common.View.Common.ContextMode.Default;
			this.uxKatalogExportu.DefaultPath = "";
			this.uxKatalogExportu.InvalidPathAction = Optima.Common.View.WinForms.Controls.InvalidPathAction.ShowDialog;
			resources.ApplyResources(this.uxKatalogExportu, "uxKatalogExportu");
			this.uxKatalogExportu.Mode = Optima.Common.View.Common.FilePickerMode.ChooseDirectory;
			this.uxKatalogExportu.Name = "uxKatalogExportu";
			this.uxKatalogExportu.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
			this.uxValidationProvider.SetRequired(this.uxKatalogExportu, true);
			this.uxKatalogExportu.UseDataFromTerminalClient = false;
			this.uxKatalogExportu.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
			// 
			// uxUsunWpisy
			// 
			resources.ApplyResources(this.uxUsunWpisy, "uxUsunWpisy");
			this.uxUsunWpisy.MenuManager = this.uxRibbon;
			this.uxUsunWpisy.Name = "uxUsunWpisy";
			this.uxUsunWpisy.Properties.Caption = resources.GetString("uxUsunWpisy.Properties.Caption");
			// 
			// opLabel1
			// 
			resources.ApplyResources(this.opLabel1, "opLabel1");
			this.opLabel1.Name = "opLabel1";
			// 
			// opLabel2
			// 
			resources.ApplyResources(this.opLabel2, "opLabel2");
			this.opLabel2.Name = "opLabel2";
			// 
			// opLabel3
			// 
			resources.ApplyResources(this.opLabel3, "opLabel3");
			this.opLabel3.Name = "opLabel3";
			// 
			// RejestrOperacjiExportView
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxClose;
			this.Controls.Add(this.opLabel3);
			this.Controls.Add(this.opLabel2);
			this.Controls.Add(this.opLabel1);
			this.Controls.Add(this.uxUsunWpisy);
			this.Controls.Add(this.uxKatalogExportu);
			this.Controls.Add(this.uxZakresDat);
			this.Controls.Add(this.uxArchiwizuj);
			this.Controls.Add(this.uxClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "RejestrOperacjiExportView";
			this.Controls.SetChildIndex(this.uxClose, 0);
			this.Controls.SetChildIndex(this.uxArchiwizuj, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxZakresDat, 0);
			this.Controls.SetChildIndex(this.uxKatalogExportu, 0);
			this.Controls.SetChildIndex(this.uxUsunWpisy, 0);
			this.Controls.SetChildIndex(this.opLabel1, 0);
			this.Controls.SetChildIndex(this.opLabel2, 0);
			this.Controls.SetChildIndex(this.opLabel3, 0);
			this.uxStatusMessageProvider.EndInit();
			this.uxHotKeyProvider.EndInit();
			this.uxRibbon.EndInit();
			this.uxZakresDat.FromDate.Properties.CalendarTimeProperties.EndInit();
			this.uxZakresDat.FromDate.Properties.EndInit();
			this.uxZakresDat.ToDate.Properties.CalendarTimeProperties.EndInit();
			this.uxZakresDat.ToDate.Properties.EndInit();
			this.uxZakresDat.EndInit();
			this.uxImageList.EndInit();
			this.uxKatalogExportu.EndInit();
			this.uxUsunWpisy.Properties.EndInit();
			this.uxUsunWpisy.EndInit();
			this.uxValidationProvider.EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private OpButton uxArchiwizuj;
		private OpButton uxClose;
		private OpChangeTrackingProvider opChangeTrackingProvider1;
		private OpImageListFromGlobalResource uxImageList;
		private OpDateRangeEdit uxZakresDat;
		private OpCheckBox uxUsunWpisy;
		/// <summary>
		/// Wybór ścieżki zapisu pliku archiwum
		/// </summary>
		public OpMultiSourceFilePicker uxKatalogExportu;
		private OpLabel opLabel1;
		private OpLabel opLabel2;
		private OpValidationProvider uxValidationProvider;
		private OpLabel opLabel3;
	}
}
