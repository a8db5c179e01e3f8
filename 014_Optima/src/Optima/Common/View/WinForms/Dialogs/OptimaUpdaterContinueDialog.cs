/*
 * Asks whether to close the program for an update, showing the rows passed to SetDataSource in a
 * read-only grid. The accept button returns Yes and the second button returns Retry. During
 * filtering, rows with the same text in every visible column are hidden. tempRows holds the keys
 * of rows already seen, and visibleColumns holds the last column layout. Both reset when a pass
 * restarts at row 0 or when the column set changes.
 */
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Dialogs;
using Optima.ERP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using SmartAssembly.Attributes;


namespace Optima.Common.View.WinForms.Dialogs
{
	/// <summary>Okno dialogowe zapytania o to, czy wyłączyć program w celu jego zaktualizowania</summary>
	[View(ViewId.OptimaUpdaterContinueDialog)]
	[DoNotPruneType, DoNotPrune]
	[Procedure((ProcedureId)30763)]
	public class OptimaUpdaterContinueDialog : OpForm
	{
		private List<string> tempRows = new List<string>();
		/// <summary>
		/// Visible field names joined with ';' at the last filter call. It starts empty, so the
		/// first call with any visible column counts as a change.
		/// </summary>
		private string visibleColumns = "";

		private System.ComponentModel.IContainer components = null;
		private Optima.Common.View.WinForms.Controls.OpButton uxAccept;
		private Optima.Common.View.WinForms.Controls.OpButton opButton1;
		private Optima.Common.View.WinForms.Controls.OpListGrid uxBrowseQueue;
		private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxBrowseQueue_GridView;
		private Optima.Common.View.WinForms.Controls.OpGridColumn uxOperator;
		private Optima.Common.View.WinForms.Controls.OpGridColumn uxLogin;
		private Optima.Common.View.WinForms.Controls.OpGridColumn uxHost;
		private Optima.Common.View.WinForms.Controls.OpGridColumn uxDbName;
		private Optima.Common.View.WinForms.Controls.OpGridColumn uxProgramName;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;

		/// <summary>
		/// Tworzy nowy obiekt okna dialogowego.
		/// </summary>
		public OptimaUpdaterContinueDialog()
		{
			//
			// Required for Windows form designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Tworzy nowy obiekt okna dialogowego przypisany do kontekstu.
		/// </summary>
		/// <param name="context">Kontekst, do którego należy okno dialogowe.</param>
		public OptimaUpdaterContinueDialog(ViewContext context)
			: base(context)
		{
			//
			// Required for Windows form designer support
			//
			InitializeComponent();
			//
			// Forms constructor logic
			//
			this.Text = string.Format(Properties.Resources.Aktualizacja_oprogramowania_0, ErpResources.ErpName);
		}
		#region Events

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
		}
		
		#endregion Events
		#region IDialog Members
		/// <summary>
		/// The row filter indexes this object by row position through dynamic access. Its items
		/// must therefore expose properties named as the column field names.
		/// </summary>
		public void SetDataSource(object DS)
		{
			uxBrowseQueue.DataSource = DS;
		}
		#endregion
		/// <summary>
		/// Builds a key such as "OptimaUser;Login;" from the visible columns. If the key differs
		/// from the stored one, it stores the new key and returns true.
		/// </summary>
		private bool visibleColumnsChanged(GridView gridView)
		{
			var fieldTemp = "";
			foreach (GridColumn column in gridView.VisibleColumns)
				fieldTemp += column.FieldName + ";";
			if (visibleColumns != fieldTemp)
			{
				visibleColumns = fieldTemp;
				return true;
			}
			return false;
		}
		private void uxBrowseQueue_GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
		{
			GridView grid = sender as GridView;

			dynamic dataSource = grid.DataSource;

			if (dataSource != null)
			{
				// Row 0 starts a new pass, and a changed column set changes what the keys mean.
				// Either case empties the list of seen rows.
				if (this.visibleColumnsChanged(grid) || e.ListSourceRow == 0)
					tempRows.Clear();
				string fieldTemp = string.Empty;
				foreach (GridColumn column in grid.VisibleColumns)
				{
					// Each value is read by reflection and joined with ';'. A null value becomes
					// "". Two rows with Login "a" and Host "b" both give "a;b;", so the second one
					// is hidden.
					object row = dataSource[e.ListSourceRow];
					PropertyInfo property = row.GetType().GetProperty(column.FieldName);
					object value = property.GetValue(row, null);
					fieldTemp += Convert.ToString(value) + ";";
				}
				// With no visible columns the key is empty, and the row is left to the grid's
				// default filtering.
				if (fieldTemp == string.Empty)
					return;
				// A repeated key hides the row and marks the event handled, so the grid keeps that
				// decision. The first occurrence stays visible and is remembered.
				if (tempRows.Contains(fieldTemp))
				{
					e.Visible = false;
					e.Handled = true;
				}
				else
					tempRows.Add(fieldTemp);
			}

		}

