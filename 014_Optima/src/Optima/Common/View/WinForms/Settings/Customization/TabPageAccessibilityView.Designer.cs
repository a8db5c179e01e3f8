using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Settings.Customization {
	partial class TabPageAccessibilityView {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(TabPageAccessibilityView));
			this.uxTree = new Optima.Common.View.WinForms.Controls.OpTreeList();
			this.uxTreeColumnName = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
			this.uxTreeColumnValue = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
			this.uxRepositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.uxTreeColumnDesc = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
			this.uxCheckBoxRepository = new Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem();
			this.uxSave = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRepositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxRepository)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			//
			// uxRibbon.ExpandCollapseItem
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxTree
			// 
			resources.ApplyResources(this.uxTree, "uxTree");
			this.uxTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxTreeColumnName,
            this.uxTreeColumnValue,
            this.uxTreeColumnDesc});
			this.uxTree.ContainerControl = this;
			this.uxTree.FocusedNodeIsDirty = false;
			this.uxTree.Name = "uxTree";
			this.uxTree.OptionsMenu.DisableDefaultMenu = true;
			this.uxTree.OptionsMenu.EnableColumnMenu = false;
			this.uxTree.OptionsMenu.EnableFooterMenu = false;
			this.uxTree.OptionsView.ShowButtons = false;
			this.uxTree.OptionsView.ShowColumns = false;
			this.uxTree.OptionsView.ShowPreview = true;
			this.uxTree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxCheckBoxRepository,
            this.uxRepositoryItemCheckEdit});
			// 
			// uxTreeColumnName
			// 
			resources.ApplyResources(this.uxTreeColumnName, "uxTreeColumnName");
			this.uxTreeColumnName.FieldName = "opTreeListColumn1";
			this.uxTreeColumnName.Name = "uxTreeColumnName";
			// 
			// uxTreeColumnValue
			// 
			resources.ApplyResources(this.uxTreeColumnValue, "uxTreeColumnValue");
			this.uxTreeColumnValue.ColumnEdit = this.uxRepositoryItemCheckEdit;
			this.uxTreeColumnValue.FieldName = "opTreeListColumn2";
			this.uxTreeColumnValue.Format.FormatType = DevExpress.Utils.FormatType.Custom;
			this.uxTreeColumnValue.Name = "uxTreeColumnValue";
			this.uxTreeColumnValue.OptionsColumn.AllowEdit = true;
			this.uxTreeColumnValue.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
			// 
			// uxRepositoryItemCheckEdit
			// 
			resources.ApplyResources(this.uxRepositoryItemCheckEdit, "uxRepositoryItemCheckEdit");
			this.uxRepositoryItemCheckEdit.Name = "uxRepositoryItemCheckEdit";
			// 
			// uxTreeColumnDesc
			// 
			resources.ApplyResources(this.uxTreeColumnDesc, "uxTreeColumnDesc");
			this.uxTreeColumnDesc.FieldName = "opTreeListColumn3";
			this.uxTreeColumnDesc.Name = "uxTreeColumnDesc";
			// 
			// uxCheckBoxRepository
			// 
			resources.ApplyResources(this.uxCheckBoxRepository, "uxCheckBoxRepository");
			this.uxCheckBoxRepository.Name = "uxCheckBoxRepository";
			this.uxCheckBoxRepository.ValueChecked = true;
			this.uxCheckBoxRepository.ValueUnchecked = false;
			// 
			// uxSave
			// 
			resources.ApplyResources(this.uxSave, "uxSave");
			this.uxSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSave.ImageOptions.Image")));
			this.uxSave.Name = "uxSave";
			this.uxSave.Click += new System.EventHandler(this.uxSave_Click);
			// 
			// uxCancel
			// 
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Click += new System.EventHandler(this.uxFavoritesCancel_Click);
			// 
			// TabPageAccessibilityView
			// 
			this.AutoPersistSettings = false;
			this.AutoPersistSettingsForChildren = false;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxSave);
			this.Controls.Add(this.uxTree);
			this.Customizable = false;
			this.EnableUserCustomizationByDefault = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "TabPageAccessibilityView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxTree, 0);
			this.Controls.SetChildIndex(this.uxSave, 0);
			this.Controls.SetChildIndex(this.uxCancel, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRepositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxRepository)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#endregion
		
		private OpTreeList uxTree;
		private OpTreeListColumn uxTreeColumnName;
		private Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem uxCheckBoxRepository;
		private OpTreeListColumn uxTreeColumnValue;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit uxRepositoryItemCheckEdit;
		private OpTreeListColumn uxTreeColumnDesc;
		private OpButton uxSave;
		private OpButton uxCancel;
	}
}
