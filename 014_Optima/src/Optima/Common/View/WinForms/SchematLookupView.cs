/*
 * A dialog that lets the user pick a scheme from a dropdown and choose, with two checkboxes and
 * two radio groups, how Zadekretowane and Niezadekretowane items are handled. The full constructor
 * creates a SchematLookupViewPresenter and passes it this view. The presenter fills the view
 * through the setters, and the view reports the selected scheme back through OnSchematChanged.
 * OnLoad restores the control state from operator settings whose keys are built from the
 * presenter's Database, SchematTyp and SchematPodTyp. Only after that does it attach the change
 * handlers, which then keep the checkboxes, radio groups and dropdown consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CDNBase;

using Optima.Common.View.Lookups;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.Presenters.Lookups;

using CDNKH;
using CDNHeal;

namespace Optima.Common.View.WinForms
{
  [View(ViewId.SCHEMAT_LOOKUP_VIEW)]
  public class SchematLookupView : OpForm, ISchematLookupView
  {

    #region implementation details

    /// <summary>
    /// Set only by the full constructor, so it is null after the parameterless and context-only
    /// constructors; NiezadekretowaneTyp checks for that case.
    /// </summary>
    protected SchematLookupViewPresenter controller;
    /// <summary>
    /// Guards against re-entry: each checkbox handler sets the other box's Checked, which raises
    /// CheckedChanged again. While the flag is set, the nested call returns at once, so only the
    /// outer handler applies the rules and refreshes the controls.
    /// </summary>
    private bool isCheckBoxZadekretowaneEvent = false;

    #endregion implementation details

    #region constructors
    #region public parameterless constructor
    public SchematLookupView()
    {
      InitializeComponent();
    }
    #endregion public parameterless constructor

    #region constructor with view context
    public SchematLookupView(ViewContext context)
      : base(context)
    {
      InitializeComponent();
    }
    #endregion constructor with view context

    #region constructor used for ordinary view instance creation
    public SchematLookupView(
      ViewContext context, IAdoSession ASession, 
      ISerwisKsiegowy ASerwisKsiegowy, BookKeepingOperationType AOperationType,
      Nullable<DateTime> ADomyslnaDataKsiegowania, IDokumentKsiegowany ADokumentKsiegowany
      , object[] ASourceDocumentsID, int ASchematID, int ASchematTyp, int ASchematPodTyp
      , string AFiltrSQL
      , KHOnItemSuccesfullyProcessedDelegate AKHOnItemSuccesfullyProcessedDelegate, KHOnOperationFinishedDelegate AKHOnOperationFinishedDelegate 
      )
      : base(context)
    {
      InitializeComponent();
      uxKsieguj.Click += uxKsieguj_Click;
      uxAnuluj.Click += uxAnuluj_Click;
      // The presenter receives this view so it can push data through SchematyDictionary, Nazwa,
      // Uwagi and TypDokumentu.
      controller = new SchematLookupViewPresenter(this, ASession, ASerwisKsiegowy, AOperationType, ADomyslnaDataKsiegowania, ADokumentKsiegowany
        , ASourceDocumentsID, ASchematID, ASchematTyp, ASchematPodTyp
        , AFiltrSQL
        , AKHOnItemSuccesfullyProcessedDelegate, AKHOnOperationFinishedDelegate );

      uxSymbolSchematu.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
      // Subscribed only after the presenter exists, because the handler forwards every selection
      // to controller.
      uxSymbolSchematu.SelectedValueChanged += uxSymbolSchematu_SelectedValueChanged;

    }
    #endregion constructor used for ordinary view instance creation
    #endregion constructors

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      if (viewSettings != null)
      {
        // When a key is missing, the defaults are both boxes checked and radio value 1.
        uxCheckBoxZadekretowane.Checked = viewSettings.Operator.GetBoolean(ViewSettingsZadekretowaneKey, true);
        uxCheckBoxNiezadekretowane.Checked = viewSettings.Operator.GetBoolean(ViewSettingsNiezadekretowaneKey, true);
        uxRadioGroupZadekretowane.EditValue = viewSettings.Operator.GetInt32(ViewSettingsGroupZadekretowaneKey, 1);
      }
      else
      {
        // Value 1 is the uxZadekretowaneWgPredekretacji item.
        uxRadioGroupZadekretowane.EditValue = 1;
      }
      //Ustawienie w gdy przewidywane kwity zadekretowane i niezadekretowane
      if (controller.SchematTyp == 7)
      {
        if (uxCheckBoxZadekretowane.Checked && uxCheckBoxNiezadekretowane.Checked)
        {
          uxCheckBoxZadekretowane.Checked = false;
          uxCheckBoxNiezadekretowane.Checked = true;
        }
        else if (!uxCheckBoxZadekretowane.Checked && !uxCheckBoxNiezadekretowane.Checked)
        {
          uxCheckBoxNiezadekretowane.Checked = true;
        }
      }
      // Handlers are attached only after the restore above, so the Checked assignments made there
      // do not run them.
      uxCheckBoxZadekretowane.CheckedChanged += uxCheckBoxZadekretowane_CheckedChanged;
      uxCheckBoxNiezadekretowane.CheckedChanged += uxCheckBoxNiezadekretowane_CheckedChanged;
      // Both radio groups share one handler.
      uxRadioGroupZadekretowane.SelectedIndexChanged += uxRadioGroupNiezadekretowane_SelectedIndexChanged;
      uxRadioGroupNiezadekretowane.SelectedIndexChanged += uxRadioGroupNiezadekretowane_SelectedIndexChanged;
      // When BrakSchematow is set, the Niezadekretowane controls are switched off and
      // Zadekretowane is locked checked with radio value 1.
      if (controller.BrakSchematow)
      {
        DisableNieZadekretowaneCtrls();
        DisableZadekretowaneWgSchematyCtrls();
      }
      // These read ZadekretowaneTyp and NiezadekretowaneTyp, so they must run after all checkbox
      // and radio values are final.
      UpdateCtrlsSchemat();
      UpdateCtrlsZadekretowane();
      UpdateCtrlsNiezadekretowane();

    }

    private void uxRadioGroupNiezadekretowane_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateCtrlsSchemat();
      UpdateCtrlsNiezadekretowane();
    }

    /// <summary>
    /// Example for SchematTyp 7: unchecking Zadekretowane checks Niezadekretowane, and that nested
    /// event returns because of the flag. For other types, unchecking the only checked box checks
    /// it again, so at least one box always stays checked.
    /// </summary>
    private void uxCheckBoxZadekretowane_CheckedChanged(object sender, EventArgs e)
    {
      if (isCheckBoxZadekretowaneEvent) return;
      isCheckBoxZadekretowaneEvent = true;
      if (controller.SchematTyp == 7) uxCheckBoxNiezadekretowane.Checked = !uxCheckBoxZadekretowane.Checked;
      if (!uxCheckBoxZadekretowane.Checked && !uxCheckBoxNiezadekretowane.Checked)uxCheckBoxZadekretowane.Checked = true;
      UpdateCtrlsZadekretowane();
      UpdateCtrlsNiezadekretowane();
      UpdateCtrlsSchemat();
      isCheckBoxZadekretowaneEvent = false;
    }

    /// <summary>
    /// Mirror of uxCheckBoxZadekretowane_CheckedChanged, with the roles of the two boxes swapped.
    /// </summary>
    private void uxCheckBoxNiezadekretowane_CheckedChanged(object sender, EventArgs e)
    {
      if (isCheckBoxZadekretowaneEvent) return;
      isCheckBoxZadekretowaneEvent = true;
      if (controller.SchematTyp == 7) uxCheckBoxZadekretowane.Checked = !uxCheckBoxNiezadekretowane.Checked;   //Not
      if (!uxCheckBoxZadekretowane.Checked && !uxCheckBoxNiezadekretowane.Checked) uxCheckBoxNiezadekretowane.Checked = true;
      UpdateCtrlsZadekretowane();
      UpdateCtrlsSchemat();
      UpdateCtrlsNiezadekretowane();
      isCheckBoxZadekretowaneEvent = false;
    }

    /// <summary>
    /// Sets controller.Async before closing; uxAnuluj_Click closes without touching it. The
    /// button's DialogResult is OK.
    /// </summary>
    void uxKsieguj_Click(Object sender, EventArgs e)
    {
      controller.Async = true;
      Close();
    }
    void uxAnuluj_Click(Object sender, EventArgs e)
    {
      Close();
    }

    public override void LoadViewSettings(IViewSettings viewSettings)
    {
      base.LoadViewSettings(viewSettings);
    }
    /// <summary>
    /// The scheme symbol is written only when a SchematItem is selected. The booleans and the radio
    /// value are stored as ToString text, which OnLoad reads back with GetBoolean and GetInt32
    /// under the same keys.
    /// </summary>
    public override void SaveViewSettings(IViewSettings viewSettings)
    {
      base.SaveViewSettings(viewSettings);
      SchematItem schematItem = uxSymbolSchematu.EditValue as SchematItem;
      if (schematItem != null) viewSettings.Operator[ViewSettingsSchematKey] = schematItem.Symbol;
      viewSettings.Operator[ViewSettingsZadekretowaneKey] = uxCheckBoxZadekretowane.Checked.ToString();
      viewSettings.Operator[ViewSettingsNiezadekretowaneKey] = uxCheckBoxNiezadekretowane.Checked.ToString();
      viewSettings.Operator[ViewSettingsGroupZadekretowaneKey] = uxRadioGroupZadekretowane.EditValue.ToString();
    }

    protected void uxSymbolSchematu_SelectedValueChanged(object sender, EventArgs e)
    {
      // If the selection is not a SchematItem, null is passed on to the presenter.
      SchematItem schematItem = uxSymbolSchematu.SelectedItem as SchematItem;
      controller.OnSchematChanged(schematItem);
    }

    #region ISchematLookupView implementation

    /// <summary>
    /// Binds the dropdown, then selects the symbol saved under ViewSettingsSchematKey, using the
    /// current text as the fallback. It goes to index 0 when there is no saved symbol or when
    /// GetSchematItem finds no matching item. Finally it tells the presenter which item is
    /// selected.
    /// </summary>
    public IDictionary<SchematItem, string> SchematyDictionary
    {
      set
      {
        uxSymbolSchematu.DataSource = value;
        string symbolSchematu = "";
        if (viewSettings != null) symbolSchematu = viewSettings.Operator.GetString(ViewSettingsSchematKey, uxSymbolSchematu.Text);
        if (string.IsNullOrEmpty(symbolSchematu)) uxSymbolSchematu.SelectedIndex = 0;
        else
        {
          uxSymbolSchematu.SelectedItem = controller.GetSchematItem(symbolSchematu);
          if (uxSymbolSchematu.SelectedItem == null) uxSymbolSchematu.SelectedIndex = 0;
        }
        SchematItem schematItem = uxSymbolSchematu.SelectedItem as SchematItem;
        controller.OnSchematChanged(schematItem);
      }
    }

    public string Nazwa
    {
      set
      {
        uxNazwaSchematu.Text = value;
      }
    }

    public string Uwagi
    {
      set
      {
        uxUwagiSchematu.Text = value;
      }
    }

    public string TypDokumentu
    {
      set
      {
        uxDokumentTypLabel.Text = value;
      }

    }

    /// <summary>
    /// Example: Database "DB", SchematTyp 7 and SchematPodTyp 3 give "SLV_DB_7_3". The three keys
    /// below add a suffix to this, so each settings set is kept per database, scheme type and
    /// subtype.
    /// </summary>
    [Localizable(false)]
    protected string ViewSettingsSchematKey
    {
      get
      {
        return "SLV_" + controller.Database + "_" + controller.SchematTyp.ToString() + "_" + controller.SchematPodTyp.ToString();
      }
    }

    [Localizable(false)]
    protected string ViewSettingsZadekretowaneKey
    {
      get
      {
        return "SLV_" + controller.Database + "_" + controller.SchematTyp.ToString() + "_" + controller.SchematPodTyp.ToString()+ "_Zadekretowane";
      }
    }

    [Localizable(false)]
    protected string ViewSettingsNiezadekretowaneKey
    {
      get
      {
        return "SLV_" + controller.Database + "_" + controller.SchematTyp.ToString() + "_" + controller.SchematPodTyp.ToString() + "_Niezadekretowane";
      }
    }

    [Localizable(false)]
    protected string ViewSettingsGroupZadekretowaneKey
    {
      get
      {
        return "SLV_" + controller.Database + "_" + controller.SchematTyp.ToString() + "_" + controller.SchematPodTyp.ToString() + "_GroupZadekretowane";
      }
    }

    public void Ksieguj(IView parentView)
    {
      controller.Ksieguj(parentView);
    }

    public bool Zadekretowane
    {
      get { return uxCheckBoxZadekretowane.Checked; }
    }

    public bool Niezadekretowane
    {
      get { return uxCheckBoxNiezadekretowane.Checked; }
    }

    /// <summary>
    /// Returns the radio value while the box is checked, else 0. The designer gives the items
    /// values 1 (WgPredekretacji) and 2 (WgSchematu), so the cast unboxes an int.
    /// </summary>
    public int ZadekretowaneTyp
    {
      get {
        if (uxCheckBoxZadekretowane.Checked)
        {
          var value = (int)uxRadioGroupZadekretowane.EditValue;
          return value;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// The Niezadekretowane radio group has only one item, with value 2. The result is 0 when the
    /// box is unchecked or the presenter reports BrakSchematow; without a presenter, only the
    /// checkbox decides.
    /// </summary>
    public int NiezadekretowaneTyp
    {
      get
      {
        if (controller != null)
        {
          if (!controller.BrakSchematow && uxCheckBoxNiezadekretowane.Checked) return (int)uxRadioGroupNiezadekretowane.EditValue;
          else return 0;
        }
        else
        {
          if (uxCheckBoxNiezadekretowane.Checked) return (int)uxRadioGroupNiezadekretowane.EditValue;
          else return 0;
        }
      }
    }

    /// <summary>
    /// Forces radio value 1, disables the WgSchematu item, and locks the Zadekretowane box checked
    /// so the user cannot clear it.
    /// </summary>
    public void DisableZadekretowaneWgSchematyCtrls()
    {
      uxRadioGroupZadekretowane.EditValue = 1; //ustaw na: "zadekretuj zaznaczone wg. predekretacji"
      uxZadekretowaneWgSchematu.Enabled = false;  //deaktywuj "zadekretuj zaznaczone wg. schematu"    
      uxCheckBoxZadekretowane.Checked = true;
      uxCheckBoxZadekretowane.Enabled = false;
    }

    /// <summary>
    /// Unchecks and locks the box and disables its whole panel, so NiezadekretowaneTyp returns 0.
    /// </summary>
    public void DisableNieZadekretowaneCtrls()
    {
      uxCheckBoxNiezadekretowane.Checked = false;
      uxCheckBoxNiezadekretowane.Enabled = false;
      uxPanelNiePreDekretowane.Enabled = false;
    }

    public void UpdateCtrlsZadekretowane()
    {
      uxRadioGroupZadekretowane.Enabled = uxCheckBoxZadekretowane.Checked;
    }

    /// <summary>
    /// The dropdown is enabled only when one of the choices is 2 (by scheme). Example:
    /// Zadekretowane checked with value 1 and Niezadekretowane unchecked gives 1 and 0, so it is
    /// disabled.
    /// </summary>
    public void UpdateCtrlsSchemat()
    {
      uxSymbolSchematu.Enabled = ZadekretowaneTyp == 2 || NiezadekretowaneTyp == 2;

    }
    /// <summary>
    /// Uses the same condition as UpdateCtrlsSchemat, so this group and the dropdown are always
    /// enabled together.
    /// </summary>
    public void UpdateCtrlsNiezadekretowane()
    {
      uxRadioGroupNiezadekretowane.Enabled = ZadekretowaneTyp == 2 || NiezadekretowaneTyp == 2;

    }

    #endregion ISchematLookupView implementation

    #region jeśli nie obsługujemy klawisza w CustomGridControl (lub innej obsługującej klawiature it.d.)
    /// <summary>
    /// Enter closes the form with DialogResult.OK. Unlike uxKsieguj_Click, it does not set
    /// controller.Async.
    /// </summary>
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      base.OnKeyPress(e);
      if (e.KeyChar == '\r')
      {
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
    }
    #endregion 

    #region designer

    private IContainer components = null;
    private OpGroup uxMainGroup;
    private OpLabel uxSchematLabel;
    private OpLabel uxDokumentTypLabel;
    private OpTextArea uxUwagiSchematu;
    private OpDropDown uxSymbolSchematu;
    private OpTextBox uxNazwaSchematu;
    private OpButton uxKsieguj;
    private OpButton uxAnuluj;
    private OpPanel uxPanelSettings;
    private OpPanel uxPanelNiePreDekretowane;
    private OpPanel uxPanelPreDekretowane;
    private OpCheckBox uxCheckBoxNiezadekretowane;
    private OpRadioGroup uxRadioGroupZadekretowane;
    private OpCheckBox uxCheckBoxZadekretowane;
    private OpRadioGroupItem uxZadekretowaneWgPredekretacji;
    private OpRadioGroupItem uxZadekretowaneWgSchematu;
    private OpRadioGroup uxRadioGroupNiezadekretowane;
    private OpRadioGroupItem uxNiezadekretowaneWgSchematu;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Besides the layout, this sets the radio item values 1 and 2 that ZadekretowaneTyp and
    /// NiezadekretowaneTyp return. It also sets uxKsieguj and uxAnuluj as the form's accept and
    /// cancel buttons, with OK and Cancel results.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(SchematLookupView));
      this.uxMainGroup = new OpGroup();
      this.uxPanelSettings = new OpPanel();
      this.uxPanelNiePreDekretowane = new OpPanel();
      this.uxRadioGroupNiezadekretowane = new OpRadioGroup();
      this.uxNiezadekretowaneWgSchematu = new OpRadioGroupItem();
      this.uxCheckBoxNiezadekretowane = new OpCheckBox();
      this.uxPanelPreDekretowane = new OpPanel();
      this.uxRadioGroupZadekretowane = new OpRadioGroup();
      this.uxZadekretowaneWgPredekretacji = new OpRadioGroupItem();
      this.uxZadekretowaneWgSchematu = new OpRadioGroupItem();
      this.uxCheckBoxZadekretowane = new OpCheckBox();
      this.uxUwagiSchematu = new OpTextArea();
      this.uxDokumentTypLabel = new OpLabel();
      this.uxSymbolSchematu = new OpDropDown();
      this.uxNazwaSchematu = new OpTextBox();
      this.uxSchematLabel = new OpLabel();
      this.uxKsieguj = new OpButton();
      this.uxAnuluj = new OpButton();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMainGroup)).BeginInit();
      this.uxMainGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxPanelSettings)).BeginInit();
      this.uxPanelSettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxPanelNiePreDekretowane)).BeginInit();
      this.uxPanelNiePreDekretowane.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupNiezadekretowane.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxPanelPreDekretowane)).BeginInit();
      this.uxPanelPreDekretowane.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupZadekretowane.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxUwagiSchematu.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxSymbolSchematu.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxNazwaSchematu.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
      this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
      this.uxRibbon.SearchEditItem.Id = -5000;
      this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      // 
      // uxMainGroup
      // 
      resources.ApplyResources(this.uxMainGroup, "uxMainGroup");
      this.uxMainGroup.CollapsingEnabled = false;
      this.uxMainGroup.Controls.Add(this.uxPanelSettings);
      this.uxMainGroup.Controls.Add(this.uxUwagiSchematu);
      this.uxMainGroup.Controls.Add(this.uxDokumentTypLabel);
      this.uxMainGroup.Controls.Add(this.uxSymbolSchematu);
      this.uxMainGroup.Controls.Add(this.uxNazwaSchematu);
      this.uxMainGroup.Controls.Add(this.uxSchematLabel);
      this.uxMainGroup.Name = "uxMainGroup";
      // 
      // uxPanelSettings
      // 
      resources.ApplyResources(this.uxPanelSettings, "uxPanelSettings");
      this.uxPanelSettings.Controls.Add(this.uxPanelNiePreDekretowane);
      this.uxPanelSettings.Controls.Add(this.uxPanelPreDekretowane);
      this.uxPanelSettings.Name = "uxPanelSettings";
      // 
      // uxPanelNiePreDekretowane
      // 
      this.uxPanelNiePreDekretowane.Controls.Add(this.uxRadioGroupNiezadekretowane);
      this.uxPanelNiePreDekretowane.Controls.Add(this.uxCheckBoxNiezadekretowane);
      resources.ApplyResources(this.uxPanelNiePreDekretowane, "uxPanelNiePreDekretowane");
      this.uxPanelNiePreDekretowane.Name = "uxPanelNiePreDekretowane";
      // 
      // uxRadioGroupNiezadekretowane
      // 
      resources.ApplyResources(this.uxRadioGroupNiezadekretowane, "uxRadioGroupNiezadekretowane");
      this.uxRadioGroupNiezadekretowane.Name = "uxRadioGroupNiezadekretowane";
      this.uxRadioGroupNiezadekretowane.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.uxRadioGroupNiezadekretowane.Properties.Appearance.Options.UseBackColor = true;
      this.uxRadioGroupNiezadekretowane.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxNiezadekretowaneWgSchematu});
      // 
      // uxNiezadekretowaneWgSchematu
      // 
      resources.ApplyResources(this.uxNiezadekretowaneWgSchematu, "uxNiezadekretowaneWgSchematu");
      this.uxNiezadekretowaneWgSchematu.Value = 2;
      // 
      // uxCheckBoxNiezadekretowane
      // 
      resources.ApplyResources(this.uxCheckBoxNiezadekretowane, "uxCheckBoxNiezadekretowane");
      this.uxCheckBoxNiezadekretowane.MenuManager = this.uxRibbon;
      this.uxCheckBoxNiezadekretowane.Name = "uxCheckBoxNiezadekretowane";
      this.uxCheckBoxNiezadekretowane.Properties.Caption = resources.GetString("uxCheckBoxNiezadekretowane.Properties.Caption");
      // 
      // uxPanelPreDekretowane
      // 
      this.uxPanelPreDekretowane.Controls.Add(this.uxRadioGroupZadekretowane);
      this.uxPanelPreDekretowane.Controls.Add(this.uxCheckBoxZadekretowane);
      resources.ApplyResources(this.uxPanelPreDekretowane, "uxPanelPreDekretowane");
      this.uxPanelPreDekretowane.Name = "uxPanelPreDekretowane";
      // 
      // uxRadioGroupZadekretowane
      // 
      resources.ApplyResources(this.uxRadioGroupZadekretowane, "uxRadioGroupZadekretowane");
      this.uxRadioGroupZadekretowane.Name = "uxRadioGroupZadekretowane";
      this.uxRadioGroupZadekretowane.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.uxRadioGroupZadekretowane.Properties.Appearance.Options.UseBackColor = true;
      this.uxRadioGroupZadekretowane.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxZadekretowaneWgPredekretacji,
            this.uxZadekretowaneWgSchematu});
      // 
      // uxZadekretowaneWgPredekretacji
      // 
      resources.ApplyResources(this.uxZadekretowaneWgPredekretacji, "uxZadekretowaneWgPredekretacji");
      this.uxZadekretowaneWgPredekretacji.Value = 1;
      // 
      // uxZadekretowaneWgSchematu
      // 
      resources.ApplyResources(this.uxZadekretowaneWgSchematu, "uxZadekretowaneWgSchematu");
      this.uxZadekretowaneWgSchematu.Value = 2;
      // 
      // uxCheckBoxZadekretowane
      // 
      resources.ApplyResources(this.uxCheckBoxZadekretowane, "uxCheckBoxZadekretowane");
      this.uxCheckBoxZadekretowane.MenuManager = this.uxRibbon;
      this.uxCheckBoxZadekretowane.Name = "uxCheckBoxZadekretowane";
      this.uxCheckBoxZadekretowane.Properties.Caption = resources.GetString("uxCheckBoxZadekretowane.Properties.Caption");
      // 
      // uxUwagiSchematu
      // 
      resources.ApplyResources(this.uxUwagiSchematu, "uxUwagiSchematu");
      this.uxUwagiSchematu.MenuManager = this.uxRibbon;
      this.uxUwagiSchematu.Name = "uxUwagiSchematu";
      this.uxUwagiSchematu.Properties.ReadOnly = true;
      this.uxUwagiSchematu.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
      // 
      // uxDokumentTypLabel
      // 
      resources.ApplyResources(this.uxDokumentTypLabel, "uxDokumentTypLabel");
      this.uxDokumentTypLabel.Name = "uxDokumentTypLabel";
      // 
      // uxSymbolSchematu
      // 
      resources.ApplyResources(this.uxSymbolSchematu, "uxSymbolSchematu");
      this.uxSymbolSchematu.MenuManager = this.uxRibbon;
      this.uxSymbolSchematu.Name = "uxSymbolSchematu";
      this.uxSymbolSchematu.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSymbolSchematu.Properties.Buttons"))))});
      // 
      // uxNazwaSchematu
      // 
      resources.ApplyResources(this.uxNazwaSchematu, "uxNazwaSchematu");
      this.uxNazwaSchematu.MenuManager = this.uxRibbon;
      this.uxNazwaSchematu.Name = "uxNazwaSchematu";
      this.uxNazwaSchematu.Properties.ReadOnly = true;
      // 
      // uxSchematLabel
      // 
      resources.ApplyResources(this.uxSchematLabel, "uxSchematLabel");
      this.uxSchematLabel.Name = "uxSchematLabel";
      // 
      // uxKsieguj
      // 
      resources.ApplyResources(this.uxKsieguj, "uxKsieguj");
      this.uxKsieguj.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.uxKsieguj.Image = "Wybor32";
      this.uxKsieguj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxKsieguj.ImageOptions.Image")));
      this.uxKsieguj.Name = "uxKsieguj";
      // 
      // uxAnuluj
      // 
      resources.ApplyResources(this.uxAnuluj, "uxAnuluj");
      this.uxAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.uxAnuluj.Image = "Anuluj32";
      this.uxAnuluj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnuluj.ImageOptions.Image")));
      this.uxAnuluj.Name = "uxAnuluj";
      // 
      // SchematLookupView
      // 
      this.AcceptButton = this.uxKsieguj;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.uxAnuluj;
      this.Controls.Add(this.uxMainGroup);
      this.Controls.Add(this.uxAnuluj);
      this.Controls.Add(this.uxKsieguj);
      this.Name = "SchematLookupView";
      this.Controls.SetChildIndex(this.uxKsieguj, 0);
      this.Controls.SetChildIndex(this.uxAnuluj, 0);
      this.Controls.SetChildIndex(this.uxMainGroup, 0);
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMainGroup)).EndInit();
      this.uxMainGroup.ResumeLayout(false);
      this.uxMainGroup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxPanelSettings)).EndInit();
      this.uxPanelSettings.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxPanelNiePreDekretowane)).EndInit();
      this.uxPanelNiePreDekretowane.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupNiezadekretowane.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxPanelPreDekretowane)).EndInit();
      this.uxPanelPreDekretowane.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupZadekretowane.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxUwagiSchematu.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxSymbolSchematu.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxNazwaSchematu.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion designer
  }

}
