namespace Optima.Common.View.WinForms.Wydruki
{
  partial class ListaSzablonowMailView
  {
    /// <summary>
    /// Kontener komponentów
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Zwolnienie zasobów
    /// </summary>
    /// <param name="disposing">true, jeżeli zasoby zarządzane mają zostać zwolnione</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Kod generowany przez projektanta

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ListaSzablonowMailView));
      this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
      this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
      this.uxDodaj = new Optima.Common.View.WinForms.Controls.OpButton();
      this.uxUsun = new Optima.Common.View.WinForms.Controls.OpButton();
      this.uxEdytuj = new Optima.Common.View.WinForms.Controls.OpButton();
      this.uxTemplatesList = new Optima.Common.View.WinForms.Controls.OpListGrid();
      this.opGridListView1 = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
      this.uxGridColumnName = new Optima.Common.View.WinForms.Controls.OpGridColumn();
      this.uxGridColumnTopic = new Optima.Common.View.WinForms.Controls.OpGridColumn();
      this.uxShowLinked = new Optima.Common.View.WinForms.Controls.OpCheckBox();
      this.uxShowUnlinked = new Optima.Common.View.WinForms.Controls.OpCheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxTemplatesList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.opGridListView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowLinked)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowLinked.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowUnlinked)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowUnlinked.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // uxSelectButton
      // 
      this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
      this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
      resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
      // 
      // uxCloseButton
      // 
      this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
      this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
      resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
      // 
      // uxStatusMessageProvider
      // 
      this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxDodaj, resources.GetString("uxDodaj.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxUsun, resources.GetString("uxUsun.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytuj, resources.GetString("uxEdytuj.StatusMessage"));
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      this.uxRibbon.GroupAnimationLength = 0;
      this.uxRibbon.PageAnimationLength = 0;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      // 
      // uxRibbonPageGroup
      // 
      this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
      // 
      // uxImageListFromGlobalResource1
      // 
      resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
      // 
      // uxDodaj
      // 
      resources.ApplyResources(this.uxDodaj, "uxDodaj");
      this.uxDodaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDodaj.ImageOptions.Image")));
      this.uxDodaj.Name = "uxDodaj";
      // 
      // uxUsun
      // 
      resources.ApplyResources(this.uxUsun, "uxUsun");
      this.uxUsun.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUsun.ImageOptions.Image")));
      this.uxUsun.Name = "uxUsun";
      // 
      // uxEdytuj
      // 
      resources.ApplyResources(this.uxEdytuj, "uxEdytuj");
      this.uxEdytuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEdytuj.ImageOptions.Image")));
      this.uxEdytuj.Name = "uxEdytuj";
      // 
      // uxTemplatesList
      // 
      resources.ApplyResources(this.uxTemplatesList, "uxTemplatesList");
      this.uxTemplatesList.ContainerControl = this;
      this.uxTemplatesList.MainView = this.opGridListView1;
      this.uxTemplatesList.MenuManager = this.uxRibbon;
      this.uxTemplatesList.Name = "uxTemplatesList";
      this.uxTemplatesList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.opGridListView1});
      // 
      // opGridListView1
      // 
      this.opGridListView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxGridColumnName,
            this.uxGridColumnTopic});
      this.opGridListView1.GridControl = this.uxTemplatesList;
      this.opGridListView1.Name = "opGridListView1";
      this.opGridListView1.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
      // 
      // uxGridColumnName
      // 
      resources.ApplyResources(this.uxGridColumnName, "uxGridColumnName");
      this.uxGridColumnName.FieldName = "MSz_Nazwa";
      this.uxGridColumnName.Name = "uxGridColumnName";
      // 
      // uxGridColumnTopic
      // 
      resources.ApplyResources(this.uxGridColumnTopic, "uxGridColumnTopic");
      this.uxGridColumnTopic.FieldName = "MSz_Temat";
      this.uxGridColumnTopic.Name = "uxGridColumnTopic";
      // 
      // uxShowLinked
      // 
      resources.ApplyResources(this.uxShowLinked, "uxShowLinked");
      this.uxShowLinked.MenuManager = this.uxRibbon;
      this.uxShowLinked.Name = "uxShowLinked";
      this.uxShowLinked.Properties.Caption = resources.GetString("uxShowLinked.Properties.Caption");
      this.uxShowLinked.CheckedChanged += new System.EventHandler(this.uxShowLinked_CheckedChanged);
      // 
      // uxShowUnlinked
      // 
      resources.ApplyResources(this.uxShowUnlinked, "uxShowUnlinked");
      this.uxShowUnlinked.MenuManager = this.uxRibbon;
      this.uxShowUnlinked.Name = "uxShowUnlinked";
      this.uxShowUnlinked.Properties.Caption = resources.GetString("uxShowUnlinked.Properties.Caption");
      this.uxShowUnlinked.CheckedChanged += new System.EventHandler(this.uxShowUnlinked_CheckedChanged);
      // 
      // ListaSzablonowMailView
      // 
      this.AddButton = this.uxDodaj;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.uxCloseButton;
      this.Controls.Add(this.uxShowUnlinked);
      this.Controls.Add(this.uxShowLinked);
      this.Controls.Add(this.uxTemplatesList);
      this.Controls.Add(this.uxUsun);
      this.Controls.Add(this.uxEdytuj);
      this.Controls.Add(this.uxDodaj);
      this.DeleteButton = this.uxUsun;
      this.EditButton = this.uxEdytuj;
      this.EditViewId = ViewId.EdycjaSzablonuMailWindowsFormsView;
      this.ListControl = this.uxTemplatesList;
      this.MinimumSize = this.Size;
      this.Name = "ListaSzablonowMailView";
      this.SupportAnalyses = false;
      this.SupportPrinting = PrintingModes.None;
      this.Controls.SetChildIndex(this.uxSelectButton, 0);
      this.Controls.SetChildIndex(this.uxCloseButton, 0);
      this.Controls.SetChildIndex(this.uxDodaj, 0);
      this.Controls.SetChildIndex(this.uxEdytuj, 0);
      this.Controls.SetChildIndex(this.uxUsun, 0);
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      this.Controls.SetChildIndex(this.uxTemplatesList, 0);
      this.Controls.SetChildIndex(this.uxShowLinked, 0);
      this.Controls.SetChildIndex(this.uxShowUnlinked, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxTemplatesList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.opGridListView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowLinked.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowLinked)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowUnlinked.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxShowUnlinked)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
    private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
    private Optima.Common.View.WinForms.Controls.OpButton uxDodaj;
    private Optima.Common.View.WinForms.Controls.OpButton uxUsun;
    private Optima.Common.View.WinForms.Controls.OpButton uxEdytuj;
    private Optima.Common.View.WinForms.Controls.OpListGrid uxTemplatesList;
    private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView opGridListView1;
    private Optima.Common.View.WinForms.Controls.OpGridColumn uxGridColumnName;
    private Optima.Common.View.WinForms.Controls.OpGridColumn uxGridColumnTopic;
    private Optima.Common.View.WinForms.Controls.OpCheckBox uxShowUnlinked;
    private Optima.Common.View.WinForms.Controls.OpCheckBox uxShowLinked;
  }
}
