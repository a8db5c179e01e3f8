/*
 * Operator list window: a list form that shows each operator's code and surname, sorted ascending
 * by code, with a checkbox that controls whether inactive operators are shown. The constructor
 * that takes a view context creates an OpeListaLoginPresenter for this view and attaches it. Once
 * the form has loaded, toggling the checkbox calls the presenter's Search. Each row's style comes
 * from its Ope_Nieaktywny value. State such as the inactive flag, the excluded BazId and
 * multi-selection is exposed through properties of IOpeListaLoginView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

using Optima.Common.Helpers;
using Optima.Common.Resources;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms
{
  /// <summary>
  /// Okno listy operatorów.
  /// </summary>
  [View(ViewId.OpeList)]
  [Procedure(ProcedureId.OpeView)]
  public class OpeListaLoginView : OpListForm, IOpeListaLoginView
  {

    private readonly OpeListaLoginPresenter Presenter;
    private string selectedOperatorName;
    private IContainer components;
    private OpRibbonPageGroup uxRibbonPageGroup;
    private OpListGrid uxList;
    private OpGridListView uxList_GridView;
    private OpGridColumn uxList_Kod;
    private OpGridColumn uxList_Nazwisko;
    private OpCheckBox uxPokazNieaktywne;
    #region Konstrukor /Destruktor
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public OpeListaLoginView()
    {
      Presenter = null;
      selectedOperatorName = string.Empty;
      components = null;
      // InitializeComponent must run before ShowInactiveItems is set, so that the checkbox exists
      // and its Checked state is updated along with the field.
      InitializeComponent();
      ShowInactiveItems = false;
      ExcludeItemsProhibitedForBazId = 0;
    }
    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="context">Kontekst formatki</param>
    public OpeListaLoginView(ViewContext context)
      : base(context)
    {
      Presenter = null;
      selectedOperatorName = string.Empty;
      components = null;
      InitializeComponent();
      // The presenter is created only after the controls exist, because it receives this fully
      // built view.
      Presenter = new OpeListaLoginPresenter(this);
      AttachPresenter(Presenter);
    }

    protected override void OnLoad(EventArgs e)
    {
      // The handler is attached here rather than in InitializeComponent, so Checked changes made
      // during construction do not start a search.
      uxPokazNieaktywne.CheckedChanged += OpRightsCheckedChanged;
      base.OnLoad(e);
    }

    public string SelectedOperatorName
    {
      get
      {
        return selectedOperatorName;
      }
      set
      {
        selectedOperatorName = value;
      }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowInactiveCheck
    {
      set
      {
        uxPokazNieaktywne.Visible = value;
      }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public bool CheckLicencesAndPermissions { get { return CallerViewId != ViewId.OpeMainView; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public bool MultiSelect
    {
      get
      {
        // Reports false when no list control is assigned; the setter then ignores the value.
        return ListControl != null && ListControl.MultiSelectionEnabled;
      }
      set
      {
        if (ListControl != null)
          ListControl.MultiSelectionEnabled = value;
      }
    }

    private void OnActivated(object sender, EventArgs e)
    {
    }
    private void OnFormLoad(object sender, EventArgs e)
    {
    }

    private void OnListEnter(object sender, System.EventArgs e)
    {
    }
    /// <summary>
    /// Metoda wywoływana po zaznaczeniu innego wiersza.
    /// </summary>
    /// <param name="sender">Obiekt powiadamiający.</param>
    /// <param name="e">Przekazywane argumenty.</param>
    private void OnUxListGrid_GridViewSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }
    private void OpRightsCheckedChanged(object sender, EventArgs e)
    {
      Presenter.Search();
    }
    private int excludeItemsProhibitedForBazId;
    public int ExcludeItemsProhibitedForBazId
    {
      get => this.excludeItemsProhibitedForBazId;
      set => this.excludeItemsProhibitedForBazId = value;
    }
    private bool showInactiveItems;
    public bool ShowInactiveItems
    {
      get
      {
        // The checkbox is the source of truth once it exists, so the backing field only matters
        // while the checkbox is null.
        if (uxPokazNieaktywne != null)
          showInactiveItems = uxPokazNieaktywne.Checked;
        return showInactiveItems;
      }
      set
      {
        showInactiveItems = value;
        if (uxPokazNieaktywne != null)
          uxPokazNieaktywne.Checked = value;
      }
    }

    private void OnListRowStyle(object sender, ListRowStyleEventArgs e)
    {
      DataRow row = (DataRow)e.Item;
      // A value of 1 or "1" gives the Inactive style, while DBNull, an empty string or 0 gives
      // Normal.
      if (!row["Ope_Nieaktywny"].IsNullOrDBNullOrStringEmpty() && Convert.ToInt32(row["Ope_Nieaktywny"]) == 1)
        e.Style = ListRowStyle.Inactive;
      else
        e.Style = ListRowStyle.Normal;
    }

    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here; the base form disposes its own resources.
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpeListaLoginView));
      uxRibbonPageGroup = new OpRibbonPageGroup();
      uxList = new OpListGrid();
      uxList_GridView = new OpGridListView();
      uxList_Kod = new OpGridColumn();
      uxList_Nazwisko = new OpGridColumn();
      uxPokazNieaktywne = new OpCheckBox();
      ((ISupportInitialize)uxBarItemDisabler).BeginInit();
      ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
      ((ISupportInitialize)uxHotKeyProvider).BeginInit();
      ((ISupportInitialize)uxRibbon).BeginInit();
      ((ISupportInitialize)uxList).BeginInit();
      ((ISupportInitialize)uxList_GridView).BeginInit();
      ((ISupportInitialize)uxPokazNieaktywne).BeginInit();
      ((ISupportInitialize)uxPokazNieaktywne.Properties).BeginInit();
      SuspendLayout();
      // 
      // uxSelectButton
      // 
      uxSelectButton.ImageOptions.Image = (Image)resources.GetObject("uxSelectButton.ImageOptions.Image");
      uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      resources.ApplyResources(uxSelectButton, "uxSelectButton");
      // 
      // uxCloseButton
      // 
      uxCloseButton.ImageOptions.Image = (Image)resources.GetObject("uxCloseButton.ImageOptions.Image");
      uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      resources.ApplyResources(uxCloseButton, "uxCloseButton");
      // 
      // uxRibbonToolsPage
      // 
      uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { uxRibbonPageGroup });
      resources.ApplyResources(uxRibbonToolsPage, "uxRibbonToolsPage");
      // 
      // uxAnalysesButtonItem
      // 
      uxAnalysesButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // uxAnalysesBiButtonItem
      // 
      uxAnalysesBiButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      uxStatusMessageProvider.SetStatusMessage(uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
      uxStatusMessageProvider.SetStatusMessage(uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
      uxStatusMessageProvider.SetStatusMessage(uxList, resources.GetString("uxList.StatusMessage"));
      uxStatusMessageProvider.SetStatusMessage(uxPokazNieaktywne, resources.GetString("uxPokazNieaktywne.StatusMessage"));
      // 
      // uxRibbon
      // 
      uxRibbon.ExpandCollapseItem.Id = 0;
      uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
      uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      uxRibbon.SearchEditItem.EditWidth = (int)resources.GetObject("uxRibbon.SearchEditItem.EditWidth");
      uxRibbon.SearchEditItem.Id = -5000;
      uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      resources.ApplyResources(uxRibbon, "uxRibbon");
      // 
      // uxRibbonPageGroup
      // 
      uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
      uxRibbonPageGroup.Name = "uxRibbonPageGroup";
      // 
      // uxList
      // 
      resources.ApplyResources(uxList, "uxList");
      uxList.ContainerControl = this;
      uxList.MainView = uxList_GridView;
      uxList.Name = "uxList";
      uxList.ViewCollection.AddRange(new BaseView[] { uxList_GridView });
      uxList.Enter += new EventHandler(OnListEnter);
      // 
      // uxList_GridView
      // 
      uxList_GridView.ActiveFilterEnabled = false;
      uxList_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { uxList_Kod, uxList_Nazwisko });
      uxList_GridView.GridControl = uxList;
      uxList_GridView.Name = "uxList_GridView";
      uxList_GridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
      uxList_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
      uxList_GridView.OptionsBehavior.AllowEditRows = false;
      uxList_GridView.OptionsSelection.CheckBoxMultiSelect = false;
      uxList_GridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
        new DevExpress.XtraGrid.Columns.GridColumnSortInfo(uxList_Kod, ColumnSortOrder.Ascending)});
      uxList_GridView.RowStyle += new EventHandler<ListRowStyleEventArgs>(OnListRowStyle);
      uxList_GridView.SelectionChanged += new SelectionChangedEventHandler(OnUxListGrid_GridViewSelectionChanged);
      // 
      // uxList_Kod
      // 
      resources.ApplyResources(uxList_Kod, "uxList_Kod");
      uxList_Kod.FieldName = "Ope_Kod";
      uxList_Kod.Name = "uxList_Kod";
      // 
      // uxList_Nazwisko
      // 
      resources.ApplyResources(uxList_Nazwisko, "uxList_Nazwisko");
      uxList_Nazwisko.FieldName = "Ope_Nazwisko";
      uxList_Nazwisko.Name = "uxList_Nazwisko";
      // 
      // uxPokazNieaktywne
      // 
      resources.ApplyResources(uxPokazNieaktywne, "uxPokazNieaktywne");
      uxPokazNieaktywne.MenuManager = uxRibbon;
      uxPokazNieaktywne.Name = "uxPokazNieaktywne";
      uxPokazNieaktywne.Properties.Caption = resources.GetString("uxPokazNieaktywne.Properties.Caption");
      // 
      // OpeListaLoginView
      // 
      resources.ApplyResources(this, "$this");
      Controls.Add(uxList);
      Controls.Add(uxPokazNieaktywne);
      ListControl = uxList;
      MinimumSize = Size;
      Name = "OpeListaLoginView";
      SupportAnalyses = false;
      SupportPrinting = PrintingModes.None;
      Activated += new EventHandler(OnActivated);
      Load += new EventHandler(OnFormLoad);
      Controls.SetChildIndex(uxPokazNieaktywne, 0);
      Controls.SetChildIndex(uxSelectButton, 0);
      Controls.SetChildIndex(uxCloseButton, 0);
      Controls.SetChildIndex(uxRibbon, 0);
      Controls.SetChildIndex(uxList, 0);
      ((ISupportInitialize)uxBarItemDisabler).EndInit();
      ((ISupportInitialize)uxStatusMessageProvider).EndInit();
      ((ISupportInitialize)uxHotKeyProvider).EndInit();
      ((ISupportInitialize)uxRibbon).EndInit();
      ((ISupportInitialize)uxList).EndInit();
      ((ISupportInitialize)uxList_GridView).EndInit();
      ((ISupportInitialize)uxPokazNieaktywne.Properties).EndInit();
      ((ISupportInitialize)uxPokazNieaktywne).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    #region IView Members

    /// <summary>
    /// Subscriptions made through IView go straight to the form's own Load event.
    /// </summary>
    event EventHandler IView.Load
    {
      add { base.Load += value; }
      remove { base.Load -= value; }
    }

    bool IView.Visible
    {
      get { return base.Visible; }
    }

    void IView.Close()
    {
      base.Close();
    }

    #endregion
  }
}
