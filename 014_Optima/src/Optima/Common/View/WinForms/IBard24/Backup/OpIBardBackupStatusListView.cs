/*
 * Shows backup status for each firm in a grouped grid and forwards every user action to an
 * OpIBardBackupStatusListPresenter. The presenter is created in the context constructor and
 * receives this view. Each assignment to StatusList rebinds the grid and rebuilds the two ribbon
 * buttons for SQL logins and iBard connections. OnLoad sets the export and print targets, reads
 * settings from the presenter and loads the list. A failed load disables editing; a successful one
 * fills the schedule lookups. Grid schedule edits, the two schedule buttons, the default-schedule
 * drop-down and the checkbox each call into the presenter, and some of them refresh the grid
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Optima.Common.View.IBard24.Backup;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.IBard24.Backup.Data;
using Optima.Common.Properties;
using Optima.Common.View.Presenters.IBard24.Backup;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.IBard24.Backup
{
    [View(ViewId.IBard24BackupStatusListView)]
    public class OpIBardBackupStatusListView : OpRibbonForm, IOpIBardBackupStatusListView
    {
        /// <summary>
        /// Set only in the context constructor; the parameterless constructor leaves it null, and
        /// every handler that uses it depends on the context constructor having run.
        /// </summary>
        private readonly OpIBardBackupStatusListPresenter _presenter;

        /// <summary>
        /// Owns the two popup menus created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private IContainer _components = null;
        private OpListGrid uxStatusList;
        private OpGridListView uxStatusListGridView;
        private OpButton uxDisableBackupButton;
        private OpButton uxEnableDefaultScheduleButton;
        private OpGridColumn uxGridColumnBackupStatus;
        private OpGridColumn uxGridColumnFirm;
        private OpGridColumn uxGridColumnLastExecution;
        private OpGridColumn uxGridColumnLastExecutionStatus;
        private OpGridColumn uxGridColumnSchedule;
        private OpGridColumn uxGridColumnNextExecution;
        private OpCheckBox uxAutoBackupNewFirm;
        private OpLabel uxDefaultScheduleLabel;
        private OpGridColumn uxGridColumnServerName;
        private OpGridColumn uxGridColumnDatabaseName;
        private OpRibbonButton uxRibbonButtonAdvancedConfig;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup uxRibbonPageGroup;
        private OpRibbonButton uxRibbonButtonResetSettings;
        private OpRibbonButton uxRibbonButtonChangeSqlLogin;
        private PopupMenu uxChangeSqlLoginPopupMenu;
        private OpRibbonButton uxRibbonButtonConfigIBardConnection;
        private PopupMenu uxConfigIBardConnectionPopupMenu;
        private OpMultiColumnDropDown uxDefaultSchedule;
        private OpMultiColumnDropDownRepositoryItem uxGridColumnScheduleEdit;

        /// <summary>
        /// Builds the controls only and creates no presenter.
        /// </summary>
        public OpIBardBackupStatusListView()
            : base()
        {
            InitializeComponent();
        }

        public OpIBardBackupStatusListView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            // Created after InitializeComponent, so every control field is already set when the
            // presenter receives this view.
            _presenter = new OpIBardBackupStatusListPresenter(this);
        }

        /// <summary>
        /// Write-only. Each assignment rebinds the grid and then queries the presenter again for
        /// SQL instances and hosts, so the ribbon buttons always match the latest list.
        /// </summary>
        public OpIBard24BackupStatus[] StatusList
        {
            set
            {
                uxStatusList.DataSource = value;
                UpdateServerInfoView();
                UpdateHostInfoView();
            }
        }

        public void RefreshData()
        {
            uxStatusList.RefreshData();
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK. The using block disposes the dialog
        /// form after it closes.
        /// </summary>
        public bool ShowSqlConfigView(OpIBard24BackupTaskInfo taskInfo)
        {
            using (var view = (OpForm)Context.ViewManager.CreateView(ViewId.IBard24BackupSqlConfigView, taskInfo))
            {
                return (Context.ViewManager.ShowDialog(this, view) == DialogResult.OK);
            }
        }

        public bool ShowIBardLoginView(OpIBardBackupHostServerInfo hostInfo)
        {
            // When the process is not running as administrator and the host name resolves as
            // local, no login dialog is shown. The user may choose to restart elevated, and the
            // method returns false either way.
            if (!WindowsAccountHelper.IsAdministrator && DnsHelper.IsLocalHostName(hostInfo.Name))
            {
                if (Context.ViewManager.ShowMessage(OptimaMessageId.IBardLoginNotAdmin) == DialogResult.Yes)
                {
                    WindowsAccountHelper.RestartAsAdministrator();
                }

                return false;
            }

            using (var view = (OpForm)Context.ViewManager.CreateView(ViewId.IBard24BackupIBardLoginView, hostInfo))
            {
                return (Context.ViewManager.ShowDialog(this, view) == DialogResult.OK);
            }
        }



        protected override void OnLoad(EventArgs e)
        {
            // Both targets are assigned before base.OnLoad runs, so they are already in place
            // during the base load.
            ExportableComponent = uxStatusList;

            PrintableControl = uxStatusList;

            base.OnLoad(e);

            // The button stays read-only unless the presenter reports iBard as installed locally.
            uxRibbonButtonAdvancedConfig.ReadOnly = !_presenter.IsIBardInstalledLocally();

            // Setting Checked can raise CheckedChanged, which writes the same value back to the
            // presenter.
            uxAutoBackupNewFirm.Checked = _presenter.AutoBackupForNewFirms;

            var loadSuccess = LoadStatusList();

            // After a failed load the schedule data sources are never assigned, and editing is
            // disabled instead.
            if (!loadSuccess)
            {
                DisableEditing();
            }
            else
            {
                uxGridColumnScheduleEdit.DataSource = _presenter.AllSchedules;

                uxDefaultSchedule.Properties.DataSource = _presenter.PredefinedSchedules;

                // Assigning EditValue raises uxDefaultSchedule_EditValueChanged, which stores the
                // same schedule back into ChosenSchedule.
                uxDefaultSchedule.EditValue = _presenter.ChosenSchedule;
            }
        }

        /// <summary>
        /// The grid is grouped by one column (GroupCount 1, sorted on Status), so the groups are
        /// expanded after each successful load to keep the rows visible.
        /// </summary>
        private bool LoadStatusList()
        {
            var success = _presenter.LoadStatusList();

            if (success)
            {
                uxStatusListGridView.ExpandAllGroups();
            }

            return success;
        }

        private void uxStatusList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F5)
            {
                // The result is ignored here; unlike in OnLoad, a failed reload does not disable
                // editing.
                LoadStatusList();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Fires as the in-grid schedule editor changes. Its ValueMember is "Tag", so EditValue
        /// holds the schedule tag; a value that is null, empty or not a string is ignored. Only the
        /// current row is updated. On failure the editor value is cleared; on success the editor is
        /// closed before the grid refreshes.
        /// </summary>
        private void uxGridColumnScheduleEdit_EditValueChanged(object sender, EventArgs e)
        {
            var scheduleName = uxStatusListGridView.ActiveEditor.EditValue as string;

            if (string.IsNullOrEmpty(scheduleName))
                return;

            var success = _presenter.UpdateScheduleForFirms(new object[] { uxStatusListGridView.CurrentItem }, scheduleName);

            if (!success)
            {
                uxStatusListGridView.ActiveEditor.EditValue = null;
            }
            else
            {
                uxStatusListGridView.CloseEditor();

                RefreshData();
            }
        }

        private void uxEnableDefaultScheduleButton_Click(object sender, EventArgs e)
        {
            var selectedItems = uxStatusList.GetSelectedItems();
            // The ?. passes a null tag when no default schedule has been chosen, and the presenter
            // decides how to handle it. The grid refreshes only when the presenter reports
            // success.
            var success = _presenter.UpdateScheduleForFirms(selectedItems, _presenter.ChosenSchedule?.Tag);

            if (success)
            {
                RefreshData();
            }
        }

        private void uxDisableBackupButton_Click(object sender, EventArgs e)
        {
            var selectedItems = uxStatusList.GetSelectedItems();

            // All selected rows are passed to the presenter, and the returned value, if any, is
            // not used here.
            _presenter.DisableBackupForFirms(selectedItems);
        }

        private void uxDefaultSchedule_EditValueChanged(object sender, EventArgs e)
        {
            // uxDefaultSchedule has a DisplayMember but no ValueMember, so EditValue is the
            // schedule object itself. This matches what OnLoad assigns from ChosenSchedule, and a
            // null EditValue casts to null.
            _presenter.ChosenSchedule = (OpIBard24Schedule)((OpMultiColumnDropDown)sender).EditValue;
        }

        private void uxAutoBackupNewFirm_CheckedChanged(object sender, EventArgs e)
        {
            _presenter.AutoBackupForNewFirms = ((OpCheckBox)sender).Checked;
        }

        private void uxRibbonButtonAdvancedConfig_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.RunIBard();
        }

        private void uxRibbonButtonResetSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Settings are reset only when the user answers Yes to the confirmation.
            if (Context.ViewManager.ShowMessage(OptimaMessageId.IBardBackupSettingsReset) == DialogResult.Yes)
            {
                _presenter.ResetSettings();
            }
        }

        private void UpdateServerInfoView()
        {
            var servers = _presenter.GetSqlInstances();

            // Zero instances gives a read-only plain button with no tag. One instance gives a
            // plain button tagged with that server, so clicking it opens its config directly. Two
            // or more give an untagged drop-down with one menu item per server; for example, three
            // instances produce three items.
            switch (servers.Length)
            {
                case 0:
                    uxRibbonButtonChangeSqlLogin.ActAsDropDown = false;
                    uxRibbonButtonChangeSqlLogin.ButtonStyle = BarButtonStyle.Default;
                    uxRibbonButtonChangeSqlLogin.ReadOnly = true;
                    uxRibbonButtonChangeSqlLogin.Tag = null;
                    break;

                case 1:
                    uxRibbonButtonChangeSqlLogin.ActAsDropDown = false;
                    uxRibbonButtonChangeSqlLogin.ButtonStyle = BarButtonStyle.Default;
                    uxRibbonButtonChangeSqlLogin.ReadOnly = false;
                    uxRibbonButtonChangeSqlLogin.Tag = servers[0];
                    break;

                default:

                    // Old links are cleared first, so repeated StatusList assignments do not pile
                    // up duplicate menu entries.
                    uxChangeSqlLoginPopupMenu.ClearLinks();

                    foreach (var hostInfo in servers)
                    {
                        var button = new BarButtonItem(uxRibbon.Manager, hostInfo.VisibleName) { Tag = hostInfo };

                        button.ItemClick += uxRibbonButtonChangeSqlLogin_ItemClick;

                        uxChangeSqlLoginPopupMenu.AddItem(button);
                    }

                    uxRibbonButtonChangeSqlLogin.ActAsDropDown = true;
                    uxRibbonButtonChangeSqlLogin.ButtonStyle = BarButtonStyle.DropDown;
                    uxRibbonButtonChangeSqlLogin.ReadOnly = false;
                    uxRibbonButtonChangeSqlLogin.Tag = null;
                    break;
            }
        }

        private void uxRibbonButtonChangeSqlLogin_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Handles both the single-server ribbon button and the menu items. When the clicked
            // item carries no OpIBardBackupSqlServerInfo tag, as with the untagged drop-down
            // button, nothing happens, and the dialog result is ignored.
            if (e.Item.Tag is OpIBardBackupSqlServerInfo tagInfo)
            {
                using (var view = (OpForm)Context.ViewManager.CreateView(ViewId.IBard24BackupSqlConfigView, tagInfo))
                {
                    Context.ViewManager.ShowDialog(this, view);
                }
            }
        }

        /// <summary>
        /// Follows the same zero, one or many rule as UpdateServerInfoView, but uses the hosts list
        /// and the connection button and menu.
        /// </summary>
        private void UpdateHostInfoView()
        {
            var hostsInfo = _presenter.GetSqlHosts();

            switch (hostsInfo.Length)
            {
                case 0:
                    uxRibbonButtonConfigIBardConnection.ActAsDropDown = false;
                    uxRibbonButtonConfigIBardConnection.ButtonStyle = BarButtonStyle.Default;
                    uxRibbonButtonConfigIBardConnection.ReadOnly = true;
                    uxRibbonButtonConfigIBardConnection.Tag = null;
                    break;

                case 1:
                    uxRibbonButtonConfigIBardConnection.ActAsDropDown = false;
                    uxRibbonButtonConfigIBardConnection.ButtonStyle = BarButtonStyle.Default;
                    uxRibbonButtonConfigIBardConnection.ReadOnly = false;
                    uxRibbonButtonConfigIBardConnection.Tag = hostsInfo[0];
                    break;

                default:

                    uxConfigIBardConnectionPopupMenu.ClearLinks();

                    foreach (var hostInfo in hostsInfo)
                    {
                        var button = new BarButtonItem(uxRibbon.Manager, hostInfo.VisibleName) { Tag = hostInfo };

                        button.ItemClick += uxRibbonButtonConfigIBardConnection_ItemClick;

                        uxConfigIBardConnectionPopupMenu.AddItem(button);
                    }

                    uxRibbonButtonConfigIBardConnection.ActAsDropDown = true;
                    uxRibbonButtonConfigIBardConnection.ButtonStyle = BarButtonStyle.DropDown;
                    uxRibbonButtonConfigIBardConnection.ReadOnly = false;
                    uxRibbonButtonConfigIBardConnection.Tag = null;
                    break;
            }
        }

        private void uxRibbonButtonConfigIBardConnection_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item.Tag is OpIBardBackupHostServerInfo hostInfo)
            {
                // Going through ShowIBardLoginView applies the administrator and local-host check
                // to every connection click.
                ShowIBardLoginView(hostInfo);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the popup menus before the base form cleans up.
            if (disposing && _components != null)
            {
                _components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Binds the grid columns to status fields, including nested TaskInfo paths, and groups and
        /// sorts by Status. It makes the schedule column editable through a lookup whose value is
        /// the schedule Tag, and sets the ribbon item ids and handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpIBardBackupStatusListView));
            this.uxStatusList = new OpListGrid();
            this.uxStatusListGridView = new OpGridListView();
            this.uxGridColumnBackupStatus = new OpGridColumn();
            this.uxGridColumnFirm = new OpGridColumn();
            this.uxGridColumnLastExecution = new OpGridColumn();
            this.uxGridColumnLastExecutionStatus = new OpGridColumn();
            this.uxGridColumnSchedule = new OpGridColumn();
            this.uxGridColumnScheduleEdit = new OpMultiColumnDropDownRepositoryItem();
            this.uxGridColumnNextExecution = new OpGridColumn();
            this.uxGridColumnServerName = new OpGridColumn();
            this.uxGridColumnDatabaseName = new OpGridColumn();
            this.uxEnableDefaultScheduleButton = new OpButton();
            this.uxDisableBackupButton = new OpButton();
            this.uxDefaultScheduleLabel = new OpLabel();
            this.uxAutoBackupNewFirm = new OpCheckBox();
            this.uxRibbonButtonAdvancedConfig = new OpRibbonButton();
            this.uxRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.uxRibbonButtonResetSettings = new OpRibbonButton();
            this.uxRibbonButtonChangeSqlLogin = new OpRibbonButton();
            this.uxChangeSqlLoginPopupMenu = new DevExpress.XtraBars.PopupMenu(this._components);
            this.uxRibbonButtonConfigIBardConnection = new OpRibbonButton();
            this.uxConfigIBardConnectionPopupMenu = new DevExpress.XtraBars.PopupMenu(this._components);
            this.uxDefaultSchedule = new OpMultiColumnDropDown();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusListGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridColumnScheduleEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoBackupNewFirm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoBackupNewFirm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxChangeSqlLoginPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConfigIBardConnectionPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefaultSchedule.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.uxRibbonButtonAdvancedConfig,
            this.uxRibbonButtonResetSettings,
            this.uxRibbonButtonChangeSqlLogin,
            this.uxRibbonButtonConfigIBardConnection});
            this.uxRibbon.MaxItemId = 1000016;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.ShowInDesignMode = true;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxStatusList
            // 
            resources.ApplyResources(this.uxStatusList, "uxStatusList");
            this.uxStatusList.ContainerControl = this;
            this.uxStatusList.MainView = this.uxStatusListGridView;
            this.uxStatusList.MenuManager = this.uxRibbon;
            this.uxStatusList.Name = "uxStatusList";
            this.uxStatusList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxGridColumnScheduleEdit});
            this.uxStatusList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxStatusListGridView});
            this.uxStatusList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxStatusList_KeyDown);
            // 
            // uxStatusListGridView
            // 
            this.uxStatusListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxGridColumnBackupStatus,
            this.uxGridColumnFirm,
            this.uxGridColumnLastExecution,
            this.uxGridColumnLastExecutionStatus,
            this.uxGridColumnSchedule,
            this.uxGridColumnNextExecution,
            this.uxGridColumnServerName,
            this.uxGridColumnDatabaseName});
            this.uxStatusListGridView.GridControl = this.uxStatusList;
            this.uxStatusListGridView.GroupCount = 1;
            this.uxStatusListGridView.Name = "uxStatusListGridView";
            this.uxStatusListGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.uxStatusListGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.uxGridColumnBackupStatus, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // uxGridColumnBackupStatus
            // 
            resources.ApplyResources(this.uxGridColumnBackupStatus, "uxGridColumnBackupStatus");
            this.uxGridColumnBackupStatus.FieldName = "Status";
            this.uxGridColumnBackupStatus.Name = "uxGridColumnBackupStatus";
            // 
            // uxGridColumnFirm
            // 
            resources.ApplyResources(this.uxGridColumnFirm, "uxGridColumnFirm");
            this.uxGridColumnFirm.FieldName = "TaskInfo.UiName";
            this.uxGridColumnFirm.Name = "uxGridColumnFirm";
            this.uxGridColumnFirm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("uxGridColumnFirm.Summary"))), resources.GetString("uxGridColumnFirm.Summary1"), resources.GetString("uxGridColumnFirm.Summary2"))});
            // 
            // uxGridColumnLastExecution
            // 
            resources.ApplyResources(this.uxGridColumnLastExecution, "uxGridColumnLastExecution");
            this.uxGridColumnLastExecution.DisplayFormat.FormatString = "G";
            this.uxGridColumnLastExecution.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.uxGridColumnLastExecution.FieldName = "LastRunTime";
            this.uxGridColumnLastExecution.Name = "uxGridColumnLastExecution";
            // 
            // uxGridColumnLastExecutionStatus
            // 
            resources.ApplyResources(this.uxGridColumnLastExecutionStatus, "uxGridColumnLastExecutionStatus");
            this.uxGridColumnLastExecutionStatus.FieldName = "LastRunStatus";
            this.uxGridColumnLastExecutionStatus.Name = "uxGridColumnLastExecutionStatus";
            // 
            // uxGridColumnSchedule
            // 
            resources.ApplyResources(this.uxGridColumnSchedule, "uxGridColumnSchedule");
            this.uxGridColumnSchedule.ColumnEdit = this.uxGridColumnScheduleEdit;
            this.uxGridColumnSchedule.FieldName = "TaskInfo.ScheduleTag";
            this.uxGridColumnSchedule.Name = "uxGridColumnSchedule";
            this.uxGridColumnSchedule.OptionsColumn.AllowEdit = true;
            // 
            // uxGridColumnScheduleEdit
            // 
            this.uxGridColumnScheduleEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxGridColumnScheduleEdit.Buttons"))))});
            this.uxGridColumnScheduleEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new OpMultiColumnDropDownColumnInfo(resources.GetString("uxGridColumnScheduleEdit.Columns"), resources.GetString("uxGridColumnScheduleEdit.Columns1"), ((int)(resources.GetObject("uxGridColumnScheduleEdit.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("uxGridColumnScheduleEdit.Columns3"))), resources.GetString("uxGridColumnScheduleEdit.Columns4"), ((bool)(resources.GetObject("uxGridColumnScheduleEdit.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("uxGridColumnScheduleEdit.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("uxGridColumnScheduleEdit.Columns7")))),
            new OpMultiColumnDropDownColumnInfo(resources.GetString("uxGridColumnScheduleEdit.Columns8"), resources.GetString("uxGridColumnScheduleEdit.Columns9"), ((int)(resources.GetObject("uxGridColumnScheduleEdit.Columns10"))), ((DevExpress.Utils.FormatType)(resources.GetObject("uxGridColumnScheduleEdit.Columns11"))), resources.GetString("uxGridColumnScheduleEdit.Columns12"), ((bool)(resources.GetObject("uxGridColumnScheduleEdit.Columns13"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("uxGridColumnScheduleEdit.Columns14"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("uxGridColumnScheduleEdit.Columns15"))))});
            this.uxGridColumnScheduleEdit.DisplayMember = "Name";
            this.uxGridColumnScheduleEdit.Name = "uxGridColumnScheduleEdit";
            this.uxGridColumnScheduleEdit.PopupWidth = 600;
            this.uxGridColumnScheduleEdit.ValueMember = "Tag";
            this.uxGridColumnScheduleEdit.EditValueChanged += new System.EventHandler(this.uxGridColumnScheduleEdit_EditValueChanged);
            // 
            // uxGridColumnNextExecution
            // 
            resources.ApplyResources(this.uxGridColumnNextExecution, "uxGridColumnNextExecution");
            this.uxGridColumnNextExecution.DisplayFormat.FormatString = "G";
            this.uxGridColumnNextExecution.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.uxGridColumnNextExecution.FieldName = "NextRunTime";
            this.uxGridColumnNextExecution.Name = "uxGridColumnNextExecution";
            // 
            // uxGridColumnServerName
            // 
            resources.ApplyResources(this.uxGridColumnServerName, "uxGridColumnServerName");
            this.uxGridColumnServerName.FieldName = "TaskInfo.ServerName";
            this.uxGridColumnServerName.Name = "uxGridColumnServerName";
            // 
            // uxGridColumnDatabaseName
            // 
            resources.ApplyResources(this.uxGridColumnDatabaseName, "uxGridColumnDatabaseName");
            this.uxGridColumnDatabaseName.FieldName = "TaskInfo.DatabaseName";
            this.uxGridColumnDatabaseName.Name = "uxGridColumnDatabaseName";
            // 
            // uxEnableDefaultScheduleButton
            // 
            resources.ApplyResources(this.uxEnableDefaultScheduleButton, "uxEnableDefaultScheduleButton");
            this.uxEnableDefaultScheduleButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxEnableDefaultScheduleButton.Name = "uxEnableDefaultScheduleButton";
            this.uxEnableDefaultScheduleButton.Click += new System.EventHandler(this.uxEnableDefaultScheduleButton_Click);
            // 
            // uxDisableBackupButton
            // 
            resources.ApplyResources(this.uxDisableBackupButton, "uxDisableBackupButton");
            this.uxDisableBackupButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxDisableBackupButton.Name = "uxDisableBackupButton";
            this.uxDisableBackupButton.Click += new System.EventHandler(this.uxDisableBackupButton_Click);
            // 
            // uxDefaultScheduleLabel
            // 
            resources.ApplyResources(this.uxDefaultScheduleLabel, "uxDefaultScheduleLabel");
            this.uxDefaultScheduleLabel.Name = "uxDefaultScheduleLabel";
            // 
            // uxAutoBackupNewFirm
            // 
            resources.ApplyResources(this.uxAutoBackupNewFirm, "uxAutoBackupNewFirm");
            this.uxAutoBackupNewFirm.MenuManager = this.uxRibbon;
            this.uxAutoBackupNewFirm.Name = "uxAutoBackupNewFirm";
            this.uxAutoBackupNewFirm.Properties.Caption = resources.GetString("uxAutoBackupNewFirm.Properties.Caption");
            this.uxAutoBackupNewFirm.CheckedChanged += new System.EventHandler(this.uxAutoBackupNewFirm_CheckedChanged);
            // 
            // uxRibbonButtonAdvancedConfig
            // 
            resources.ApplyResources(this.uxRibbonButtonAdvancedConfig, "uxRibbonButtonAdvancedConfig");
            this.uxRibbonButtonAdvancedConfig.GlyphSerialized = Properties.Resources.iBard24;
            this.uxRibbonButtonAdvancedConfig.Id = 1000010;
            this.uxRibbonButtonAdvancedConfig.ImageOptions.Image = Properties.Resources.iBard24;
            this.uxRibbonButtonAdvancedConfig.Name = "uxRibbonButtonAdvancedConfig";
            this.uxRibbonButtonAdvancedConfig.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.uxRibbonButtonAdvancedConfig.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonButtonAdvancedConfig_ItemClick);
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.ItemLinks.Add(this.uxRibbonButtonAdvancedConfig);
            this.uxRibbonPageGroup.ItemLinks.Add(this.uxRibbonButtonResetSettings);
            this.uxRibbonPageGroup.ItemLinks.Add(this.uxRibbonButtonChangeSqlLogin);
            this.uxRibbonPageGroup.ItemLinks.Add(this.uxRibbonButtonConfigIBardConnection);
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            resources.ApplyResources(this.uxRibbonPageGroup, "uxRibbonPageGroup");
            // 
            // uxRibbonButtonResetSettings
            // 
            resources.ApplyResources(this.uxRibbonButtonResetSettings, "uxRibbonButtonResetSettings");
            this.uxRibbonButtonResetSettings.GlyphSerialized = Properties.Resources.deldb32;
            this.uxRibbonButtonResetSettings.Id = 1000011;
            this.uxRibbonButtonResetSettings.ImageOptions.Image = Properties.Resources.deldb32;
            this.uxRibbonButtonResetSettings.Name = "uxRibbonButtonResetSettings";
            this.uxRibbonButtonResetSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.uxRibbonButtonResetSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonButtonResetSettings_ItemClick);
            // 
            // uxRibbonButtonChangeSqlLogin
            // 
            resources.ApplyResources(this.uxRibbonButtonChangeSqlLogin, "uxRibbonButtonChangeSqlLogin");
            this.uxRibbonButtonChangeSqlLogin.DropDownControl = this.uxChangeSqlLoginPopupMenu;
            this.uxRibbonButtonChangeSqlLogin.GlyphSerialized = Properties.Resources.Serwdb32;
            this.uxRibbonButtonChangeSqlLogin.Id = 1000012;
            this.uxRibbonButtonChangeSqlLogin.ImageOptions.Image = Properties.Resources.Serwdb32;
            this.uxRibbonButtonChangeSqlLogin.Name = "uxRibbonButtonChangeSqlLogin";
            this.uxRibbonButtonChangeSqlLogin.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.uxRibbonButtonChangeSqlLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonButtonChangeSqlLogin_ItemClick);
            // 
            // uxChangeSqlLoginPopupMenu
            // 
            this.uxChangeSqlLoginPopupMenu.Name = "uxChangeSqlLoginPopupMenu";
            this.uxChangeSqlLoginPopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxRibbonButtonConfigIBardConnection
            // 
            resources.ApplyResources(this.uxRibbonButtonConfigIBardConnection, "uxRibbonButtonConfigIBardConnection");
            this.uxRibbonButtonConfigIBardConnection.DropDownControl = this.uxConfigIBardConnectionPopupMenu;
            this.uxRibbonButtonConfigIBardConnection.GlyphSerialized = Properties.Resources.Konfig32;
            this.uxRibbonButtonConfigIBardConnection.Id = 1000015;
            this.uxRibbonButtonConfigIBardConnection.ImageOptions.Image = Properties.Resources.Konfig32;
            this.uxRibbonButtonConfigIBardConnection.Name = "uxRibbonButtonConfigIBardConnection";
            this.uxRibbonButtonConfigIBardConnection.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.uxRibbonButtonConfigIBardConnection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonButtonConfigIBardConnection_ItemClick);
            // 
            // uxConfigIBardConnectionPopupMenu
            // 
            this.uxConfigIBardConnectionPopupMenu.Name = "uxConfigIBardConnectionPopupMenu";
            this.uxConfigIBardConnectionPopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxDefaultSchedule
            // 
            resources.ApplyResources(this.uxDefaultSchedule, "uxDefaultSchedule");
            this.uxDefaultSchedule.MenuManager = this.uxRibbon;
            this.uxDefaultSchedule.Name = "uxDefaultSchedule";
            this.uxDefaultSchedule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDefaultSchedule.Properties.Buttons"))))});
            this.uxDefaultSchedule.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new OpMultiColumnDropDownColumnInfo(resources.GetString("uxDefaultSchedule.Properties.Columns"), resources.GetString("uxDefaultSchedule.Properties.Columns1"), ((int)(resources.GetObject("uxDefaultSchedule.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("uxDefaultSchedule.Properties.Columns3"))), resources.GetString("uxDefaultSchedule.Properties.Columns4"), ((bool)(resources.GetObject("uxDefaultSchedule.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("uxDefaultSchedule.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("uxDefaultSchedule.Properties.Columns7")))),
            new OpMultiColumnDropDownColumnInfo(resources.GetString("uxDefaultSchedule.Properties.Columns8"), resources.GetString("uxDefaultSchedule.Properties.Columns9"), ((int)(resources.GetObject("uxDefaultSchedule.Properties.Columns10"))), ((DevExpress.Utils.FormatType)(resources.GetObject("uxDefaultSchedule.Properties.Columns11"))), resources.GetString("uxDefaultSchedule.Properties.Columns12"), ((bool)(resources.GetObject("uxDefaultSchedule.Properties.Columns13"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("uxDefaultSchedule.Properties.Columns14"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("uxDefaultSchedule.Properties.Columns15"))))});
            this.uxDefaultSchedule.Properties.DisplayMember = "Name";
            this.uxDefaultSchedule.Properties.PopupWidth = 600;
            this.uxDefaultSchedule.Properties.ValidateOnEnterKey = true;
            this.uxDefaultSchedule.EditValueChanged += new System.EventHandler(this.uxDefaultSchedule_EditValueChanged);
            // 
            // OpIBardBackupStatusListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxAutoBackupNewFirm);
            this.Controls.Add(this.uxDefaultScheduleLabel);
            this.Controls.Add(this.uxDisableBackupButton);
            this.Controls.Add(this.uxEnableDefaultScheduleButton);
            this.Controls.Add(this.uxStatusList);
            this.Controls.Add(this.uxDefaultSchedule);
            this.Name = "OpIBardBackupStatusListView";
            this.ShowIcon = false;
            this.ShowRibbonInDesignMode = true;
            this.SupportAnalyses = false;
            this.SupportExport = true;
            this.SupportPrinting = PrintingModes.Print | PrintingModes.Preview;
            this.Controls.SetChildIndex(this.uxDefaultSchedule, 0);
            this.Controls.SetChildIndex(this.uxStatusList, 0);
            this.Controls.SetChildIndex(this.uxEnableDefaultScheduleButton, 0);
            this.Controls.SetChildIndex(this.uxDisableBackupButton, 0);
            this.Controls.SetChildIndex(this.uxDefaultScheduleLabel, 0);
            this.Controls.SetChildIndex(this.uxAutoBackupNewFirm, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusListGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridColumnScheduleEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoBackupNewFirm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutoBackupNewFirm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxChangeSqlLoginPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConfigIBardConnectionPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefaultSchedule.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region IView implementation

        /// <summary>
        /// These explicit IView members forward Load, Visible and Close to the underlying Form
        /// members.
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

        void IView.Close() => base.Close();

        #endregion
    }
}