		/// <summary>
		/// Czyszczenie wszystkich używanych już zasobów.
		/// </summary>
		/// <param name="disposing">Jeżeli prawda to usuwanie zasobów zarządzanych.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OptimaUpdaterContinueDialog));
			this.uxAccept = new Optima.Common.View.WinForms.Controls.OpButton();
			this.opButton1 = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxBrowseQueue = new Optima.Common.View.WinForms.Controls.OpListGrid();
			this.uxBrowseQueue_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
			this.uxOperator = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxLogin = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxHost = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxDbName = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxProgramName = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_GridView)).BeginInit();
			this.SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxAccept, resources.GetString("uxAccept.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.opButton1, resources.GetString("opButton1.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxBrowseQueue, resources.GetString("uxBrowseQueue.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxAccept
			// 
			resources.ApplyResources(this.uxAccept, "uxAccept");
			this.uxAccept.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.uxAccept.Image = "Wybor32";
			this.uxAccept.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAccept.ImageOptions.Image")));
			this.uxAccept.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.uxAccept.Name = "uxAccept";
			// 
			// opButton1
			// 
			resources.ApplyResources(this.opButton1, "opButton1");
			this.opButton1.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.opButton1.Image = "CrmZadCykl32";
			this.opButton1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opButton1.ImageOptions.Image")));
			this.opButton1.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.opButton1.Name = "opButton1";
			// 
			// uxBrowseQueue
			// 
			resources.ApplyResources(this.uxBrowseQueue, "uxBrowseQueue");
			this.uxBrowseQueue.ContainerControl = this;
			this.uxBrowseQueue.DataProviderTypeName = "Main.KluczSprzetowy_ZalogowaniUzytkownicyDataProvider";
			this.uxBrowseQueue.MainView = this.uxBrowseQueue_GridView;
			this.uxBrowseQueue.Name = "uxBrowseQueue";
			this.uxBrowseQueue.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxBrowseQueue_GridView});
			// 
			// uxBrowseQueue_GridView
			// 
			this.uxBrowseQueue_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxOperator,
            this.uxLogin,
            this.uxHost,
            this.uxDbName,
            this.uxProgramName});
			this.uxBrowseQueue_GridView.GridControl = this.uxBrowseQueue;
			this.uxBrowseQueue_GridView.Name = "uxBrowseQueue_GridView";
			this.uxBrowseQueue_GridView.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.False;
			this.uxBrowseQueue_GridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.uxBrowseQueue_GridView.OptionsBehavior.AllowAddSerial = false;
			this.uxBrowseQueue_GridView.OptionsBehavior.AllowCloneRows = false;
			this.uxBrowseQueue_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.uxBrowseQueue_GridView.OptionsBehavior.AllowEditRows = false;
			this.uxBrowseQueue_GridView.OptionsBehavior.AllowSelectRows = false;
			this.uxBrowseQueue_GridView.OptionsBehavior.AllowSummaries = false;
			this.uxBrowseQueue_GridView.OptionsBehavior.ReadOnly = true;
			this.uxBrowseQueue_GridView.OptionsCustomization.AllowGroup = false;
			this.uxBrowseQueue_GridView.OptionsSelection.CheckBoxMultiSelect = false;
			this.uxBrowseQueue_GridView.OptionsView.ShowFooter = false;
			this.uxBrowseQueue_GridView.OptionsView.ShowGroupPanel = false;
			this.uxBrowseQueue_GridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.uxBrowseQueue_GridView_CustomRowFilter);
			// 
			// uxOperator
			// 
			resources.ApplyResources(this.uxOperator, "uxOperator");
			this.uxOperator.FieldName = "OptimaUser";
			this.uxOperator.Name = "uxOperator";
			// 
			// uxLogin
			// 
			resources.ApplyResources(this.uxLogin, "uxLogin");
			this.uxLogin.FieldName = "Login";
			this.uxLogin.Name = "uxLogin";
			// 
			// uxHost
			// 
			resources.ApplyResources(this.uxHost, "uxHost");
			this.uxHost.FieldName = "Host";
			this.uxHost.Name = "uxHost";
			// 
			// uxDbName
			// 
			resources.ApplyResources(this.uxDbName, "uxDbName");
			this.uxDbName.FieldName = "DbName";
			this.uxDbName.Name = "uxDbName";
			// 
			// uxProgramName
			// 
			resources.ApplyResources(this.uxProgramName, "uxProgramName");
			this.uxProgramName.FieldName = "ProgramName";
			this.uxProgramName.Name = "uxProgramName";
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
			// OptimaUpdaterContinueDialog
			// 
			this.AcceptButton = this.uxAccept;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.opLabel2);
			this.Controls.Add(this.opLabel1);
			this.Controls.Add(this.uxBrowseQueue);
			this.Controls.Add(this.opButton1);
			this.Controls.Add(this.uxAccept);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.Name = "OptimaUpdaterContinueDialog";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxAccept, 0);
			this.Controls.SetChildIndex(this.opButton1, 0);
			this.Controls.SetChildIndex(this.uxBrowseQueue, 0);
			this.Controls.SetChildIndex(this.opLabel1, 0);
			this.Controls.SetChildIndex(this.opLabel2, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_GridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
