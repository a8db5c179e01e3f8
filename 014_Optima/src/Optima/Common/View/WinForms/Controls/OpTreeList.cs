/*
 * Extends the tree list base with a switchable server mode. While ServerMode is on, data comes
 * from an OpTreeListServerModeVirtualData built around a lazily created virtual-data helper, and a
 * data source implementing ITreeDataProvider is wrapped in a ServerModeTreeListAdapter. Once that
 * adapter exists, node counts, key lookups, focused-key descendants, check-state selection, column
 * field-name changes and export preparation go to it instead of the base behavior. The Create*
 * overrides supply Op-specific option, view-info and handler objects, and the re-declared Options
 * properties cast back to those types. ServerMode has to be set before DataSource is assigned,
 * because the setter ignores changes while a data source is present.
 */
using OpTreeListBaseHandler = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListBaseHandler;
using OpTreeListHandler = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListHandler;
namespace Optima.Common.View.WinForms.Controls
{
    using Optima.Common.DataAccess;
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.View.WinForms.Controls.TreeLists;
    using Optima.Common.View.WinForms.Controls.TreeLists.Data;
    using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
    using Optima.Common.View.WinForms.Controls.TreeLists.Options.List;
    using Optima.Common.View.WinForms.Settings;
    using Optima.Common.View.WinForms.Settings.Additional;
    using App.TreeLists;
    using SelectionModel;
    using TreeListChecking;
    using TreeListCheckSync;
    using TreeListViewers;
    using DevExpress.Utils;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Data;
    using DevExpress.XtraTreeList.Handler;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Nodes.Operations;
    using DevExpress.XtraTreeList.ViewInfo;
    using System;
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// The explicit interface members forward to the matching public or inherited members:
    /// UseServerMode to ServerMode, and TopVisibleNode and TopVisibleNodeIndex to the inherited
    /// values.
    /// </summary>
    public class OpTreeList :
        OpTreeListBase,
        IServerModeListControl,
        ITreeListViewer,
        IDataViewer,
        IFocusable
    {
        /// <summary>
        /// Backing flag for ServerMode. OnColumnFieldNameChanged reads it directly, while the other
        /// members go through the property.
        /// </summary>
        private bool serverMode = false;
        /// <summary>
        /// Created on the first read of ServerModeVirtualDataHelper while ServerMode is on, then
        /// reused by the virtual data object, the server-mode adapter and key-based focusing.
        /// </summary>
        private OpTreeListServerModeVirtualDataHelper serverModeVirtualDataHelper = null;
        /// <summary>
        /// Assigned by CreateDataAdapter when a server-mode provider is bound. Once it is non-null,
        /// the count, key, selection, export and field-name members switch to their server-mode
        /// paths.
        /// </summary>
        private ITreeListAdapter serverModeDataAdapter = null;

        public OpTreeList()
        {
            this.ServerMode = false;
        }

        bool IServerModeListControl.UseServerMode
        {
            get { return this.ServerMode; }
            set { this.ServerMode = value; }
        }

        TreeListNode ITreeListViewer.TopVisibleNode
        {
            get { return this.TopVisibleNode; }
        }

        /// <summary>
        /// Provides access to tree list's behavior options.
        /// </summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's behavior options.")]
        [Category("Options")]
        public new OpTreeListOptionsBehavior OptionsBehavior
        {
            // Each Options property here re-declares the base one with the Op type. The cast
            // succeeds because the matching Create* override below builds that type; if a derived
            // class returned a plain DevExpress options object, the property would yield null.
            get { return base.OptionsBehavior as OpTreeListOptionsBehavior; }
        }

        /// <summary>
        /// Provides access to tree list's clipboard options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's clipboard options.")]
        [DevExpress.XtraEditors.DXCategory("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsClipboard OptionsClipboard
        {
            get { return base.OptionsClipboard as OpTreeListOptionsClipboard; }
        }

        /// <summary>
        /// Provides access to tree list's customization options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's customization options.")]
        [Category("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsCustomization OptionsCustomization
        {
            get { return base.OptionsCustomization as OpTreeListOptionsCustomization; }
        }

        /// <summary>
        /// Provides access to tree list's drag and drop options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's drag and drop options.")]
        [Category("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsDragAndDrop OptionsDragAndDrop
        {
            get { return base.OptionsDragAndDrop as OpTreeListOptionsDragAndDrop; }
        }

        /// <summary>
        /// Provides access to tree list's filter options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's filter options.")]
        [Category("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsFilter OptionsFilter
        {
            get { return base.OptionsFilter as OpTreeListOptionsFilter; }
        }

        /// <summary>
        /// Provides access to tree list's find options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's find options.")]
        [Category("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsFind OptionsFind
        {
            get { return base.OptionsFind as OpTreeListOptionsFind; }
        }

        /// <summary>
        /// Provides access to tree list's layout options.
        /// </summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's layout options.")]
        [Category("Options")]
        public new OpTreeListOptionsLayout OptionsLayout
        {
            get { return base.OptionsLayout as OpTreeListOptionsLayout; }
        }

        /// <summary>
        /// Provides access to tree list's menu options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's menu options.")]
        [Category("Options")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsMenu OptionsMenu
        {
            get { return base.OptionsMenu as OpTreeListOptionsMenu; }
        }

        /// <summary>
        /// Provides access to tree list's navigation options.
        /// </summary>
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's navigation options.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsNavigation OptionsNavigation
        {
            get { return base.OptionsNavigation as OpTreeListOptionsNavigation; }
        }

        /// <summary>
        /// Provides access to tree list's print options.
        /// </summary>
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's print options.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsPrint OptionsPrint
        {
            get { return base.OptionsPrint as OpTreeListOptionsPrint; }
        }

        /// <summary>
        /// Provides access to tree list's selection options.
        /// </summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        [Category("Options")]
        [Description("Provides access to tree list's selection options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpTreeListOptionsSelection OptionsSelection
        {
            get { return base.OptionsSelection as OpTreeListOptionsSelection; }
        }

        /// <summary>
        /// Provides access to tree list's view options.
        /// </summary>
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Provides access to tree list's view options.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpTreeListOptionsView OptionsView
        {
            get { return base.OptionsView as OpTreeListOptionsView; }
        }

        [Browsable(true)]
        public override bool ServerMode
        {
            get
            {
                return this.serverMode;
            }
            set
            {
                // A change is stored only while no DataSource is assigned, because CreateData and
                // CreateDataAdapter both read this flag. For example, setting true after a source
                // is bound leaves ServerMode false.
                if ((value != this.serverMode) && (this.DataSource == null))
                {
                    this.serverMode = value;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageSize
        {
            get
            {
                // Returns 0 when the row height is 0, which avoids the division by zero below.
                if (this.ViewInfo.RowHeight == 0)
                {
                    return 0;
                }
                // Integer division of the client height by the row height, plus one. For example,
                // a 200-pixel client area with 18-pixel rows gives 11 + 1 = 12.
                return ((this.ViewInfo.ViewRects.Client.Height / this.ViewInfo.RowHeight) + 1);
            }
        }

        public override bool SetCurrentItemByKey(object key)
        {
            // Reading the property creates the helper on demand when ServerMode is on, so the
            // field used on the next line is already set. With ServerMode off, the property
            // returns null and the base lookup handles the key.
            if (this.ServerModeVirtualDataHelper != null)
            {
                return this.serverModeVirtualDataHelper.SetFocusedNodeByKey(key);
            }
            else
            {
                return base.SetCurrentItemByKey(key);
            }
        }

        public override object[] GetCurrentAndDescendantKeys()
        {
            // In server mode the adapter builds the key list from the focused node's key. With no
            // focused node, or no adapter, the base implementation answers.
            if ((this.serverModeDataAdapter != null) && (this.FocusedNode != null))
            {
                return this.serverModeDataAdapter.GetCurrentAndDescendantKeys(this.GetKey(this.FocusedNode));
            }
            else
            {
                return base.GetCurrentAndDescendantKeys();
            }
        }

        /// <summary>
        /// Called from the OpTreeListColumn.FieldName setter when a column's field name actually
        /// changes.
        /// </summary>
        public void OnColumnFieldNameChanged(OpTreeListColumn column)
        {
            // Only a server-mode adapter is told about the column, and only when the column has a
            // non-empty field name. The field-names-changed notification is raised in every case.
            if (this.serverMode && (this.serverModeDataAdapter != null) && (column != null) && !String.IsNullOrEmpty(column.FieldName))
            {
                this.serverModeDataAdapter.HandleColumn(column);
            }
            this.RaiseFieldNamesChanged(true);
        }

        public override void EndInit()
        {
            // Outside design mode, with the summary footer shown and OverrideFirstSummary on, the
            // column at VisibleIndex 0 gets a Count footer, replacing any summary it had. This
            // runs before base.EndInit. Every entry in Columns must be an OpTreeListColumn,
            // because the foreach casts each one.
            if (!DesignModeCheck.DesignMode &&
                this.OptionsView.ShowSummaryFooter &&
                this.OptionsView.OverrideFirstSummary)
            {
                foreach (OpTreeListColumn column in this.Columns)
                {
                    if (column.VisibleIndex == 0)
                    {
                        column.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.Count;
                        break;
                    }
                }
            }

            base.EndInit();
        }

        public override void OnBeforeExport()
        {
            // In server mode, the adapter's index is rebuilt before the base export preparation
            // runs.
            if (this.ServerMode && this.serverModeDataAdapter != null)
            {
                this.serverModeDataAdapter.RebuildIndex();
            }

            base.OnBeforeExport();
        }

        /// <summary>
        /// The behavior, find, selection and view options are constructed with a reference to this
        /// tree list. The clipboard, customization, drag-and-drop, filter, layout, menu, navigation
        /// and print options are built without one.
        /// </summary>
        protected override TreeListOptionsBehavior CreateOptionsBehavior()
        {
            return new OpTreeListOptionsBehavior(this);
        }

        protected override TreeListOptionsClipboard CreateOptionsClipboard()
        {
            return new OpTreeListOptionsClipboard();
        }

        protected override TreeListOptionsCustomization CreateOptionsCustomization()
        {
            return new OpTreeListOptionsCustomization();
        }

        protected override TreeListOptionsDragAndDrop CreateOptionsDragAndDrop()
        {
            return new OpTreeListOptionsDragAndDrop();
        }

        protected override TreeListOptionsFilter CreateOptionsFilter()
        {
            return new OpTreeListOptionsFilter();
        }

        protected override TreeListOptionsFind CreateOptionsFind()
        {
            return new OpTreeListOptionsFind(this);
        }

        protected override OptionsLayoutTreeList CreateOptionsLayout()
        {
            return new OpTreeListOptionsLayout();
        }

        protected override TreeListOptionsMenu CreateOptionsMenu()
        {
            return new OpTreeListOptionsMenu();
        }

        protected override TreeListOptionsNavigation CreateOptionsNavigation()
        {
            return new OpTreeListOptionsNavigation();
        }

        protected override TreeListOptionsPrint CreateOptionsPrint()
        {
            return new OpTreeListOptionsPrint();
        }

        protected override TreeListOptionsSelection CreateOptionsSelection()
        {
            return new OpTreeListOptionsSelection(this);
        }

        protected override TreeListOptionsView CreateOptionsView()
        {
            return new OpTreeListOptionsView(this);
        }

        /// <summary>
        /// View info and handler are Op-specific too. OpTreeListHandler resolves through the alias
        /// at the top to the Priteno infrastructure type.
        /// </summary>
        protected override TreeListViewInfo CreateViewInfo()
        {
            return new OpTreeListViewInfo(this);
        }

        protected override OpTreeListBaseHandler CreateHandlerCore()
        {
            return new OpTreeListHandler(this);
        }

        protected override TreeListData CreateData()
        {
            // In server mode the data object is the virtual-data class, built around the same
            // helper that the adapter and key focusing use.
            if (this.ServerMode)
            {
                return new OpTreeListServerModeVirtualData(this, this.ServerModeVirtualDataHelper);
            }

            return base.CreateData();
        }

        protected virtual OpTreeListServerModeVirtualDataHelper CreateTreeListServerModeVirtualDataHelper()
        {
            return new OpTreeListServerModeVirtualDataHelper(this);
        }

        internal override SelectionManager CreateSelectionHelperCore()
        {
            // Once a server-mode adapter exists, selection is handled by a CheckSyncOperation
            // built from the behavior options' CheckMode and that adapter.
            if (this.serverModeDataAdapter != null)
            {
                return new CheckSyncOperation(this, this.OptionsBehavior.CheckMode, this.serverModeDataAdapter);
            }
            return base.CreateSelectionHelperCore();
        }

        protected internal override ITreeListDataAdapter CreateDataAdapter(object dataSource)
        {
            // Only an ITreeDataProvider source in server mode gets the server-mode adapter, which
            // is kept in serverModeDataAdapter for the other overrides. Any other source, or
            // server mode off, takes the base path and leaves the field unchanged.
            if (this.ServerMode && dataSource is ITreeDataProvider)
            {
                this.serverModeDataAdapter = new ServerModeTreeListAdapter(this, dataSource as ITreeDataProvider, this.ServerModeVirtualDataHelper);
                return this.serverModeDataAdapter;
            }

            return base.CreateDataAdapter(dataSource);
        }

        /// <summary>
        /// Returns the server-mode adapter to internal callers, or null when none has been created.
        /// </summary>
        internal ITreeListAdapter GetServerModeSource()
        {
            return this.serverModeDataAdapter;
        }

        /// <summary>The view info of the column's editor (the server-mode incremental search reads display texts through it).</summary>
        internal DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo GetViewInfo(DevExpress.XtraTreeList.Columns.TreeListColumn column)
        {
            return CreateColumnEditViewInfo(column);
        }

        protected OpTreeListServerModeVirtualDataHelper ServerModeVirtualDataHelper
        {
            get
            {
                // Returns null whenever ServerMode is off, even if a helper was created earlier.
                // SetCurrentItemByKey treats that null as the non-server-mode case.
                if (this.ServerMode)
                {
                    if (this.serverModeVirtualDataHelper == null)
                    {
                        this.serverModeVirtualDataHelper = this.CreateTreeListServerModeVirtualDataHelper();
                    }

                    return this.serverModeVirtualDataHelper;
                }

                return null;
            }
        }

        internal override int NodesCount
        {
            get
            {
                // With a server-mode adapter, NodesCount reports the adapter's top-level node
                // count, and UnfilteredNodesCount below reports its total node count.
                if (this.serverModeDataAdapter != null)
                {
                    return this.serverModeDataAdapter.GetTopLevelNodeCount();
                }
                else
                {
                    return base.NodesCount;
                }
            }
        }

        internal override int UnfilteredNodesCount
        {
            get
            {
                if (this.serverModeDataAdapter != null)
                {
                    return this.serverModeDataAdapter.GetNodeCount();
                }
                else
                {
                    return base.UnfilteredNodesCount;
                }
            }
        }

        protected internal override object GetNodeKey(TreeListNode node)
        {
            // Server-mode nodes carry their key on OpTreeListNode, so the key is read straight
            // from the node. Null nodes and filter nodes fall back to the base lookup, and any
            // other node type reaching this cast would fail.
            if ((this.serverModeDataAdapter != null) && (node != null) && !this.IsFilterNode(node))
            {
                return ((OpTreeListNode)node).Key;
            }
            else
            {
                return base.GetNodeKey(node);
            }
        }

        protected internal override TreeListNode FindNodeByKey(object key)
        {
            // A null key skips the adapter and goes to the base lookup.
            if ((this.serverModeDataAdapter != null) && (key != null))
            {
                return this.serverModeDataAdapter.FindNode(key);
            }
            else
            {
                return base.FindNodeByKey(key);
            }
        }

        /// <summary>
        /// Widens the last visible column when the columns do not fill the window, by calling the
        /// control's non-public ResizeColumn through reflection.
        /// </summary>
        public void ResizeLastColumn()
        {
            TreeListViewInfo viewInfo = this.ViewInfo;
            int columnPanelWidth = viewInfo.ViewRects.ColumnPanel.Width;
            int columnTotalWidth = viewInfo.ViewRects.ColumnTotalWidth;
            if (columnTotalWidth < viewInfo.ViewRects.Window.Width)
            {
                // Needs at least one visible column; with none, the index is -1 and the lookup
                // fails.
                TreeListColumn column = this.VisibleColumns[this.VisibleColumns.Count - 1];
                MethodInfo mi = this.GetType().GetMethod("ResizeColumn",
                    BindingFlags.Instance | BindingFlags.NonPublic);
                // The width passed is the panel width minus the total column width. For example, a
                // 600-pixel panel holding 520 pixels of columns passes 80, together with the
                // column's AbsoluteIndex and the panel width.
                int newColumnWidth = columnPanelWidth - columnTotalWidth;
                mi.Invoke(this, new Object[] { column.AbsoluteIndex, newColumnWidth, columnPanelWidth });
            }
        }

        int ITreeListViewer.TopVisibleNodeIndex
        {
            get { return TopVisibleNodeIndex; }
        }
    }
}
