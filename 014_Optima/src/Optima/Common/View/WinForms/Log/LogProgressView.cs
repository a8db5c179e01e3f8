/*
 * A progress window for a log: it shows the running operation's text, two progress bars and a tree
 * of log events that grows as events arrive. A presenter is created in the context constructor and
 * pushes events, progress and operation text into the view. Options and the log's overview state
 * decide whether the modal parents may reactivate on close, and that setting is reset to true on
 * dispose. Whether the window ran modally is captured at load time.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using Optima.Common.View.Log;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace Optima.Common.View.WinForms.Log
{
	[View(ViewId.LogProgressView)]
	public class LogProgressView : LogView, ILogProgressView
	{
		private readonly LogProgressPresenter presenter;

		private bool allowUserClose;
		/// <summary>
		/// Length of the longest event description seen so far, so columns are best-fitted only
		/// when a longer description arrives.
		/// </summary>
		private int lastDescriptionLength;
		/// <summary>
		/// Highest event ID seen so far. Starting at -1 lets the first event with ID 0 or more
		/// scroll the tree.
		/// </summary>
		private int lastEventId = -1;
		private OpenProgressOptions options;

		/// <summary>
		/// Modal ancestors whose AllowReactivateParent was changed on close, kept so dispose can
		/// set them back to true.
		/// </summary>
		private System.Collections.Generic.IEnumerable<OpForm> presenterParents;

		public LogProgressView()
		{
			presenter = null;
			allowUserClose = false;
			lastDescriptionLength = 0;
			lastEventId = -1;
			presenterParents = null;
			components = null;

			InitializeComponent();
		}

		public LogProgressView(ViewContext context)
			: base(context)
		{
			presenter = null;
			allowUserClose = false;
			lastDescriptionLength = 0;
			lastEventId = -1;
			presenterParents = null;
			components = null;

			InitializeComponent();

			// The presenter is created after InitializeComponent because the next line reads its
			// setting into the tree, which must already exist.
			presenter = new LogProgressPresenter(this);
			uxTree.AllowRefreshDataSource = presenter.OnlyNewestLogEntries;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Captured after base.OnLoad, while the form is being shown, so the modal state is
			// still valid later.
			shownModal = base.Modal;
			FormatEscLabel();
			FormatWindow();
		}

		/// <summary>
		/// The Esc hint, the close box and CloseOnEscape all follow this one flag.
		/// </summary>
		public bool AllowUserClose
		{
			get { return allowUserClose; }
			set
			{
				allowUserClose = value;
				uxEsclabel.Visible = value;
				CloseBox = value;
			}
		}

		public OpenProgressOptions Options
		{
			get { return options; }
			set { this.options = value; }
		}

		public override System.Collections.Generic.IList<Event> Events
		{
			set
			{
				try
				{
					uxTree.DataSource = value;
				}
				catch (InvalidOperationException)
				{
				} //nie udała się zmiana wielkości kolumny - operacja jest zapewne podczas DataSource.BeginInit-EndInit
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Runs before base.OnClosed, so the ancestors get their flag before the close
			// completes.
			ShowPresenterParents();

			base.OnClosed(e);
		}

		private void ShowPresenterParents()
		{
			presenterParents = ViewManager.GetModalAncestors(this).OfType<OpForm>();

			// False only when the user may stop the operation and the log's overview should be
			// shown. In every other case the parents may reactivate.
			AllowReactivateParent = !options.ContainsFlag(OpenProgressOptions.AllowUserStop) || !presenter.Context.LogManager.ShouldShowOverview(Log);
			presenterParents.ForEach(a => a.AllowReactivateParent = this.AllowReactivateParent);
		}

		protected override void OnBeforeDispose()
		{
			base.OnBeforeDispose();

			if (presenterParents != null)
			{
				presenterParents.ForEach(a => a.AllowReactivateParent = true);
				presenterParents = null;
			}
		}

		void ILogProgressView.Refresh()
		{
			// Pumps pending window messages so the form can repaint during an operation running on
			// the UI thread.
			Application.DoEvents();
		}

		protected override OpTreeListBase Tree
		{
			get { return uxTree; }
		}

		public void RefreshOperation()
		{
			var description = Log.OperationDescription.Trim();
			// Lone LF breaks are first turned into CRLF, then every CRLF becomes a space. For
			// example "a\nb\r\nc" becomes "a b c". A lone CR is left as it is.
			description = System.Text.RegularExpressions.Regex.Replace(description, @"(?<!\r)\n", "\r\n").Replace("\r\n", " ");
			uxActualOperation.Text = description;
		}

		public void RefreshDataSource(Event changedEvent, bool levelClosed)
		{
			if (changedEvent.Description.Length > lastDescriptionLength)
			{
				lastDescriptionLength = changedEvent.Description.Length;
				uxTree.BestFitColumns(true);
			}

			if (changedEvent.ID > lastEventId)
			{
				lastEventId = changedEvent.ID;

				// Each event with a new, higher ID scrolls the tree down one row.
				uxTree.TopVisibleNodeIndex += 1;
			}

			// Nodes are filtered only after the filter has been set up and the event's level has
			// closed. Filtering applies to the owner of the changed event's node.
			if (filterInitialized && levelClosed)
			{
				uxTree.FilterNodes(((OpTreeListNode) uxTree.FindNodeByKeyID(changedEvent.ID)).Owner);
			}
		}

		public void AttatchProgress()
		{
			uxSmallProgress.Properties.Attatch(Log.SmallProgress);
			uxLargeProgress.Properties.Attatch(Log.LargeProgress);
		}

		public bool AskStop()
		{
			// True only for a Yes answer. Any other result keeps the operation running.
			return ViewManager.ShowMessage(OptimaMessageId.StopLongOperation) == DialogResult.Yes;
		}

		protected override bool CloseOnEscape
		{
			get { return allowUserClose; }
		}

		// IsRealWindowStateActive is declared nowhere in the first commit. LogManager reads Modal after the window closed,
		// when Form.Modal no longer tells how it ran: the state seen while the window was loading is kept.
		private bool shownModal;

		private bool IsRealWindowStateActive()
		{
			return shownModal;
		}

		bool ILogProgressView.Modal
		{
			get { return base.Modal || IsRealWindowStateActive(); }
		}

		public void Stopping()
		{
			this.Cursor = Cursors.WaitCursor;
		}

		private void FormatEscLabel()
		{
			// Centres the Esc hint horizontally and keeps its vertical position.
			uxEsclabel.Location = new System.Drawing.Point((Width - uxEsclabel.Width) / 2, uxEsclabel.Location.Y);
		}

		private void FormatWindow()
		{
			if (!uxSmallProgress.Visible) //ukryj mały bar, popraw wysokość okna
			{
				// Distance between the bottoms of the two bars. For example, 120 and 100 give 20
				// pixels to remove.
				var barBottom = uxSmallProgress.Bottom - uxLargeProgress.Bottom;
				// MinimumSize starts equal to the designed Size, so it must be lowered before
				// Height, or the height cannot shrink below it.
				MinimumSize = new System.Drawing.Size(MinimumSize.Width, MinimumSize.Height - barBottom);
				Height -= barBottom;
			}
		}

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(LogProgressView));
			this.uxA_Zapisz = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxActualOperation = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxEsclabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxTree = new Optima.Common.View.WinForms.Controls.OpTreeSublist();
			this.uxNameColumn = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
			this.uxNameColumnEdit = new Optima.Common.View.WinForms.Controls.Infrastructure.OpTextAreaRepositoryItem();
			this.uxTypColumn = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
			this.uxEventImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
			this.uxLargeProgress = new Optima.Common.View.WinForms.Controls.OpProgressBar();
			this.uxSmallProgress = new Optima.Common.View.WinForms.Controls.OpProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxNameColumnEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxEventImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLargeProgress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSmallProgress.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxE_tpl_SL_Czas
			// 
			this.uxE_tpl_SL_Czas.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxE_tpl_SL_Czas.Appearance.Font")));
			this.uxE_tpl_SL_Czas.Appearance.Options.UseFont = true;
			this.uxE_tpl_SL_Czas.Appearance.Options.UseTextOptions = true;
			this.uxE_tpl_SL_Czas.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxTree, resources.GetString("uxE_tpl_SL_ListBox.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxA_Zapisz
			// 
			resources.ApplyResources(this.uxA_Zapisz, "uxZapis");
			this.uxA_Zapisz.Name = "uxZapis";
			// 
			// uxActualOperation
			// 
			resources.ApplyResources(this.uxActualOperation, "uxE_tpl_SL_AktualnaOperacja");
			this.uxActualOperation.Name = "uxE_tpl_SL_AktualnaOperacja";
			// 
			// uxEsclabel
			// 
			resources.ApplyResources(this.uxEsclabel, "uxE_tpl_SL_KlawiszEsc");
			this.uxEsclabel.Name = "uxE_tpl_SL_KlawiszEsc";
			// 
			// uxTree
			// 
			this.uxTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxNameColumn,
            this.uxTypColumn});
			this.uxTree.ContainerControl = this;
			this.uxTree.FocusedNodeIsDirty = false;
			this.uxTree.ImageIndexFieldName = "Type";
			resources.ApplyResources(this.uxTree, "uxE_tpl_SL_ListBox");
			this.uxTree.Name = "uxE_tpl_SL_ListBox";
			this.uxTree.OptionsBehavior.AllowAddItems = false;
			this.uxTree.OptionsBehavior.AllowAddSerial = false;
			this.uxTree.OptionsBehavior.AllowDeleteItems = false;
			this.uxTree.OptionsBehavior.AllowEditItems = false;
			this.uxTree.OptionsBehavior.AllowResetLayout = false;
			this.uxTree.OptionsBehavior.AutoFocusNewNodeLight = true;
			this.uxTree.OptionsBehavior.Editable = false;
			this.uxTree.OptionsBehavior.FullExpandMode = true;
			this.uxTree.OptionsFind.AllowIncrementalSearch = false;
			this.uxTree.OptionsMenu.EnableColumnMenu = false;
			this.uxTree.OptionsMenu.EnableFooterMenu = false;
			this.uxTree.OptionsView.ShowButtons = false;
			this.uxTree.OptionsView.ShowColumns = false;
			this.uxTree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxNameColumnEdit});
			this.uxTree.SelectImageList = this.uxEventImageList;
			// 
			// uxNameColumn
			// 
			resources.ApplyResources(this.uxNameColumn, "uxNameColumn");
			this.uxNameColumn.ColumnEdit = this.uxNameColumnEdit;
			this.uxNameColumn.FieldName = "Description";
			this.uxNameColumn.Name = "uxNameColumn";
			this.uxNameColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.uxNameColumn.OptionsColumn.AllowSort = false;
			// 
			// uxNameColumnEdit
			// 
			this.uxNameColumnEdit.Name = "uxNameColumnEdit";
			// 
			// uxTypColumn
			// 
			resources.ApplyResources(this.uxTypColumn, "uxTypColumn");
			this.uxTypColumn.FieldName = "Type";
			this.uxTypColumn.Name = "uxTypColumn";
			this.uxTypColumn.OptionsColumn.AllowCustomization = false;
			this.uxTypColumn.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// uxEventImageList
			// 
			resources.ApplyResources(this.uxEventImageList, "uxEventImageList");
			// 
			// uxLargeProgress
			// 
			resources.ApplyResources(this.uxLargeProgress, "uxE_tpl_SL_ProgressDuzy");
			this.uxLargeProgress.Name = "uxE_tpl_SL_ProgressDuzy";
			// 
			// uxSmallProgress
			// 
			resources.ApplyResources(this.uxSmallProgress, "uxE_tpl_SL_ProgressMaly");
			this.uxSmallProgress.Name = "uxE_tpl_SL_ProgressMaly";
			// 
			// LogProgressView
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.uxA_Zapisz);
			this.Controls.Add(this.uxActualOperation);
			this.Controls.Add(this.uxEsclabel);
			this.Controls.Add(this.uxTree);
			this.Controls.Add(this.uxLargeProgress);
			this.Controls.Add(this.uxSmallProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("LogProgressView.IconOptions.Image")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "LogProgressView";
			this.Controls.SetChildIndex(this.uxE_tpl_SL_Czas, 0);
			this.Controls.SetChildIndex(this.uxSmallProgress, 0);
			this.Controls.SetChildIndex(this.uxLargeProgress, 0);
			this.Controls.SetChildIndex(this.uxTree, 0);
			this.Controls.SetChildIndex(this.uxEsclabel, 0);
			this.Controls.SetChildIndex(this.uxActualOperation, 0);
			this.Controls.SetChildIndex(this.uxA_Zapisz, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxNameColumnEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxEventImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxLargeProgress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSmallProgress.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.ComponentModel.IContainer components;
		private Optima.Common.View.WinForms.Controls.OpLabel uxA_Zapisz;
		private Optima.Common.View.WinForms.Controls.OpLabel uxActualOperation;
		private Optima.Common.View.WinForms.Controls.OpLabel uxEsclabel;
		private Optima.Common.View.WinForms.Controls.OpTreeSublist uxTree;
		private Optima.Common.View.WinForms.Controls.OpProgressBar uxLargeProgress;
		private Optima.Common.View.WinForms.Controls.OpProgressBar uxSmallProgress;
		private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxNameColumn;
		private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxEventImageList;
		private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxTypColumn;
		private Optima.Common.View.WinForms.Controls.Infrastructure.OpTextAreaRepositoryItem uxNameColumnEdit;
	}
}
