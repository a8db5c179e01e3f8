/*
 * A WinForms dialog that gathers options for exporting or importing printouts and hands the actual
 * work to an OperacjeNaWydrukachPresenter. The context-aware constructor builds the controls and
 * then creates the presenter, passing this form as its view. The direction radio group switches
 * which folder, browse button and compression checkboxes are enabled. Clicking Wykonaj checks the
 * required paths and only then calls the presenter. The read-only properties expose the control
 * values through the view interface.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
  [View(ViewId.OperacjeNaWydrukach)]
  [ProcedureAttribute(ProcedureId.OperacjeNaWydrukach)]
  public class OperacjeNaWydrukachView : OpForm, IOperacjeNaWydrukachView
  {
    private OperacjeNaWydrukachPresenter myPresenter;
    private IContainer components;
    private View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
    private View.WinForms.Components.OpImageListFromGlobalResource opImageList24;
    private View.WinForms.Controls.OpTabControl opTabControl1;
    private View.WinForms.Controls.OpTabPage opTabPage2;
    private View.WinForms.Controls.OpButton uxAnuluj;
    private View.WinForms.Controls.OpCheckBox uxGenRap;
    private View.WinForms.Controls.OpCheckBox uxXml;
    private View.WinForms.Controls.OpCheckBox uxCrystal;
    private View.WinForms.Controls.OpRadioGroup uxKierunek;
    private View.WinForms.Controls.OpRadioGroupItem uxEksport;
    private View.WinForms.Controls.OpRadioGroupItem uxImport;
    private View.WinForms.Controls.OpTextBox uxKatalogImportu;
    private View.WinForms.Controls.OpTextBox uxKatalogEksportu;
    private View.WinForms.Controls.OpButton uxPlikBtn;
    private View.WinForms.Controls.OpButton uxImportBtn;
    private View.WinForms.Controls.OpButton uxEksportBtn;
    private View.WinForms.Controls.OpCheckBox uxKompresuj;
    private View.WinForms.Controls.OpCheckBox uxDekompresuj;
    private View.WinForms.Controls.OpTextBox uxPlikSterujacy;
    private View.WinForms.Controls.OpButton uxWykonaj;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    private View.WinForms.Controls.OpCheckBox uxUzytkownka;
    private View.WinForms.Controls.OpCheckBox uxStandardowe;

    public OperacjeNaWydrukachView()
    {
      myPresenter = null;
      components = null;
      InitializeComponent();
    }

    public OperacjeNaWydrukachView(ViewContext context, IRepozytoriumWydrukow repozytorium, RodzajeWydrukow rodzajeWydr)
      : base(context)
    {
      myPresenter = null;
      components = null;
      InitializeComponent();
      // The presenter is created after InitializeComponent, so any property it reads through this
      // view already has its control.
      myPresenter = new OperacjeNaWydrukachPresenter(this, rodzajeWydr, repozytorium);
      // Index 0 is the export direction, matching KierunekEksport below.
      uxKierunek.SelectedIndex = 0;
    }

    /// <summary>
    /// Index 0 (export) enables only the export folder and its browse button and disables both
    /// compression checkboxes. Any other index enables the import folder, its button, and both
    /// Kompresuj and Dekompresuj.
    /// </summary>
    private void uxKierunek_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (uxKierunek.SelectedIndex == 0)
      {
        uxKatalogImportu.Enabled = false;
        uxImportBtn.Enabled = false;
        uxKatalogEksportu.Enabled = true;
        uxEksportBtn.Enabled = true;
        uxDekompresuj.Enabled = false;
        uxKompresuj.Enabled = false;

      }
      else
      {
        uxKatalogImportu.Enabled = true;
        uxImportBtn.Enabled = true;
        uxKatalogEksportu.Enabled = false;
        uxEksportBtn.Enabled = false;
        uxDekompresuj.Enabled = true;
        uxKompresuj.Enabled = true;
      }
    }

    private void uxEksportBtn_Click(object sender, EventArgs e)
    {
      // Both folder buttons share this one dialog. The text is overwritten only on OK, so
      // cancelling keeps the previous path.
      if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
      {
        uxKatalogEksportu.Text = folderBrowserDialog.SelectedPath;
      }
    }

    private void uxImportBtn_Click(object sender, EventArgs e)
    {
      if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
      {
        uxKatalogImportu.Text = folderBrowserDialog.SelectedPath;
      }
    }

    /// <summary>
    /// Export asks for a file to save and import asks for a file to open, both filtered to *.map. A
    /// new dialog is built on every click, and cancelling leaves the current text unchanged.
    /// </summary>
    private void uxPlikBtn_Click(object sender, EventArgs e)
    {
      if (uxKierunek.SelectedIndex == 0)
      {
        SaveFileDialog sd = new SaveFileDialog();
        sd.AddExtension = true;
        sd.CheckPathExists = true;
        sd.Title = Properties.Wydruki_Resources.Zapisz_plik_sterujący;
        sd.Filter = Properties.Wydruki_Resources.Plik_mapy_wydruków + " (*.map)|*.map";
        if (sd.ShowDialog() == DialogResult.OK)
        {
          uxPlikSterujacy.Text = sd.FileName;
        }
      }
      else
      {
        OpenFileDialog od = new OpenFileDialog();
        od.AddExtension = true;
        od.CheckPathExists = true;
        od.Title = Properties.Wydruki_Resources.Otwórz_plik_sterujący;
        od.Filter = Properties.Wydruki_Resources.Plik_mapy_wydruków + " (*.map)|*.map";
        if (od.ShowDialog() == DialogResult.OK)
        {
          uxPlikSterujacy.Text = od.FileName;
        }
      }
    }

    /// <summary>
    /// Checks run in a fixed order: the control file first, then the folder for the selected
    /// direction only. The first empty field gets focus and the presenter is not called. For
    /// example, in import mode with an empty import folder, the export folder is ignored and
    /// uxKatalogImportu is focused.
    /// </summary>
    private void uxWykonaj_Click(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(uxPlikSterujacy.Text))
      {
        uxPlikSterujacy.Focus();
      }
      else if (string.IsNullOrEmpty(uxKatalogEksportu.Text) && uxKierunek.SelectedIndex == 0)
      {
        uxKatalogEksportu.Focus();
      }
      else if (string.IsNullOrEmpty(uxKatalogImportu.Text) && uxKierunek.SelectedIndex == 1)
      {
        uxKatalogImportu.Focus();
      }
      else
        myPresenter.Wykonaj();
    }

    private void uxAnuluj_Click(object sender, EventArgs e)
    {
      Close();
    }

    public bool Standardowe
    {
      get { return uxStandardowe.Checked; }
    }

    public bool Uzytkownika
    {
      get { return uxUzytkownka.Checked; }
    }

    /// <summary>
    /// Only index 0 counts as export. Index 1, or any other value, returns false.
    /// </summary>
    public bool KierunekEksport
    {
      get { return uxKierunek.SelectedIndex == 0; }
    }

    public bool UwzgledniajCrystal
    {
      get { return uxCrystal.Checked; }
    }

    public bool UwzgledniajXml
    {
      get { return uxXml.Checked; }
    }

    public bool UwzgledniajGenRap
    {
      get { return uxGenRap.Checked; }
    }

    public string KatalogEksportu
    {
      get { return uxKatalogEksportu.Text; }
    }

    public string KatalogImportu
    {
      get { return uxKatalogImportu.Text; }
    }

    public string PlikSterujacy
    {
      get { return uxPlikSterujacy.Text; }
    }

    public bool Kompresuj
    {
      get { return uxKompresuj.Checked; }
    }

    public bool Dekompresuj
    {
      get { return uxDekompresuj.Checked; }
    }

    /// <summary>
    /// Disposes the components container, which owns container-created parts such as opImageList24,
    /// before the base form cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OperacjeNaWydrukachView));
      this.uxRibbonPageGroup = new View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
      this.opImageList24 = new View.WinForms.Components.OpImageListFromGlobalResource(this.components);
      this.opTabControl1 = new View.WinForms.Controls.OpTabControl();
      this.opTabPage2 = new View.WinForms.Controls.OpTabPage();
      this.uxUzytkownka = new View.WinForms.Controls.OpCheckBox();
      this.uxStandardowe = new View.WinForms.Controls.OpCheckBox();
      this.uxPlikSterujacy = new View.WinForms.Controls.OpTextBox();
      this.uxKatalogImportu = new View.WinForms.Controls.OpTextBox();
      this.uxKatalogEksportu = new View.WinForms.Controls.OpTextBox();
      this.uxPlikBtn = new View.WinForms.Controls.OpButton();
      this.uxImportBtn = new View.WinForms.Controls.OpButton();
      this.uxEksportBtn = new View.WinForms.Controls.OpButton();
      this.uxKompresuj = new View.WinForms.Controls.OpCheckBox();
      this.uxDekompresuj = new View.WinForms.Controls.OpCheckBox();
      this.uxGenRap = new View.WinForms.Controls.OpCheckBox();
      this.uxXml = new View.WinForms.Controls.OpCheckBox();
      this.uxCrystal = new View.WinForms.Controls.OpCheckBox();
      this.uxKierunek = new View.WinForms.Controls.OpRadioGroup();
      this.uxEksport = new View.WinForms.Controls.OpRadioGroupItem();
      this.uxImport = new View.WinForms.Controls.OpRadioGroupItem();
      this.uxAnuluj = new View.WinForms.Controls.OpButton();
      this.uxWykonaj = new View.WinForms.Controls.OpButton();
      this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.opImageList24)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.opTabControl1)).BeginInit();
      this.opTabControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.opTabPage2)).BeginInit();
      this.opTabPage2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxPlikSterujacy.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKatalogImportu.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKatalogEksportu.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxDekompresuj)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxDekompresuj.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxGenRap)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxGenRap.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxXml)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxXml.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCrystal)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCrystal.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKierunek.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // uxAnuluj.StatusMessageProvider
      // 
      this.uxStatusMessageProvider.SetStatusMessage(this.uxAnuluj, resources.GetString("uxAnuluj.StatusMessage"));
      // 
      // uxWykonaj.StatusMessageProvider
      // 
      this.uxStatusMessageProvider.SetStatusMessage(this.uxWykonaj, resources.GetString("uxWykonaj.StatusMessage"));
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      // 
      // uxRibbonPageGroup
      // 
      this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
      // 
      // opTabControl1
      // 
      resources.ApplyResources(this.opTabControl1, "opTabControl1");
      this.opTabControl1.Name = "opTabControl1";
      this.opTabControl1.SelectedTabPage = this.opTabPage2;
      this.opTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.opTabPage2});
      // 
      // opTabPage2
      // 
      this.opTabPage2.Controls.Add(this.uxUzytkownka);
      this.opTabPage2.Controls.Add(this.uxStandardowe);
      this.opTabPage2.Controls.Add(this.uxPlikSterujacy);
      this.opTabPage2.Controls.Add(this.uxKatalogImportu);
      this.opTabPage2.Controls.Add(this.uxKatalogEksportu);
      this.opTabPage2.Controls.Add(this.uxPlikBtn);
      this.opTabPage2.Controls.Add(this.uxImportBtn);
      this.opTabPage2.Controls.Add(this.uxEksportBtn);
      this.opTabPage2.Controls.Add(this.uxKompresuj);
      this.opTabPage2.Controls.Add(this.uxDekompresuj);
      this.opTabPage2.Controls.Add(this.uxGenRap);
      this.opTabPage2.Controls.Add(this.uxXml);
      this.opTabPage2.Controls.Add(this.uxCrystal);
      this.opTabPage2.Controls.Add(this.uxKierunek);
      this.opTabPage2.Name = "opTabPage2";
      resources.ApplyResources(this.opTabPage2, "opTabPage2");
      // 
      // uxUzytkownka
      // 
      resources.ApplyResources(this.uxUzytkownka, "uxUzytkownka");
      this.uxUzytkownka.Name = "uxUzytkownka";
      this.uxUzytkownka.Properties.Caption = resources.GetString("uxUzytkownka.Properties.Caption");
      // 
      // uxStandardowe
      // 
      resources.ApplyResources(this.uxStandardowe, "uxStandardowe");
      this.uxStandardowe.Name = "uxStandardowe";
      this.uxStandardowe.Properties.Caption = resources.GetString("uxStandardowe.Properties.Caption");
      // 
      // uxPlikSterujacy
      // 
      resources.ApplyResources(this.uxPlikSterujacy, "uxPlikSterujacy");
      this.uxPlikSterujacy.MenuManager = this.uxRibbon;
      this.uxPlikSterujacy.Name = "uxPlikSterujacy";
      // 
      // uxKatalogImportu
      // 
      resources.ApplyResources(this.uxKatalogImportu, "uxKatalogImportu");
      this.uxKatalogImportu.MenuManager = this.uxRibbon;
      this.uxKatalogImportu.Name = "uxKatalogImportu";
      // 
      // uxKatalogEksportu
      // 
      resources.ApplyResources(this.uxKatalogEksportu, "uxKatalogEksportu");
      this.uxKatalogEksportu.MenuManager = this.uxRibbon;
      this.uxKatalogEksportu.Name = "uxKatalogEksportu";
      // 
      // uxPlikBtn
      // 
      resources.ApplyResources(this.uxPlikBtn, "uxPlikBtn");
      this.uxPlikBtn.Name = "uxPlikBtn";
      this.uxPlikBtn.Click += new System.EventHandler(this.uxPlikBtn_Click);
      // 
      // uxImportBtn
      // 
      resources.ApplyResources(this.uxImportBtn, "uxImportBtn");
      this.uxImportBtn.Name = "uxImportBtn";
      this.uxImportBtn.Click += new System.EventHandler(this.uxImportBtn_Click);
      // 
      // uxEksportBtn
      // 
      resources.ApplyResources(this.uxEksportBtn, "uxEksportBtn");
      this.uxEksportBtn.Name = "uxEksportBtn";
      this.uxEksportBtn.Click += new System.EventHandler(this.uxEksportBtn_Click);
      // 
      // uxKompresuj
      // 
      resources.ApplyResources(this.uxKompresuj, "uxKompresuj");
      this.uxKompresuj.MenuManager = this.uxRibbon;
      this.uxKompresuj.Name = "uxKompresuj";
      this.uxKompresuj.Properties.Caption = resources.GetString("uxKompresuj.Properties.Caption");
      // 
      // uxDekompresuj
      // 
      resources.ApplyResources(this.uxDekompresuj, "uxDekompresuj");
      this.uxDekompresuj.MenuManager = this.uxRibbon;
      this.uxDekompresuj.Name = "uxDekompresuj";
      this.uxDekompresuj.Properties.Caption = resources.GetString("uxDekompresuj.Properties.Caption");
      // 
      // uxGenRap
      // 
      resources.ApplyResources(this.uxGenRap, "uxGenRap");
      this.uxGenRap.MenuManager = this.uxRibbon;
      this.uxGenRap.Name = "uxGenRap";
      this.uxGenRap.Properties.Caption = resources.GetString("uxGenRap.Properties.Caption");
      // 
      // uxXml
      // 
      resources.ApplyResources(this.uxXml, "uxXml");
      this.uxXml.MenuManager = this.uxRibbon;
      this.uxXml.Name = "uxXml";
      this.uxXml.Properties.Caption = resources.GetString("uxXml.Properties.Caption");
      // 
      // uxCrystal
      // 
      resources.ApplyResources(this.uxCrystal, "uxCrystal");
      this.uxCrystal.MenuManager = this.uxRibbon;
      this.uxCrystal.Name = "uxCrystal";
      this.uxCrystal.Properties.Caption = resources.GetString("uxCrystal.Properties.Caption");
      // 
      // uxKierunek
      // 
      resources.ApplyResources(this.uxKierunek, "uxKierunek");
      this.uxKierunek.Name = "uxKierunek";
      this.uxKierunek.Properties.Appearance.Options.UseBackColor = true;
      this.uxKierunek.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxEksport,
            this.uxImport});
      this.uxKierunek.SelectedIndexChanged += new System.EventHandler(this.uxKierunek_SelectedIndexChanged);
      // 
      // uxEksport
      // 
      resources.ApplyResources(this.uxEksport, "uxEksport");
      // 
      // uxImport
      // 
      resources.ApplyResources(this.uxImport, "uxImport");
      // 
      // uxAnuluj
      // 
      resources.ApplyResources(this.uxAnuluj, "uxAnuluj");
      this.uxAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.uxAnuluj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnuluj.ImageOptions.Image")));
      this.uxAnuluj.Name = "uxAnuluj";
      this.uxAnuluj.Click += new System.EventHandler(this.uxAnuluj_Click);
      // 
      // uxWykonaj
      // 
      resources.ApplyResources(this.uxWykonaj, "uxWykonaj");
      this.uxWykonaj.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.uxWykonaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWykonaj.ImageOptions.Image")));
      this.uxWykonaj.Name = "uxWykonaj";
      this.uxWykonaj.Click += new System.EventHandler(this.uxWykonaj_Click);
      // 
      // OperacjeNaWydrukachView
      // 
      this.AcceptButton = this.uxWykonaj;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.uxAnuluj;
      this.Controls.Add(this.uxWykonaj);
      this.Controls.Add(this.opTabControl1);
      this.Controls.Add(this.uxAnuluj);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.MinimumSize = this.Size;
      this.Name = "OperacjeNaWydrukachView";
      this.Controls.SetChildIndex(this.uxAnuluj, 0);
      this.Controls.SetChildIndex(this.opTabControl1, 0);
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      this.Controls.SetChildIndex(this.uxWykonaj, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.opImageList24)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.opTabControl1)).EndInit();
      this.opTabControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.opTabPage2)).EndInit();
      this.opTabPage2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxPlikSterujacy.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKatalogImportu.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKatalogEksportu.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxDekompresuj.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxDekompresuj)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxGenRap.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxGenRap)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxXml.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxXml)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCrystal.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCrystal)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxKierunek.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// These explicit IView members forward to the Form's own Load event, Visible and Close. Code
    /// holding only the interface can then use them without the Form type.
    /// </summary>
    event System.EventHandler IView.Load
    {
      add { Load += value; }
      remove { Load -= value; }
    }

    bool IView.Visible
    {
      get { return base.Visible; }
    }

    void IView.Close()
    {
      Close();
    }

  }
}
