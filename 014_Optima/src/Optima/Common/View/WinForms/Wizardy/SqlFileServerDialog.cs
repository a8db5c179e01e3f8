/*
 * Lets the user browse drives, folders and files through a presenter and pick one file. The tree
 * runs in virtual mode: OnLoad hooks the tree events and sets a data source. After that, the first
 * child request is answered with logical drives, and later ones with the subfolders and files of
 * the expanded node. Focusing a node writes its full path to a label and its presenter-derived
 * name to a read-only text box, whose change toggles the OK button. Changing the filter clears the
 * root flag and refreshes, so the tree rebuilds from the drives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using Optima.Common.View.Application;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms.Wizardy
	{
	[ViewAttribute(ViewId.SqlFileServerDialog)]
	public partial class SqlFileServerDialog: OpForm, ISqlFileServerDialog, IComplexView
		{
		protected SqlFileServerPresenter presenter;
		private bool fRootNodesInitialized = false;
		private bool showNewFolderButton = false;
		private Environment.SpecialFolder rootFolder = Environment.SpecialFolder.Desktop;
		private string description;
		private string mDestinationFileName;
        /// <summary>
        /// Compares only the current process name with devenv, so any process with that name counts
        /// as design mode.
        /// </summary>
        public static bool IsInDesignMode()
        {
            if (Process.GetCurrentProcess().ProcessName == "devenv")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #region Constructors, Initialization

        public SqlFileServerDialog()
			{
			InitializeComponent();
			}

		/// <summary>
		/// Only this constructor creates the presenter, which Initialize, the title and the tree
		/// handlers use without a null check, so the dialog needs it at run time.
		/// </summary>
		public SqlFileServerDialog(ViewContext context)
			:
			base (context)
			{
			InitializeComponent();
			this.presenter = new SqlFileServerPresenter(this);
			}

		/// <summary>
		/// The setter passes the value on only when a presenter exists and casts it, so anything
		/// other than an ADODB.Connection or null throws. The getter returns a boxed false when
		/// there is no presenter.
		/// </summary>
		public object Connection
			{
			set
                {
				if (presenter != null)
                    {
					presenter.Connection = (ADODB.Connection)value;
					};
                }
            get
                {
                if (presenter != null)
                    {
                    return presenter.Connection;
                    };
                return false;
                }
			}

		/// <summary>
		/// Order matters here: the title needs the presenter's server name, and SelectedIndex is
		/// set to 1 before ChangeFilter is subscribed, so the initial filter choice doesn't reset
		/// the tree.
		/// </summary>
		public override void Initialize()
			{
			base.Initialize();

			EnvironmentSet_PageEvents();

			uxFilter.DataSource = presenter.GetFileFilterDataSource();
			uxFilter.SelectedIndex = 1;
			uxFilter.SelectedIndexChanged += new EventHandler(ChangeFilter);

			uxText_SelectedFile.ReadOnly = true;
            button_Ok.Click += new EventHandler(AcceptValue);
			uxText_SelectedFile.EditValueChanged += new EventHandler(SetStatusValue);
            uxLabel_SelectedFileValue.Text =
			uxText_SelectedFile.Text = "";
            }

		/// <summary>
		/// Clearing the flag makes the next child request, which the refresh triggers, answer with
		/// the drives again, rebuilding the tree under the new filter.
		/// </summary>
		void ChangeFilter(object sender, EventArgs e)
            {
			fRootNodesInitialized = false;
            treeList.RefreshDataSource();
            treeList.Refresh();
            }

        /// <summary>
        /// Index of the chosen entry in the filter list filled from the presenter.
        /// </summary>
        public Int32 FileFilterIndex
            {
            get
                {
                return uxFilter.SelectedIndex;
                }
            }

		#endregion

        #region CancelDialog, AcceptValue, SetStatusValue, EnvironmentSet_Page

		private void AcceptValue(object sender, EventArgs e)
			{
			DialogResult = DialogResult.OK;
			this.Close();
			}

		/// <summary>
		/// OK stays read-only while the name is empty or only whitespace; for example, two spaces
		/// trim to empty and block it.
		/// </summary>
		private void SetStatusValue(object sender, EventArgs e)
			{
			button_Ok.ReadOnly = ( uxText_SelectedFile.Text.Trim() == String.Empty );
			}

		private void EnvironmentSet_PageEvents()
			{
			this.Text = String.Format(Optima.Common.View.WinForms.Properties.Wizardy.PlikiNaSerwerze, presenter.ServerName);
			}

		#endregion

        #region Treelist events

        protected override void OnLoad(EventArgs e)
			{
			base.OnLoad(e);

			TreeListColumn column0 = new TreeListColumn();
			column0.Caption = "";
			column0.VisibleIndex = 0;
			treeList.OptionsBehavior.Editable = false;
			treeList.Columns.Add(column0);

			treeList.VirtualTreeGetChildNodes +=
				new VirtualTreeGetChildNodesEventHandler(
						VirtualTreeChildNodesEventHandler
						);

			treeList.VirtualTreeGetCellValue +=
				new VirtualTreeGetCellValueEventHandler(
						VirtualTreeCellValueEventHandler
						);

			treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(treeList_FocusedNodeChanged);

			// Assigning a data source makes the tree start calling the handlers attached above, so
			// this step comes last.
			treeList.DataSource = new Object();
			}

		/// <summary>
		/// A file node yields its full name. A directory yields the directory joined with the
		/// file-name part of DestinationFileName, or nothing if that is unset; for example, C:\Data
		/// and D:\x\backup.bak give C:\Data\backup.bak. A plain string node is used as the path
		/// itself. An empty path or name leaves the label or text box unchanged, so the previous
		/// pick stays shown.
		/// </summary>
		void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
            {
			if (e != null)
                {
				if (e.Node != null)
                    {
						Object userData = ((object)treeList.GetDataRecordByNode(e.Node));

                        if (userData != null)
                            {
							Object data = userData;
							DirectoryItemClass directoryItem = (data as DirectoryItemClass);
							String name = "";
							String filename = "";

							if (directoryItem != null)
                                {
								if (directoryItem.ItemType == DirectoryItemClass.ItemTypeEnum.FILE)
                                    {
									filename = directoryItem.FullFileName;
                                    }
								else
								if (directoryItem.ItemType == DirectoryItemClass.ItemTypeEnum.DIRECTORY)
                                    {
									if (DestinationFileName != null && DestinationFileName != String.Empty)
                                        {
										filename = System.IO.Path.Combine(directoryItem.FullFileName, System.IO.Path.GetFileName(DestinationFileName));
                                        }
                                    }
                                else
                                    {
									filename = "";
                                    }
                                }
							else
                                {
								filename = (string)data;
                                }

							name = presenter.FileName(filename);

							if (filename != String.Empty)
								uxLabel_SelectedFileValue.Text = filename;

							if (name != String.Empty)
								uxText_SelectedFile.Text = name;
                            }
                    }
                }
            }
        #endregion

        #region VirtualTreeEventHandlers

        /// <summary>
        /// Node text is the item's own name or path, or, for a string node, the presenter's file
        /// name of it.
        /// </summary>
        private void VirtualTreeCellValueEventHandler(Object sender, VirtualTreeGetCellValueInfo e)
            {
			DirectoryItemClass userData = e.Node as DirectoryItemClass;
			if (userData != null)
				{
				e.CellData = userData.GetFileNameOrPath();
				}
			else
				{
				e.CellData = presenter.FileName((string)e.Node);
				}
            }

		/// <summary>
		/// Answers by the flag rather than by the node: while fRootNodesInitialized is false,
		/// whichever node is asked for gets the logical drives as children.
		/// </summary>
		private void VirtualTreeChildNodesEventHandler(Object sender, VirtualTreeGetChildNodesInfo e)
            {
            treeList.Cursor = Cursors.WaitCursor;

            if (!fRootNodesInitialized)
                {
                Object[] dirs;
                dirs = presenter.ToDirectoryItemClass(presenter.GetLogicalDrives(), DirectoryItemClass.ItemTypeEnum.DIRECTORY);

                e.Children = ((System.Collections.IList)(dirs));
                fRootNodesInitialized = true;
                }
            else
                {
				try
                    {
					String fileName = "";

					DirectoryItemClass item = (e.Node as DirectoryItemClass);

					if (item != null)
						fileName = item.FullFileName;
					else
						fileName = presenter.FileName((string)e.Node);

					// Only directory items, and string nodes naming an existing directory, are
					// expanded; files and other items get no children.
					if (
						(item != null 
							&&
						item.ItemType == DirectoryItemClass.ItemTypeEnum.DIRECTORY)
                          ||
						(item == null 
							&& 
						System.IO.Directory.Exists(fileName))
						)
						{
						Object[] dirs;
						Object[] files;
                   
						dirs = presenter.ToDirectoryItemClass(presenter.GetDirectories(fileName), DirectoryItemClass.ItemTypeEnum.DIRECTORY);
						files = presenter.ToDirectoryItemClass(presenter.GetFiles(fileName), DirectoryItemClass.ItemTypeEnum.FILE);

						// Directories come first, then files: 2 directories and 3 files give a
						// 5-slot array with the files in slots 2 to 4.
						Object[] children = new DirectoryItemClass[dirs.Length + files.Length];
						dirs.CopyTo(children, 0);
						files.CopyTo(children, dirs.Length);

						e.Children = children;
						}
					else
						{
						e.Children = new Object[0];
						}
                    }
  					catch
                        {
						// Any failure while listing, such as a folder that can't be read, leaves
						// the node with no children instead of propagating.
						e.Children = new Object[0];
                        }
                }
            // Restores the cursor that was set to waiting at the top of the handler.
            treeList.Cursor = Cursors.Default;
            }

        #endregion

        #region DialogBoxCommonParameters

		[Browsable(true)]
		[Localizable(false)]
        [DefaultValue(true)]
		public Boolean ShowNewFolderButton
            {
            get
                {
                return showNewFolderButton;
                }
            set
                {
				showNewFolderButton = value;
                }
            }

        [Localizable(true)]
        [DefaultValue("")]
        [Browsable(true)]
        public String SelectedPath
            {
            // Returns the full path last shown in the label by the focus handler.
            get
                {
                return uxLabel_SelectedFileValue.Text;
                }
            set
                {
                }
            }

        [DefaultValue(Environment.SpecialFolder.Desktop)]
		[Browsable(true)]
		[Localizable(false)]
		public Environment.SpecialFolder RootFolder
            {
            get
                {
                return rootFolder;
                }
            set
                {
				rootFolder = value;
                }
            }

        [Localizable(true)]
        [DefaultValue("")]
        [Browsable(true)]
        public String Description
            {
            get
                {
                return description;
                }
            set
                {
                description = value;
                }
            }

        #endregion

        #region Extended properties

        public void Reset()
            {
            }

        protected Boolean RunDialog(IntPtr hWndOwner)
            {
			return true;
            }

		/// <summary>
		/// Supplies the file name joined to a focused directory; only its name part is kept.
		/// </summary>
		public String DestinationFileName
            {
            get
                {
                return mDestinationFileName;
                }
            set
                {
				mDestinationFileName = value;
                }
            }

        #endregion

        #region IView

        event EventHandler IView.Load
            {
            add
                {
                this.Load += value;
                }
            remove
                {
                this.Load -= value;
                }
            }

        Boolean IView.Visible
            {
            get
                {
                return base.Visible;
                }
            }

        void IView.Close()
            {
            base.Close();
            }

        #endregion
        }
    }
