/*
 * Shows the IBard24 file and folder tree as a dialog and hands the picked path back through
 * SelectedPath. On load the presenter's top-level items fill the tree; clicking a node's plus
 * button fetches that node's children once, through the presenter. Double-click and the Select
 * button share one handler: it resolves the focused node to a path, adding the typed file name in
 * ChooseDirectory mode, and closes with OK only when the path is non-empty. The event handlers are
 * attached in Initialize, not in the constructors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.Common;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.Logic.IBard24;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.IBard24.FileLookup;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.IBard24
{
    /// <summary>
    /// Widok służący prezentacji plików i katalogów systemu IBard24
    /// </summary>
    [View(ViewId.IBard24FileLookup)]
    public partial class IBard24FileLookupView : OpRibbonForm, IIBard24FileLookupView
    {
        #region Fields
        private readonly string rootFolderName;
        private readonly IBard24FileLookupPresenter presenter;
        private readonly FilePickerMode filePickerMode;
        #endregion

        #region C'tors
        /// <summary>
        /// Builds only the designer layout, with no presenter, root folder or mode set.
        /// </summary>
        public IBard24FileLookupView()
        {
            presenter = null;
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="context">Kontekst widoku</param>
        /// <param name="rootFolderName">Nazwa folderu głównego</param>
        /// <param name="mode">Tryb działania widoku</param>
        public IBard24FileLookupView(ViewContext context, string rootFolderName, FilePickerMode mode) : base(context)
        {
            // Must run first, because the lines below use uxBrowseQueue, which is created here.
            InitializeComponent();

            presenter = new IBard24FileLookupPresenter(this);
            this.rootFolderName = rootFolderName;
            filePickerMode = mode;

            PrintableControl = uxBrowseQueue;
            ExportableComponent = uxBrowseQueue;

            // Starts empty, so a dialog closed with Cancel leaves an empty path for the caller.
            SelectedPath = string.Empty;
        }
        #endregion

        #region Private methods
        private bool IsTryExisting(FilePickerMode mode)
        {
            return mode == FilePickerMode.OpenFile || mode == FilePickerMode.ChooseDirectory;
        }
        #endregion

        #region Protected methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadTree();
        }

        public override void Initialize()
        {
            base.Initialize();

            InitializeTreeEventHandlers();
        }

        private void InitializeTreeEventHandlers()
        {
            uxBrowseQueue.MouseDown += Tree_MouseDown;
            uxBrowseQueue.DoubleClick += Tree_OnDoubleClick;
            uxSelect.Click += Tree_OnDoubleClick;
            uxFileName.EditValueChanged += uxFileName_OnEditValueChanged;
        }

        private void uxFileName_OnEditValueChanged(object sender, EventArgs args)
        {
            // Only in ChooseDirectory mode does the Select button become read-only while the
            // file-name box is empty; other modes leave it as it is.
            if (filePickerMode != FilePickerMode.ChooseDirectory) return;

            uxSelect.ReadOnly = uxFileName.Text.IsNullOrEmpty();
        }
        #endregion

        #region Private methods
        private void LoadTree()
        {
            // TryExisting is true only in OpenFile mode and is passed through to the presenter.
            var list = presenter.GetItems(rootFolderName, TryExisting);
            LoadTreeLevel(list, null);
            // Expands the top-level nodes, so the root's direct children are visible at once.
            uxBrowseQueue.ExpandToLevel(0);
            uxBrowseQueue.BestFitColumns(true);
        }

        private void ReadSublist(TreeListNode node)
        {
            var result = presenter.GetItemsWithChildrenOf(node.Tag, TryExisting);
            LoadTreeLevel(result, node);
        }

        /// <summary>
        /// Appends items under parent. At top level (parent null), once an IsRoot item is appended,
        /// the items after it nest under it. For example, [Root, A, B] gives Root with children A
        /// and B.
        /// </summary>
        private void LoadTreeLevel(IList<IBard24ItemInfo> items, TreeListNode parent)
        {
            if (items == null) return;

            // Batches the appends so the tree is not redrawn once per node.
            uxBrowseQueue.BeginUnboundLoad();

            var current = parent;
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var node = uxBrowseQueue.AppendNode(new object[] { item.Description, item.Type }, current, item);

                // Every item that is not a file gets an expand button before its children are
                // read.
                node.HasChildren = (item.Type != IBard24ItemType.File);

                if (item.IsRoot && parent == null) current = node;
            }
            uxBrowseQueue.EndUnboundLoad();
        }

        private void Tree_MouseDown(object sender, MouseEventArgs e)
        {
            var tree = sender as TreeList;
            if (tree == null) return;

            var info = tree.CalcHitInfo(e.Location);

            // Poniższy warunek służy rozwinięciu węzła w sytuacji, gdy kliknięty został '+' (Plus)
            if (info.HitInfoType == HitInfoType.Button && info.Node != null && !info.Node.Expanded)
                TreeListNode_OnExpanding(info.Node);
        }

        /// <summary>
        /// Lazy load for one node. It is run only from the plus-button click in Tree_MouseDown, and
        /// only for a collapsed node.
        /// </summary>
        private void TreeListNode_OnExpanding(TreeListNode node)
        {
            if (node.Tag == null) return;

            var itemInfo = node.Tag as IBard24ItemInfo;
            if (itemInfo == null) return;

            // NeedToReadChildren is cleared after the first read, so expanding the node again does
            // not append its children a second time.
            if (!itemInfo.NeedToReadChildren) return;

            var originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            ReadSublist(node);
            itemInfo.NeedToReadChildren = false;
            Cursor.Current = originalCursor;
        }

        private void Tree_OnDoubleClick(object sender, EventArgs e)
        {
            // An empty path keeps the dialog open and puts focus back on the tree.
            if (String.IsNullOrEmpty(GetSelectedPath()))
                uxBrowseQueue.Focus();
            else
            {
                // IBard24FileLookup.GetSelectedPath returns SelectedPath only when it sees this OK
                // result.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected OpTreeListBase Tree
        {
            get { return uxBrowseQueue; }
        }

        private void Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            uxBrowseQueue.Focus();
            base.OnShown(e);

            // The file-name panel and the label depend on filePickerMode, so both are set up when
            // the form is first shown.
            ConfigureTextBoxControl();
            SetLabelText();
        }

        private void ConfigureTextBoxControl()
        {
            if (filePickerMode == FilePickerMode.ChooseDirectory)
            {
                // In ChooseDirectory mode the file name is required.
                uxFileNameValidationProvider.SetRequired(uxFileName, true);
                return;
            }

            // Every other mode hides the file-name panel and grows the tree by the panel's height
            // to fill the space.
            uxFileName.ReadOnly = true;
            var textBoxHeight = uxFileNamePanel.Height;
            uxFileNamePanel.Visible = false;
            uxBrowseQueue.Height += textBoxHeight;
        }

        private void SetLabelText()
        {
            // OpenFile mode shows the choose-file text; any other mode shows the choose-folder
            // text.
            uxChooseFileLabel.Text = TryExisting 
                ? Properties.Resources.Wybierz_plik
                : Properties.Resources.Wybierz_folder;
        }
        #endregion

        #region Private fields, properties
        private bool TryExisting
        {
            get { return filePickerMode == FilePickerMode.OpenFile; }
        }

        private string GetSelectedPath()
        {
            // The presenter turns the focused node's Tag into a path. In ChooseDirectory mode a
            // typed file name is then joined onto that folder path with IBard24Path.Combine.
            SelectedPath = presenter.ItemWasChoosen(uxBrowseQueue.FocusedNode.Tag, TryExisting);
            if (filePickerMode == FilePickerMode.ChooseDirectory && !uxFileName.Text.IsNullOrEmpty())
                SelectedPath = IBard24Path.Combine(SelectedPath, FileName);

            return SelectedPath;
        }
        #endregion

        #region IIBard24FileLookupView Members
        /// <summary>
        /// Rewritten on each Select or double-click; the caller reads it after the dialog closes.
        /// </summary>
        public string SelectedPath { get; private set; }

        public string FileName
        {
            get { return uxFileName.Text; }
            set { uxFileName.Text = value; }
        }
        #endregion
    }
}
