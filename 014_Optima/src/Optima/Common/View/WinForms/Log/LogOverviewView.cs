/*
 * Shows a tree of log events in a form and lets a radio group decide which event types stay
 * visible. The context constructor creates a presenter, which handles export and calls back into
 * AskForPath for the file name. Setting Events binds the list to the tree, expands it and sizes
 * its columns. The base view calls FilterNode for each node because EnableNodeFiltering is true. A
 * radio change re-runs that filtering, but only once OnShown has attached the handler.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using Optima.Common.View.Log;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace Optima.Common.View.WinForms.Log {
	[View(ViewId.LogOverview)]
	public class LogOverviewView : LogView, ILogOverviewView {
		/// <summary>
		/// Set only by the context constructor; the parameterless constructor leaves it null and
		/// sets no printable or exportable component.
		/// </summary>
		private readonly LogOverviewPresenter presenter;

		/// <summary>The wait cursor over the form while the presenter works.</summary>
		public bool WorkCursor {
			get { return UseWaitCursor; }
			set { UseWaitCursor = value; }
		}

		private System.ComponentModel.IContainer components = null;
		private OpLabel uxAutoNamedLabel1;
		private OpTreeSublist uxBrowseQueue;
		private OpTreeListColumn uxBrowseQueue_Zdarzenia;
		private OpButton uxClose;
		private OpButton uxExportDoText;
		private OpImageListFromGlobalResource uxEventImageList;
		private SaveFileDialog uxSaveFileDialog;
		private OpTreeListColumn uxBrowseQueue_Typ;
		private OpRadioGroup uxRadioGroup;
		private OpRadioGroupItem uxWszystkieRadioGroupItem;
		private OpRadioGroupItem uxBledyOstrzezRadioGroupItem;
		private OpRadioGroupItem uxOstrzezeniaRadioGroupItem;
		private OpRadioGroupItem uxBledyRadioGroupItem;
		private OpTextAreaRepositoryItem uxBrowseQueue_Zdarzenia_Edit;

	    public LogOverviewView() {
			presenter = null;
			InitializeComponent();
		}

		public LogOverviewView(ViewContext context) : base(context) {
			InitializeComponent();
			presenter = new LogOverviewPresenter(this);

			PrintableControl = uxBrowseQueue;
			ExportableComponent = uxBrowseQueue;
		}

		protected override OpTreeListBase Tree {
			get { return uxBrowseQueue; }
		}

		protected override bool EnableNodeFiltering {
			get { return true; }
		}

		public override System.Collections.Generic.IList<Event> Events {
			set {
				// Binding, expanding and fitting run between BeginUpdate and EndUpdate, so the
				// tree repaints once at the end instead of after each step.
				uxBrowseQueue.BeginUpdate();
				uxBrowseQueue.DataSource = value;
                uxBrowseQueue.ExpandAll();
			    uxBrowseQueue.BestFitColumns(true);
				uxBrowseQueue.EndUpdate();
			}
		}

        public OverviewLevel OverviewLevel {
            // The cast works because the radio item values 0 to 3 are read as OverviewLevel
            // numbers; InitializeComponent starts the group at 1.
            get { return (OverviewLevel)uxRadioGroup.EditValue; }
            set { uxRadioGroup.EditValue = (int)value; }
        }

        /// <summary>
        /// The incoming path is the default file name. It is overwritten only on OK; on cancel it
        /// stays as it was and the method returns false.
        /// </summary>
        public bool AskForPath(ref string path) {
            uxSaveFileDialog.FileName = path;

            if (uxSaveFileDialog.ShowDialog() == DialogResult.OK) {
                path = uxSaveFileDialog.FileName;
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Messages are hidden unless the level is Full, and Warnings are hidden at Errors. At
        /// Warnings, an Error stays visible only if it or a descendant is a Warning. Nodes that
        /// match no rule are left to the tree's default handling.
        /// </summary>
        protected override void FilterNode(object sender, FilterNodeEventArgs e) {
            EventType type = (EventType)e.Node.GetValue(Tree.Columns["Type"]);

            if ((type == EventType.Message && OverviewLevel != OverviewLevel.Full) ||
                (type == EventType.Warning && OverviewLevel == OverviewLevel.Errors) ||
                ((type == EventType.Error) && OverviewLevel == OverviewLevel.Warnings && FindChildByType(e.Node, EventType.Warning) == null)) {
                e.Handled = true;
                e.Node.Visible = false;
            }
        }

        /// <summary>
        /// Depth-first search that returns the node itself if it matches. Otherwise it returns the
        /// first matching descendant, stopping the loop once one is found, or null if there is
        /// none.
        /// </summary>
        private TreeListNode FindChildByType(TreeListNode node, EventType searchType) {
            if ((EventType)node.GetValue(Tree.Columns["Type"]) == searchType) return node;

            TreeListNodes childs = node.Nodes;
            TreeListNode foundNode = null;

            for (int i = 0; foundNode == null && i < childs.Count; i++) {
                foundNode = FindChildByType(childs[i], searchType);
            }

            return foundNode;
        }

        private void uxExportDoText_Click(object sender, EventArgs e) {
			presenter.ExportToText();
		}

		private void uxClose_Click(object sender, EventArgs e) {
			Close();
		}

		protected override void OnShown(EventArgs e) {
			HideSmsButton();
			uxBrowseQueue.Focus();
		    base.OnShown(e);

		    // Attached only after the form is shown, so level changes made earlier do not trigger
		    // filtering.
		    uxRadioGroup.EditValueChanged += onChange;
		}

        private void onChange(object sender, EventArgs e) {
            // Re-runs FilterNode over the tree so that visibility follows the new OverviewLevel.
            Tree.FilterNodes();
        }

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(LogOverviewView));
			this.uxAutoNamedLabel1 = new OpLabel();
			this.uxBrowseQueue = new OpTreeSublist();
			this.uxBrowseQueue_Zdarzenia = new OpTreeListColumn();
			this.uxBrowseQueue_Zdarzenia_Edit = new OpTextAreaRepositoryItem();
			this.uxBrowseQueue_Typ = new OpTreeListColumn();
			this.uxEventImageList = new OpImageListFromGlobalResource(this.components);
			this.uxClose = new OpButton();
			this.uxExportDoText = new OpButton();
			this.uxSaveFileDialog = new SaveFileDialog();
			this.uxRadioGroup = new OpRadioGroup();
			this.uxWszystkieRadioGroupItem = new OpRadioGroupItem();
			this.uxBledyOstrzezRadioGroupItem = new OpRadioGroupItem();
			this.uxOstrzezeniaRadioGroupItem = new OpRadioGroupItem();
			this.uxBledyRadioGroupItem = new OpRadioGroupItem();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_Zdarzenia_Edit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxEventImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRadioGroup.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxE_tpl_SL_Czas
			// 
			this.uxE_tpl_SL_Czas.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxE_tpl_SL_Czas.Appearance.Font")));
			this.uxE_tpl_SL_Czas.Appearance.Options.UseFont = true;
			this.uxE_tpl_SL_Czas.Appearance.Options.UseTextOptions = true;
			this.uxE_tpl_SL_Czas.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			// 
			// uxRibbonToolsPage
			// 
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			this.uxStatusMessageProvider.SetStatusMessage(this.uxBrowseQueue, resources.GetString("uxBrowseQueue.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxClose, resources.GetString("uxClose.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxExportDoText, resources.GetString("uxExportDoText.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxAutoNamedLabel1
			// 
			resources.ApplyResources(this.uxAutoNamedLabel1, "uxAutoNamedLabel1");
			this.uxAutoNamedLabel1.Name = "uxAutoNamedLabel1";
			// 
			// uxBrowseQueue
			// 
			resources.ApplyResources(this.uxBrowseQueue, "uxBrowseQueue");
			this.uxBrowseQueue.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.uxBrowseQueue_Zdarzenia,
				this.uxBrowseQueue_Typ});
			this.uxBrowseQueue.ContainerControl = this;
			this.uxBrowseQueue.FocusedNodeIsDirty = false;
			this.uxBrowseQueue.ImageIndexFieldName = "Type";
			this.uxBrowseQueue.Name = "uxBrowseQueue";
			this.uxBrowseQueue.OptionsBehavior.AllowAddItems = false;
			this.uxBrowseQueue.OptionsBehavior.AllowAddSerial = false;
			this.uxBrowseQueue.OptionsBehavior.AllowDeleteItems = false;
			this.uxBrowseQueue.OptionsBehavior.AllowEditItems = false;
			this.uxBrowseQueue.OptionsBehavior.AllowResetLayout = false;
			this.uxBrowseQueue.OptionsBehavior.Editable = false;
			this.uxBrowseQueue.OptionsFind.AllowIncrementalSearch = false;
			this.uxBrowseQueue.OptionsMenu.EnableColumnMenu = false;
			this.uxBrowseQueue.OptionsMenu.EnableFooterMenu = false;
			this.uxBrowseQueue.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.uxBrowseQueue_Zdarzenia_Edit});
			this.uxBrowseQueue.SelectImageList = this.uxEventImageList;
			// 
			// uxBrowseQueue_Zdarzenia
			// 
			resources.ApplyResources(this.uxBrowseQueue_Zdarzenia, "uxBrowseQueue_Zdarzenia");
			this.uxBrowseQueue_Zdarzenia.ColumnEdit = this.uxBrowseQueue_Zdarzenia_Edit;
			this.uxBrowseQueue_Zdarzenia.FieldName = "Description";
			this.uxBrowseQueue_Zdarzenia.Name = "uxBrowseQueue_Zdarzenia";
			this.uxBrowseQueue_Zdarzenia.OptionsColumn.AllowMove = false;
			this.uxBrowseQueue_Zdarzenia.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.uxBrowseQueue_Zdarzenia.OptionsColumn.AllowSize = false;
			this.uxBrowseQueue_Zdarzenia.OptionsColumn.AllowSort = false;
			this.uxBrowseQueue_Zdarzenia.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// uxBrowseQueue_Zdarzenia_Edit
			// 
			this.uxBrowseQueue_Zdarzenia_Edit.Name = "uxBrowseQueue_Zdarzenia_Edit";
			// 
			// uxBrowseQueue_Typ
			// 
			resources.ApplyResources(this.uxBrowseQueue_Typ, "uxBrowseQueue_Typ");
			this.uxBrowseQueue_Typ.FieldName = "Type";
			this.uxBrowseQueue_Typ.Name = "uxBrowseQueue_Typ";
			this.uxBrowseQueue_Typ.OptionsColumn.AllowCustomization = false;
			this.uxBrowseQueue_Typ.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// uxEventImageList
			// 
			resources.ApplyResources(this.uxEventImageList, "uxEventImageList");
			// 
			// uxClose
			// 
			resources.ApplyResources(this.uxClose, "uxClose");
			this.uxClose.DialogResult = DialogResult.Cancel;
			this.uxClose.Image = "Anuluj32";
			this.uxClose.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxClose.ImageOptions.Image")));
			this.uxClose.Name = "uxClose";
			this.uxClose.Click += new System.EventHandler(this.uxClose_Click);
			// 
			// uxExportDoText
			// 
			resources.ApplyResources(this.uxExportDoText, "uxExportDoText");
			this.uxExportDoText.Image = "Export32";
			this.uxExportDoText.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExportDoText.ImageOptions.Image")));
			this.uxExportDoText.Name = "uxExportDoText";
			this.uxExportDoText.Click += new System.EventHandler(this.uxExportDoText_Click);
			// 
			// uxSaveFileDialog
			// 
			this.uxSaveFileDialog.DefaultExt = "log";
			resources.ApplyResources(this.uxSaveFileDialog, "uxSaveFileDialog");
			this.uxSaveFileDialog.SupportMultiDottedExtensions = true;
			// 
			// uxRadioGroup
			// 
			resources.ApplyResources(this.uxRadioGroup, "uxTypZdarzenia");
			this.uxRadioGroup.Name = "uxTypZdarzenia";
			this.uxRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.uxRadioGroup.Properties.Appearance.Options.UseBackColor = true;
			this.uxRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.uxRadioGroup.Properties.Columns = 1;
			this.uxRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				this.uxWszystkieRadioGroupItem,
				this.uxBledyOstrzezRadioGroupItem,
				this.uxOstrzezeniaRadioGroupItem,
				this.uxBledyRadioGroupItem});
			this.uxRadioGroup.EditValue = 1;
			// 
			// uxWszystkieRadioGroupItem
			// 
			resources.ApplyResources(this.uxWszystkieRadioGroupItem, "uxWszystkieRadioGroupItem");
			this.uxWszystkieRadioGroupItem.Value = 0;
			// 
			// uxBledyOstrzezRadioGroupItem
			// 
			resources.ApplyResources(this.uxBledyOstrzezRadioGroupItem, "uxBledyOstrzezRadioGroupItem");
			this.uxBledyOstrzezRadioGroupItem.Value = 1;
			// 
			// uxOstrzezeniaRadioGroupItem
			// 
			resources.ApplyResources(this.uxOstrzezeniaRadioGroupItem, "uxOstrzezeniaRadioGroupItem");
			this.uxOstrzezeniaRadioGroupItem.Value = 2;
			// 
			// uxBledyRadioGroupItem
			// 
			resources.ApplyResources(this.uxBledyRadioGroupItem, "uxBledyRadioGroupItem");
			this.uxBledyRadioGroupItem.Value = 3;
			// 
			// LogOverviewView
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxClose;
			this.Controls.Add(this.uxAutoNamedLabel1);
			this.Controls.Add(this.uxBrowseQueue);
			this.Controls.Add(this.uxClose);
			this.Controls.Add(this.uxExportDoText);
			this.Controls.Add(this.uxRadioGroup);
			this.MinimumSize = this.Size;
			this.Name = "LogOverviewView";
			this.SupportExport = true;
			this.SupportPrinting = PrintingModes.Preview;
			this.Controls.SetChildIndex(this.uxRadioGroup, 0);
			this.Controls.SetChildIndex(this.uxE_tpl_SL_Czas, 0);
			this.Controls.SetChildIndex(this.uxExportDoText, 0);
			this.Controls.SetChildIndex(this.uxClose, 0);
			this.Controls.SetChildIndex(this.uxBrowseQueue, 0);
			this.Controls.SetChildIndex(this.uxAutoNamedLabel1, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue_Zdarzenia_Edit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxEventImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRadioGroup.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
