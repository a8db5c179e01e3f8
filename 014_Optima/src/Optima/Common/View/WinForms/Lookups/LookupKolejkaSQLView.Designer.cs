namespace Optima.Common.View.WinForms.Lookups
{
	partial class LookupKolejkaSQLView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(LookupKolejkaSQLView));
            this.uxList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxBrowseQueue_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxViewValue = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxResultValue = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxSaveToFileButton = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSelectButton
            // 
            this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            // 
            // uxCloseButton
            // 
            this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList, resources.GetString("uxList.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxList
            // 
            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.ContainerControl = this;
            this.uxList.DataProviderTypeName = "Ksiegowosc.LookupKolejkaSQLDataProvider";
            this.uxList.MainView = this.uxBrowseQueue_GridView;
            this.uxList.Name = "uxList";
            this.uxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxBrowseQueue_GridView});
            // 
            // uxBrowseQueue_GridView
            // 
            this.uxBrowseQueue_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxViewValue,
            this.uxResultValue});
            this.uxBrowseQueue_GridView.GridControl = this.uxList;
            this.uxBrowseQueue_GridView.Name = "uxBrowseQueue_GridView";
            this.uxBrowseQueue_GridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.uxBrowseQueue_GridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxBrowseQueue_GridView.OptionsView.ColumnAutoWidth = true;
            this.uxBrowseQueue_GridView.OptionsView.ShowColumnHeaders = false;
            // 
            // uxViewValue
            // 
            resources.ApplyResources(this.uxViewValue, "uxViewValue");
            this.uxViewValue.FieldName = "ViewValue";
            this.uxViewValue.Name = "uxViewValue";
            this.uxViewValue.OptionsColumn.AllowMove = false;
            this.uxViewValue.OptionsColumn.AllowShowHide = false;
            // 
            // uxResultValue
            // 
            resources.ApplyResources(this.uxResultValue, "uxResultValue");
            this.uxResultValue.FieldName = "ResultValue";
            this.uxResultValue.Name = "uxResultValue";
            this.uxResultValue.OptionsColumn.AllowShowHide = false;
            // 
            // uxSaveToFileButton
            // 
            resources.ApplyResources(this.uxSaveToFileButton, "uxSaveToFileButton");
            this.uxSaveToFileButton.Image = "Save32";
            this.uxSaveToFileButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveToFileButton.ImageOptions.Image")));
            this.uxSaveToFileButton.Name = "uxSaveToFileButton";
            this.uxSaveToFileButton.Click += new System.EventHandler(this.uxSaveToFileButton_Click);
            // 
            // LookupKolejkaSQLView
            // 
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.ClipboardExportTitle = " ";
            this.Controls.Add(this.uxList);
            this.Controls.Add(this.uxSaveToFileButton);
            this.ListControl = this.uxList;
            this.MinimumSize = this.Size;
            this.Name = "LookupKolejkaSQLView";
            this.XlsExportName = " ";
            this.Controls.SetChildIndex(this.uxSaveToFileButton, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxList, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_GridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        #region IView Members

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
            base.Close();
        }

        #endregion
        

		protected Optima.Common.View.WinForms.Controls.OpListGrid uxList;
		protected Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxBrowseQueue_GridView;
		protected Optima.Common.View.WinForms.Controls.OpGridColumn uxViewValue;
		protected Optima.Common.View.WinForms.Controls.OpGridColumn uxResultValue;
		private Optima.Common.View.WinForms.Controls.OpButton uxSaveToFileButton;
    }
}
