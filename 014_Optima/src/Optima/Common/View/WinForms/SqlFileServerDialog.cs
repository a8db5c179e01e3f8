/*
 * Lets the user browse drives, folders and files supplied by a presenter and pick one file,
 * showing its full path and bare name. The context constructor creates the presenter. Initialize
 * then sets the title and fills the filter list, and OnLoad wires a one-column virtual tree whose
 * DataSource assignment starts loading. The initLoad flag makes the first child-node request
 * return the logical drives, and later requests list a folder's subfolders followed by its files.
 * Changing the filter clears the flag so the tree rebuilds from the drives. Focusing a node writes
 * the full path to a label and the bare name to a read-only text box, and that box's text decides
 * whether OK can be used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Properties;
using ADODB;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using System.ServiceModel;

using Wizardy = Priteno.Common.View.WinForms.Properties.Wizardy;
namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// ISqlFileServerDialog, implementacja
    /// </summary>
    [View(ViewId.SqlFileServerDialog)]
    public partial class SqlFileServerDialog : OpForm, ISqlFileServerDialog
    {
        #region GLOBAL DATA

        /// <summary>
        /// Created only by the context constructor. Initialize and the tree handlers dereference
        /// it, so they need that constructor.
        /// </summary>
        protected SqlFileServerPresenter presenter;
        /// <summary>
        /// False means the next child-node request is for the tree root and must be answered with
        /// the logical drives. It is set true after that answer and cleared again when the filter
        /// changes.
        /// </summary>
        private bool initLoad;

        #endregion

        #region METHODS
        /// <summary>
        /// Konstruktor klasy 
        /// </summary>
        public SqlFileServerDialog()
            : base()
        {
            // No presenter is created here, so Connection writes are dropped, and Initialize would
            // fail when InitLayout reads presenter.ServerName.
            presenter = null;
            initLoad = false;
            InitializeComponent();
        }


        public SqlFileServerDialog(
            ViewContext context)
            : base(context)
        {
            presenter = null;
            initLoad = false;
            InitializeComponent();

            // The presenter is handed this view only after InitializeComponent has created the
            // controls.
            presenter = new SqlFileServerPresenter(this);
        }

        /// <summary>
        /// Połączenie z bazą danych
        /// </summary>
        public object Connection
        {
            get
            {
                return (presenter != null) ? (object)presenter.Connection : false;
            }
            set
            {
                // The value is cast to ADODB.Connection, so any other type throws
                // InvalidCastException; without a presenter the value is silently dropped.
                if (presenter != null)
                    presenter.Connection = (ADODB.Connection)value;
            }
        }

        /// <summary>
        /// Wykonuje akcje post-creacyjne
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Needs the presenter, since the title is built from its ServerName.
            InitLayout();

            uxFilter.DataSource = presenter.GetFileFilterDataSource();
            // Index 1 is chosen before the SelectedIndexChanged handler is attached, so this
            // initial choice neither resets initLoad nor refreshes the tree.
            uxFilter.SelectedIndex = 1;

            uxFilter.SelectedIndexChanged += new EventHandler(EH_uxFilter_SelectedIndexChanged);
            // Read-only so the name can only come from focusing a tree node.
            uxText_SelectedFile.ReadOnly = true;
            button_Ok.Click += new EventHandler(EH_button_Ok_client_Click);
            uxText_SelectedFile.EditValueChanged += new EventHandler(EH_uxText_SelectedFile_EditValueChanged);

            // Both start blank; the EditValueChanged handler attached above ties OK's read-only
            // state to this text box.
            uxLabel_SelectedFileValue.Text = uxText_SelectedFile.Text = "";
        }
        private void EH_uxFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the flag makes the reload triggered by RefreshDataSource start again from
            // the drives, so the tree is rebuilt from its root under the new filter.
            this.initLoad = false;
            this.treeList.RefreshDataSource();
            this.treeList.Refresh();
        }

        public int FileFilterIndex
        {
            get
            {
                // Read live from the drop-down, so it reflects the user's latest choice rather
                // than a stored copy.
                return uxFilter.SelectedIndex;
            }
        }

        /// <summary>
        /// Cancel needs no handler because the designer gives button_cancel DialogResult.Cancel and
        /// makes it the CancelButton; OK sets its result itself before closing.
        /// </summary>
        private void EH_button_Ok_client_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Blank or whitespace-only text, for example "  " which trims to "", makes OK read-only;
        /// any real name makes it usable again.
        /// </summary>
        private void EH_uxText_SelectedFile_EditValueChanged(object sender, EventArgs e)
        {
            // ustalenie pola przycisku Ok
            this.button_Ok.ReadOnly = (uxText_SelectedFile.Text.Trim() == string.Empty);
        }

        /// <summary>
        /// Fills the Wizardy format string with the presenter's server name to form the window
        /// title.
        /// </summary>
        private void InitLayout()
        {
            // okno SERWERA SQL
            this.Text = string.Format(Wizardy.PlikiNaSerwerze,
            presenter.ServerName);
        }

        /// <summary>
        /// Zdarzenie wywoływane podczas ładowania formatki
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A single caption-less column shows the name that EH_VirtualTreeGetCellValue returns
            // for each node.
            TreeListColumn newColumn = new TreeListColumn();
            newColumn.Caption = "";
            newColumn.VisibleIndex = 0;

            // Not editable, so clicks only move focus and drive EH_treeList_FocusedNodeChanged.
            treeList.OptionsBehavior.Editable = false;
            treeList.Columns.Add(newColumn);

            treeList.VirtualTreeGetChildNodes += new DevExpress.XtraTreeList.VirtualTreeGetChildNodesEventHandler(EH_VirtualTreeGetChildNodes);
            treeList.VirtualTreeGetCellValue += new DevExpress.XtraTreeList.VirtualTreeGetCellValueEventHandler(EH_VirtualTreeGetCellValue);
            treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(EH_treeList_FocusedNodeChanged);
            // The handlers are attached before this line because giving the tree a non-null
            // DataSource starts virtual loading. The object itself carries no data; the root
            // children come from the drives branch of EH_VirtualTreeGetChildNodes.
            treeList.DataSource = new object();
        }

        private void EH_treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e != null && e.Node != null)
            {
                object data = treeList.GetDataRecordByNode(e.Node);
                if (data != null)
                {

                    object obj = data; // DATARECORD
                    // The "as" cast yields null for records that are not DirectoryItemClass. Those
                    // go to the string branch, where they are cast to string as a drive path.
                    DirectoryItemClass itemType = ((obj) as DirectoryItemClass); // TYP OBIEKTU

                    string newPath = "";        // NAZWA PLIKU
                    string selFile = "";        // BIEZACA SCIEZKA + NAZWA PLIKU

                    // plik
                    if (itemType != null)
                    {
                        if (itemType.ItemType == DirectoryItemClass.ItemTypeEnum.File)
                            selFile = itemType.FullFileName;

                        // katalog
                        else if (itemType.ItemType == DirectoryItemClass.ItemTypeEnum.Directory)
                        {
                            // For a folder, the proposed path keeps the destination's file name.
                            // Focusing C:\Data with DestinationFileName "D:\Old\backup.bak" gives
                            // C:\Data\backup.bak. With no destination name, selFile stays "" and
                            // the label and text box keep their previous values.
                            if (DestinationFileName != null && DestinationFileName != string.Empty)
                            {
                                selFile = System.IO.Path.Combine(itemType.FullFileName, System.IO.Path.GetFileName(DestinationFileName));
                            }
                        }
                        else
                            selFile = "";
                    }
                    // gałąź - dysk
                    else
                        selFile = (string)obj;

                    // nazwa tylko pliku
                    newPath = presenter.FileName(selFile);

                    // biezaca sciezka + nazwa pliku
                    if (selFile != string.Empty)
                        uxLabel_SelectedFileValue.Text = selFile;
                    // sama nazwa bez sciezki
                    if (newPath != string.Empty)
                        uxText_SelectedFile.Text = newPath;
                }
            }
        }

        private bool IsSelectable(System.IO.DirectoryInfo di)
        {
            return ((di.Attributes & System.IO.FileAttributes.Directory) == 0);
        }


        private void EH_VirtualTreeGetCellValue(object sender, DevExpress.XtraTreeList.VirtualTreeGetCellValueInfo e)
        {
            // Supplies the single column's text: a DirectoryItemClass shows GetFileNameOrPath, and
            // a string node shows the presenter's FileName of it.
            DirectoryItemClass di = e.Node as DirectoryItemClass;

            if (di != null)
                e.CellData = di.GetFileNameOrPath();
            else
                e.CellData = presenter.FileName((string)e.Node);
        }


        private void EH_VirtualTreeGetChildNodes(object sender, DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo e)
        {
            // Shows a wait cursor while the presenter lists drives, folders or files.
            treeList.Cursor = Cursors.WaitCursor;
            object[] items, dirs;

            // The first request, whatever node it names, is answered with the logical drives
            // wrapped as directory items.
            if (!initLoad)
            {
                // get dany
                dirs = presenter.ToDirectoryItemClass(presenter.GetLogicalDrives(), DirectoryItemClass.ItemTypeEnum.Directory);
                items = dirs;
                e.Children = items;
                initLoad = true;
            }
            else
            {
                // Any exception from the presenter or the path checks leaves the node with no
                // children instead of propagating to the tree.
                try
                {
                    string path = "";
                    DirectoryItemClass di = e.Node as DirectoryItemClass;

                    if (di != null)
                        path = di.FullFileName;
                    else
                        path = presenter.FileName((string)e.Node);

                    // A DirectoryItemClass is expanded according to its ItemType. A string node
                    // counts as a folder only if System.IO.Directory.Exists finds that path on
                    // this machine. Anything else gets an empty child list.
                    if ((di != null && di.ItemType == DirectoryItemClass.ItemTypeEnum.Directory) || (di == null && System.IO.Directory.Exists(path)))
                    {
                        dirs = presenter.ToDirectoryItemClass(presenter.GetDirectories(path), DirectoryItemClass.ItemTypeEnum.Directory);
                        var files = presenter.ToDirectoryItemClass(presenter.GetFiles(path), DirectoryItemClass.ItemTypeEnum.File);
                        // Folders come first, then files. For example, 3 folders and 2 files give
                        // a 5-element array with the files at indices 3 and 4.
                        var items2 = new DirectoryItemClass[dirs.Length + files.Length];

                        dirs.CopyTo(items2, 0);
                        files.CopyTo(items2, dirs.Length);

                        e.Children = items2;
                    }
                    else
                        e.Children = new object[] { };
                }
                catch { e.Children = new object[] { }; }
            }

            // Restores the normal cursor once the children are assigned.
            treeList.Cursor = Cursors.Default;
        }

        #region ShowNewFolderButton

        private bool showNewFolderButton;

        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.DefaultValue(true),
        System.ComponentModel.Localizable(false),
        ]
        public bool ShowNewFolderButton
        {
            get { return showNewFolderButton; }
            set { showNewFolderButton = value; }
        }

        #endregion

        #region SelectedPath

        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Localizable(true),
        ]
        public string SelectedPath
        {
            get
            {
                // Returns the label text: the full path set by the focus handler, or "" until a
                // node yields a path.
                return uxLabel_SelectedFileValue.Text;
            }
            set
            {
            }
        }

        #endregion

        #region RootFolder

        private Environment.SpecialFolder rootFolder = Environment.SpecialFolder.Desktop;

        [
        System.ComponentModel.DefaultValue(Environment.SpecialFolder.Desktop),
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Localizable(false),
        ]
        public Environment.SpecialFolder RootFolder
        {
            get { return rootFolder; }
            set { rootFolder = value; }
        }

        #endregion

        #region Description

        private string description;

        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Localizable(true),
        ]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        #endregion

        public void Reset()
        {
        }


        protected bool RunDialog(IntPtr hWndOwner)
        {
            return (true);
        }


        /// <summary>
        /// Only its file-name part is used, appended to a focused folder by the focus handler; null
        /// or empty leaves folder focus without a proposed path.
        /// </summary>
        private string destinationFileName;
        public string DestinationFileName
        {
            get { return destinationFileName; }
            set { destinationFileName = value; }
        }
        #endregion
    }
}
