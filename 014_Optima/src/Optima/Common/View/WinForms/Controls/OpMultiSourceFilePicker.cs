using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using Optima.Common.View.Common;
using Optima.Common.View.IBard24.Interfaces;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Hooks;
using Optima.Common.View.WinForms.IBard24;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Logic.IBard24;
using Optima.Common.Helpers;
using System.IO;
using RDPFileLib;
using CDNBase;
using Optima.Common.Logic.Asp;

using IInnerControlHost = InnerControls.IInnerControlHost;
using OpPopupContainer = Priteno.Common.View.WinForms.Controls.OpPopupContainer;
using HaMagFilePickerResources = Priteno.Common.View.WinForms.ViewResources.HaMagFilePickerResources;
using OpPopupButton = Priteno.Common.View.WinForms.Controls.OpPopupButton;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Shown in the toolbox and edited through OpMultiSourceFilePickerDesigner; the implemented
    /// interfaces expose the inner editor's value, error text, read-only state and tooltips to the
    /// hosting form, and let the settings framework save and restore the chosen source and path.
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(OpMultiSourceFilePickerDesigner))]
    public class OpMultiSourceFilePicker : OpUserControl, IReadOnlySupport, IEditValueControl, IEditValueView, INamedValue, IInnerControlHost, IErrorControl, IPersistDefaultSettings
    {
        /// <summary>
        /// Keys into the inherited Events list: each event's add and remove accessors and its
        /// matching On... method use the same key and the same delegate type, so a handler is
        /// stored only when one is attached and a mismatch between the two would make the cast
        /// return null and silently skip the handlers.
        /// </summary>
        private static readonly object ModeChangedEvent = new object();
        private static readonly object FileStorageSourceModeChangedEvent = new object();
        private static readonly object SelectedPathChangedEvent = new object();
        private static readonly object DialogShowingEvent = new object();
        private static readonly object ReadOnlyChangedEvent = new object();
        private static readonly object EditValueChangedEvent = new object();
        private static readonly object AfterEditValueChangedEvent = new object();

        private bool _allowDropDown;
        private FilePickerMode _mode;
        /// <summary>
        /// Holds an OpenFileDialog, SaveFileDialog or FolderBrowserDialog matching _mode, replaced
        /// by OnModeChanged; it stays null until the first mode change or EndInit, and
        /// ResetFileTypes must not reach it before then.
        /// </summary>
        private CommonDialog _fileDialog;
        /// <summary>
        /// True between BeginInit and EndInit; while set, ResetFileTypes does nothing and a change
        /// of the source radio group is ignored, so designer property sets in any order cannot push
        /// options into a dialog that belongs to an earlier Mode.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Set by ShowDialog around the assignment of a local dialog's result to SelectedPath:
        /// while true, the SelectedPath setter skips ResetFileTypes and OnEditValueChanged raises
        /// SelectedPathChanged for that assignment.
        /// </summary>
        private bool _selectedPathChanged;
        private readonly FilePickerItemCollection _defaultItems;
        private bool _showOnlyLastPathPart;
        private bool buttonChangeOnly;
        private bool readOnly;
        /// <summary>
        /// Readonly and set to true in the constructor, so EndInit always builds the dialog and
        /// fills it once loading ends.
        /// </summary>
        private readonly bool initializeFileTypesOnSwitchMode;

        private bool hidePathEditor;
        private bool openButtonOnly;

        private string defaultExt;

        private OpPopupContainer uxFilePopupContainer;
        private OpSublistGrid uxDefaultFilesGrid;
        private OpGridSublistView uxDefaultFilesGridView;
        private OpGridColumn uxNameColumn;
        private OpGridColumn uxDescriptionColumn;

        /// <summary>
        /// Paths read by LoadDefaultSettings, one per source. GetInitialPath uses the one for the
        /// current source when SelectedPath and InitialDirectory are both empty, and
        /// localAspPathMode0 and iBard24AspPathMode0 fall back on them when no path was recorded by
        /// a source switch.
        /// </summary>
        private string storedIBard24Path;
        private string storedLocalPath;

        /// <summary>
        /// Created whenever AspMode or UseDataFromTerminalClient is successfully turned on and
        /// never cleared when they are turned off; the client-side dialog and DirectoryExistsAsp
        /// test it for null, so without it the dialog returns an empty path and no client folder
        /// counts as existing.
        /// </summary>
        private RDPFile rdpFile;
        private bool asp;

        private System.ComponentModel.IContainer components;
        private OpButton uxOpenButton;
        internal OpPopupButton uxFilePath;
        private OpRadioGroup uxFileStorageGroup;
        private OpRadioGroupItem uxLocalDisk;
        private OpRadioGroupItem uxIBard24;
        private KeyboardHookComponent keyboardHook;

        /// <summary>
        /// Each flag remembers whether its preset property was last set to true; only
        /// dokHaMagFilter is read again, by GetFilterIndex, to pick the filter entry from the
        /// extension of SelectedPath.
        /// </summary>
        private bool cdnFilter;
        private bool txtFilter;
        private bool xmlFilter;
        private bool excelFilter;
        private bool officeFilter;
        private bool dokHaMagFilter;

        /// <summary>
        /// Cached by MainParentForm after the first successful lookup; the remote lookup, the
        /// remote starter and IBard24Support all receive this form.
        /// </summary>
        private OpForm parentForm;

        /// <summary>
        /// Created on first read of IBard24Support with the form found at that moment, and reused
        /// afterwards.
        /// </summary>
        private IBard24WinFormsSupport _iBard24Support;

        protected override System.Windows.Forms.Padding DefaultMargin
        {
            get { return new System.Windows.Forms.Padding(2, 0, 0, 0); }
        }

        /// <summary>
        /// Zmiana trybu pracy
        /// </summary>
        [Description("Zmiana trybu pracy")]
        [Category("Picker Behavior")]
        public event EventHandler<EventArgs> ModeChanged
        {
            // Handlers are kept in the shared Events list under ModeChangedEvent;
            // OnModeChanged(EventArgs) reads them back as EventHandler<EventArgs>, so the two must
            // stay in step.
            add { Events.AddHandler(ModeChangedEvent, value); }
            remove { Events.RemoveHandler(ModeChangedEvent, value); }
        }

        private void OnModeChanged(EventArgs e)
        {
            var handler = Events[ModeChangedEvent] as EventHandler<EventArgs>;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Zmiana źródła importu pracy
        /// </summary>
        [Description("Zmiana źródła importu pracy")]
        [Category("Picker Behavior")]
        public event EventHandler<EventArgs> FileStorageSourceModeChanged
        {
            add { Events.AddHandler(FileStorageSourceModeChangedEvent, value); }
            remove { Events.RemoveHandler(FileStorageSourceModeChangedEvent, value); }
        }

        /// <summary>
        /// Zmiana wybranej ścieżki
        /// </summary>
        [Description("Zmiana wybranej ścieżki")]
        [Category("Picker Behavior")]
        public event EventHandler<SelectedPathChangedEventArgs> SelectedPathChanged
        {
            add { Events.AddHandler(SelectedPathChangedEvent, value); }
            remove { Events.RemoveHandler(SelectedPathChangedEvent, value); }
        }

        /// <summary>
        /// Zmiana wybranej ścieżki
        /// </summary>
        [Description("Zmiana wybranej ścieżki")]
        [Category("Picker Behavior")]
        public event CancelEventHandler DialogShowing
        {
            // Raised by ShowDialog before any dialog opens, for the local source and both remote
            // ones; a handler that sets Cancel skips every dialog, leaves the path unchanged and
            // makes ShowDialog return true.
            add { Events.AddHandler(DialogShowingEvent, value); }
            remove { Events.RemoveHandler(DialogShowingEvent, value); }
        }

        /// <summary>
        /// Unchecked casts of _fileDialog, used where _mode selects the matching dialog type; each
        /// throws InvalidCastException if the stored dialog is of another type, and returns null
        /// before any dialog exists.
        /// </summary>
        private OpenFileDialog OpenFileDialog
        {
            get { return (OpenFileDialog)_fileDialog; }
        }

        private SaveFileDialog SaveFileDialog
        {
            get { return (SaveFileDialog)_fileDialog; }
        }

        private FolderBrowserDialog FolderBrowserDialog
        {
            get { return (FolderBrowserDialog)_fileDialog; }
        }

        /// <summary>
        /// When false, ValidatePath returns true at once with an empty error text, which turns off
        /// both the syntax and the existence checks for the local and ASP paths; remote paths in
        /// IBard24Mode are not affected by it.
        /// </summary>
        private bool validateSelectedPath = true;

        public bool ValidateSelectedPath
        {
            get { return this.validateSelectedPath; }
            set { this.validateSelectedPath = value; }
        }

        /// <summary>
        /// Czy ma być przeprowadzona walidacja istnienia ścieżki.
        /// </summary>
        [Category("Picker Behavior")]
        [Description("Czy ma być przeprowadzona walidacja istnienia ścieżki.")]
        [DefaultValue(PathValidation.True)]
        public PathValidation ValidatePathExists
        {
            // Read only through ValidatePathExistsCore: True checks existence on every validation,
            // TrueIgnoreSettings checks it except while LoadDefaultSettings validates a stored
            // path, and any other value never checks it. The constructor sets TrueIgnoreSettings.
            get;
            set;
        }

        private InvalidPathAction _invalidPathAction;

        /// <summary>
        /// Akcja gdy wybrano niepoprawną ścieżkę, jest stosowana jedynie gdy ValidatePathExists jest True.
        /// </summary>
        [Description("Akcja gdy wybrano niepoprawną ścieżkę, jest stosowana jedynie gdy ValidatePathExists jest True.")]
        [DefaultValue(InvalidPathAction.Default)]
        [Category("Picker Behavior")]
        public InvalidPathAction InvalidPathAction
        {
            get
            {
                return _invalidPathAction;
            }
            set
            {
                // CreateDirectory is refused while Mode is OpenFile and the previous value then
                // stays; because the test uses Mode at the moment of the set, the order in which
                // Mode and this property are assigned decides whether CreateDirectory is kept.
                if (value != InvalidPathAction.CreateDirectory || Mode != FilePickerMode.OpenFile)
                    _invalidPathAction = value;
            }
        }

        InvalidPathAction InvalidPathActionResolved
        {
            get
            {
                // Default resolves by mode: ShowDialog for OpenFile (as OpFilePicker), CreateDirectory for every other
                // mode.
                return _invalidPathAction != InvalidPathAction.Default
                    ? _invalidPathAction
                    : (Mode == FilePickerMode.OpenFile ? InvalidPathAction.ShowDialog : InvalidPathAction.CreateDirectory);
            }
        }

        /// <summary>
        /// Konstruktor kontrolki.
        /// </summary>
        public OpMultiSourceFilePicker()
        {
            // The fields below are written directly rather than through their setters, so no
            // ResetFileTypes call runs while _fileDialog is still null; the dialog is created
            // later by the first mode change or by EndInit.
            this.InitializeComponent();
            _allowDropDown = false;
            _fileDialog = null;
            _isLoading = false;
            _selectedPathChanged = false;
            _defaultItems = new FilePickerItemCollection();
            _showOnlyLastPathPart = false;
            this.buttonChangeOnly = false;
            this.readOnly = false;
            this.hidePathEditor = false;
            this.openButtonOnly = false;
            this.ValidateSelectedPath = true;
            this.title = string.Empty;
            this.addExtension = true;
            // Default is resolved per mode by CheckFileExistsResolved each time the dialog is
            // filled, so a later Mode change also changes the effective value.
            this.checkFileExists = DefaultBoolean.Default;
            this.checkPathExists = true;
            this.defaultExt = string.Empty;
            this.dereferenceLinks = true;
            this.filter = string.Empty;
            this.filterIndex = 1;
            this.restoreDirectory = true;
            this.showHelp = false;
            this.supportMultiDottedExtensions = false;
            this.validateNames = true;
            this.initialDirectory = string.Empty;
            this.createPrompt = false;
            this.overwritePrompt = true;
            this.readOnlyChecked = false;
            this.showReadOnly = false;
            this.showNewFolderButton = true;
            this.rootFolder = Environment.SpecialFolder.Desktop;
            this.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.PersistenceMode = ControlSettingPersistenceMode.Always;
            this.ValidatePathExists = PathValidation.TrueIgnoreSettings;
            this.DefaultPath = string.Empty;
            // Goes through the setter, which only clears asp here; rdpFile stays null until an ASP
            // mode is turned on.
            this.AspMode = false;
            this.initializeFileTypesOnSwitchMode = true;
        }

        /// <summary>
        /// Metoda powodująca inicjalizację kontrolki (przypisanie wszystkich potrzebnych eventów).
        /// </summary>
        public override void Initialize()
        {
            // The editor and source group change events are attached here rather than in
            // InitializeComponent, so value changes made before Initialize runs raise none of this
            // control's change events and start no remote source.
            this.uxFilePath.EditValueChanged += uxFilePath_EditValueChanged;
            this.uxFilePath.AfterEditValueChanged += uxFilePath_AfterEditValueChanged;
            uxFileStorageGroup.AfterEditValueChanged += uxFileStorageGroup_AfterEditValueChanged;

            // base.Initialize is called from inside InitializeDragAndDrop, so both the base setup
            // and the drag handlers depend on this call.
            InitializeDragAndDrop();

            // When the remote store is not installed its radio item is disabled;
            // uxFileStorageGroup_AfterEditValueChanged also sets the group back to 0 if that item
            // is chosen anyway.
            if (!Optima.Common.Logic.IBard24.IBard24.IsInstalled)
                uxIBard24.Enabled = false;
        }

        /// <summary>
        /// Możliwość ukrycia przycisków wyboru źródła.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("Możliwość ukrycia przycisków wyboru źródła")]
        public bool FileStorageGroupVisible
        {
            set
            {
                // The property has no getter. Hiding the group first resets it to 0, so a hidden
                // picker works on the local source until SelectedPath receives a path with the
                // remote prefix, which set_SelectedPath_WithRightPath switches the group back to 1
                // for.
                if (value == true)
                {
                    uxFileStorageGroup.Visible = true;
                }
                else
                {
                    uxFileStorageGroup.EditValue = 0;
                    uxFileStorageGroup.Visible = false;
                }
            }
        }

        /// <summary>
        /// Możliwość wyboru tylko przez przycisk.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Możliwość wyboru tylko przez przycisk.")]
        public bool ButtonChangeOnly
        {
            get
            {
                return buttonChangeOnly;
            }
            set
            {
                if (buttonChangeOnly != value)
                {
                    buttonChangeOnly = value;
                    // The editor's read-only state is recomputed from both flags, so clearing this
                    // one leaves the editor locked while ReadOnly is still true.
                    SetPathEditState();
                }
            }
        }

        /// <summary>
        /// Możliwość ukrycia edytora ścieżki.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Możliwość ukrycia edytora ścieżki.")]
        public bool HidePathEditor
        {
            get
            {
                return hidePathEditor;
            }
            set
            {
                if (hidePathEditor != value)
                {
                    hidePathEditor = value;
                    // Only the editor's visibility changes; the value, validation and button stay
                    // active, so the path can still be chosen through the dialog.
                    uxFilePath.Visible = !value;
                }
            }
        }

        /// <summary>
        /// Czy pokazywać drop-down'a z elementami domyślnymi.
        /// </summary>
        [Category("Picker Behavior")]
        [DefaultValue(false)]
        [Description("Czy pokazywać drop-down'a z elementami domyślnymi.")]
        public bool AllowDropDown
        {
            get
            {
                return _allowDropDown;
            }
            set
            {
                if (_allowDropDown != value)
                {
                    // Each switch to true builds a popup container and grid with
                    // CreateDefaultFilesPopup; switching to false removes the button and detaches
                    // the popup from the editor.
                    _allowDropDown = value;
                    SetPath();
                }
            }
        }

        /// <summary>
        /// Tryb wyboru.
        /// </summary>
        [Category("Picker Behavior")]
        [Description("Tryb wyboru.")]
        [DefaultValue(FilePickerMode.OpenFile)]
        [RefreshProperties(RefreshProperties.All)]
        public FilePickerMode Mode
        {
            get { return _mode; }
            set
            {
                if (_mode != value)
                {
                    // OnModeChanged replaces the dialog, refreshes tooltips and validates; it runs
                    // on every change, also during loading, and EndInit calls it once more only
                    // when no dialog was ever made.
                    _mode = value;
                    OnModeChanged();
                }
            }
        }

        /// <summary>
        /// Czy pokazywać tylko ostatni fragment ścieżki.
        /// </summary>
        [Category("Picker Behavior")]
        [Description("Czy pokazywać tylko ostatni fragment ścieżki.")]
        [DefaultValue(false)]
        public bool ShowOnlyLastPathPart
        {
            get
            {
                return _showOnlyLastPathPart;
            }
            set
            {
                // Read by uxFilePath_QueryDisplayText when the editor paints its text; changing it
                // does not itself repaint the editor or alter the stored value.
                _showOnlyLastPathPart = value;
            }
        }

        /// <summary>
        /// Kolekcja elementów domyślnych.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Picker Behavior")]
        [Description("Kolekcja elementów domyślnych.")]
        public FilePickerItemCollection DefaultItems
        {
            // Bound as the data source of the popup grid by CreateDefaultFilesPopup; items are
            // FilePickerItem objects whose Name and Description fill the columns and whose Path is
            // put into the editor on a row click.
            get { return _defaultItems; }
        }

        /// <summary>
        /// Typ walidacji kontrolki.
        /// </summary>
        [DefaultValue(AutoValidate.EnableAllowFocusChange)]
        public sealed override AutoValidate AutoValidate
        {
            get
            {
                return base.AutoValidate;
            }
            set
            {
                base.AutoValidate = value;
            }
        }

        /// <summary>
        /// Metoda wywołująca wyzwalanie eventu <code>ModeChanged</code>.
        /// </summary>
        protected virtual void OnModeChanged()
        {
            // The dialog is replaced before ResetFileTypes, whose casts expect the type for
            // the new mode. It is created in every mode so that a later switch to the local
            // source finds it; in remote modes it is not updated.
            _fileDialog = GetNewFileDialog();
            if (!IBard24Mode && !AspMode)
            {
                ResetFileTypes();
            }

            // The tooltips and status messages are rebuilt from the mode here, which replaces any
            // Title the Title setter placed on the editor; a Title set after the mode change
            // stays.
            var toolTip = GetModeToolTip();

            this.uxOpenButton.ToolTip = toolTip;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOpenButton, toolTip);
            
            var editorToolTip = GetEditorTooltip();

            this.uxFilePath.ToolTip = editorToolTip;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxFilePath, editorToolTip); 

            // Switching to OpenFile drops any stored CreateDirectory action, which the
            // InvalidPathAction setter refuses in this mode. Default then resolves to ShowDialog.
            if (_mode == FilePickerMode.OpenFile && _invalidPathAction == InvalidPathAction.CreateDirectory)
                this.InvalidPathAction = InvalidPathAction.Default;

            // Runs this control's Validating and Validated and then the path check with resetPath
            // false, so a mode change marks an invalid path with an error but never creates a
            // directory or opens a dialog.
            ValidateProperty();

            OnModeChanged(EventArgs.Empty);
        }

        private string GetModeToolTip()
        {
            return Mode == FilePickerMode.ChooseDirectory ? OpFilePickerResources.ChooseDirectoryButtonTooltip : OpFilePickerResources.FileButtonTooltip;
        }

        private string GetEditorTooltip()
        {
            return Mode == FilePickerMode.ChooseDirectory ? OpFilePickerResources.ChooseDirectoryEditTooltip : OpFilePickerResources.FileEditTooltip;
        }

        private CommonDialog GetNewFileDialog()
        {
            // Any mode other than OpenFile and SaveFile gets a FolderBrowserDialog, the same split
            // that SelectedPaths and ResetFileTypes rely on.
            switch (_mode)
            {
                case FilePickerMode.OpenFile: return new OpenFileDialog();
                case FilePickerMode.SaveFile: return new SaveFileDialog();
                default: return new FolderBrowserDialog();
            }
        }

        private string title;
        /// <summary>
        /// The string to display in dialog title, editor tooltip and status message.
        /// </summary>
        [Localizable(true), Description("The string to display in dialog title, editor tooltip and status message."), DefaultValue("")]
        [Category("Appearance")]
        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    // The title doubles as the editor tooltip and status message and, through
                    // ResetFileTypes, as the file dialog title or the folder dialog description.
                    this.uxFilePath.ToolTip = value;
                    this.uxStatusMessageProvider.SetStatusMessage(this.uxFilePath, value);
                    ResetFileTypes();
                }
            }
        }

        private bool showNewFolderButton;
        /// <summary>
        /// Controls whether new folder button should be visible in dialog box. 
        /// </summary>
        [Category("Picker Behavior"), Description("Controls whether new folder button should be visible in dialog box."), DefaultValue(true)]
        public bool ShowNewFolderButton
        {
            get { return showNewFolderButton; }
            set
            {
                // Like every dialog option that follows, a change is stored and then pushed into
                // the current dialog by ResetFileTypes; options that the current dialog type does
                // not have are kept and applied when a later Mode needs them.
                if (showNewFolderButton != value)
                {
                    showNewFolderButton = value;
                    ResetFileTypes();
                }
            }
        }

        private Environment.SpecialFolder rootFolder;
        /// <summary>
        /// The location of the root folder from which to start browsing. 
        /// </summary>
        [Category("Picker Behavior"), Description("The location of the root folder from which to start browsing."), DefaultValue(Environment.SpecialFolder.Desktop)]
        public Environment.SpecialFolder RootFolder
        {
            get { return rootFolder; }
            set
            {
                if (rootFolder != value)
                {
                    rootFolder = value;
                    ResetFileTypes();
                }
            }
        }

        private bool addExtension;
        /// <summary>
        /// Controls whether extensions are automaticly added to file names
        /// </summary>
        [Description("Controls whether extensions are automaticly added to file names"), Category("Picker Behavior"), DefaultValue(true)]
        public bool AddExtension
        {
            get { return addExtension; }
            set
            {
                if (addExtension != value)
                {
                    addExtension = value;
                    ResetFileTypes();
                }
            }
        }

        private DefaultBoolean checkFileExists;
        /// <summary>
        /// Checks that the specified file exists before returning from dialog.
        /// </summary>
        [Description("Checks that the specified file exists before returning from dialog. Default is True for OpenFileMode, False for SaveFileMode, irrevelant for ChooseDirectoryMode."), Category("Picker Behavior"), DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean CheckFileExists
        {
            get { return checkFileExists; }
            set
            {
                if (checkFileExists != value)
                {
                    checkFileExists = value;
                    ResetFileTypes();
                }
            }
        }

        /// <summary>
        /// Default falls back to whether _mode is OpenFile, as the property description states:
        /// with SaveFile it yields false, so the save dialog accepts a file name that does not
        /// exist yet, while an explicit True or False is used as given.
        /// </summary>
        private bool CheckFileExistsResolved { get { return checkFileExists.ToBool(_mode == FilePickerMode.OpenFile); } }

        private bool checkPathExists;
        /// <summary>
        /// Checks that the specified path exists before returning from dialog
        /// </summary>
        [Description("Checks that the specified path exists before returning from dialog"), Category("Picker Behavior"), DefaultValue(true)]
        public bool CheckPathExists
        {
            get { return checkPathExists; }
            set
            {
                if (checkPathExists != value)
                {
                    checkPathExists = value;
                    ResetFileTypes();
                }
            }
        }

        [DefaultValue("")]
        [Description("Default file extension")]
        [Category("Picker Behavior")]
        public string DefaultExt
        {
            get { return defaultExt; }
            set
            {
                if (defaultExt != value)
                {
                    defaultExt = value;
                    ResetFileTypes();
                }
            }
        }

        private bool dereferenceLinks;
        /// <summary>
        /// Controls whether shourtcuts should be dereferenced
        /// </summary>
        [Category("Picker Behavior"), Description("Controls whether shourtcuts should be dereferenced"), DefaultValue(true)]
        public bool DereferenceLinks
        {
            get { return dereferenceLinks; }
            set
            {
                if (dereferenceLinks != value)
                {
                    dereferenceLinks = value;
                    ResetFileTypes();
                }
            }
        }

        private string filter;
        /// <summary>
        /// The file filters to display in the dialog box, for example, "C# files|*.cs|All files|*.*".
        /// </summary>
        [Description("The file filters to display in the dialog box, for example, \"C# files|*.cs|All files|*.*\"."), Category("Picker Behavior"), DefaultValue("")]
        public string Filter
        {
            get { return filter; }
            set
            {
                if (filter != value)
                {
                    filter = value;
                    ResetFileTypes();
                }
            }
        }

        private int filterIndex;
        /// <summary>
        /// The index of the filter selected in the dialog box. Indexing starts from 1.
        /// </summary>
        [Category("Picker Behavior"), Description("The index of the filter selected in the dialog box. Indexing starts from 1."), DefaultValue(1)]
        public int FilterIndex
        {
            get { return filterIndex; }
            set
            {
                // ResetFileTypes itself writes this property, so the setter can re-enter
                // ResetFileTypes once; see the note there.
                if (filterIndex != value)
                {
                    filterIndex = value;
                    ResetFileTypes();
                }
            }
        }

        private bool restoreDirectory;
        /// <summary>
        /// Controls whether dialog box restores the curent directory before closing.
        /// </summary>
        [DefaultValue(true), Category("Picker Behavior"), Description("Controls whether dialog box restores the curent directory before closing.")]
        public bool RestoreDirectory
        {
            get { return restoreDirectory; }
            set
            {
                if (restoreDirectory != value)
                {
                    restoreDirectory = value;
                    ResetFileTypes();
                }
            }
        }

        private bool showHelp;
        /// <summary>
        /// Enables Help button.
        /// </summary>
        [Category("Picker Behavior"), Description("Enables Help button."), DefaultValue(false)]
        public bool ShowHelp
        {
            get { return showHelp; }
            set
            {
                if (showHelp != value)
                {
                    showHelp = value;
                    ResetFileTypes();
                }
            }
        }

        private bool supportMultiDottedExtensions;
        /// <summary>
        /// Controls whether multi-dotted extensions are supported.
        /// </summary>
        [DefaultValue(false), Category("Picker Behavior"), Description("Controls whether multi-dotted extensions are supported.")]
        public bool SupportMultiDottedExtensions
        {
            get { return supportMultiDottedExtensions; }
            set
            {
                if (supportMultiDottedExtensions != value)
                {
                    supportMultiDottedExtensions = value;
                    ResetFileTypes();
                }
            }
        }

        private bool validateNames;
        /// <summary>
        /// Controls whether the dialog box ensures that file names do not contain invalid characters.
        /// </summary>
        [DefaultValue(true), Category("Picker Behavior"), Description("Controls whether the dialog box ensures that file names do not contain invalid characters.")]
        public bool ValidateNames
        {
            get { return validateNames; }
            set
            {
                if (validateNames != value)
                {
                    validateNames = value;
                    ResetFileTypes();
                }
            }
        }

        private string initialDirectory;
        /// <summary>
        /// The initial directory of dialog box.
        /// </summary>
        [Description("The initial directory of dialog box."), DefaultValue(""), Category("Picker Behavior")]
        public string InitialDirectory
        {
            get { return initialDirectory; }
            set
            {
                if (initialDirectory != value)
                {
                    initialDirectory = value;
                    ResetFileTypes();
                }
            }
        }

        private bool createPrompt;
        /// <summary>
        /// Controls whether to prompt the user when an existing file is about to be overwritten. Works only when 'ValidateNames' is true.
        /// </summary>
        [Category("Picker Behavior"), DefaultValue(false), Description("Controls whether to prompt the user when an existing file is about to be overwritten. Works only when 'ValidateNames' is true.")]
        public bool CreatePrompt
        {
            get { return createPrompt; }
            set
            {
                if (createPrompt != value)
                {
                    createPrompt = value;
                    ResetFileTypes();
                }
            }
        }

        private bool overwritePrompt;
        /// <summary>
        /// Controls whether to prompt the user when an existing file is about to be overwritten. Works only when 'ValidateNames' is true.
        /// </summary>
        [DefaultValue(true), Category("Picker Behavior"), Description("Controls whether to prompt the user when an existing file is about to be overwritten. Works only when 'ValidateNames' is true.")]
        public bool OverwritePrompt
        {
            get { return overwritePrompt; }
            set
            {
                if (overwritePrompt != value)
                {
                    overwritePrompt = value;
                    ResetFileTypes();
                }
            }
        }

        private bool readOnlyChecked;
        /// <summary>
        /// The state of read-only checkbox in dialog.
        /// </summary>
        [Description("The state of read-only checkbox in dialog."), Category("Picker Behavior"), DefaultValue(false)]
        public bool ReadOnlyChecked
        {
            get { return readOnlyChecked; }
            set
            {
                if (readOnlyChecked != value)
                {
                    readOnlyChecked = value;
                    ResetFileTypes();
                }
            }
        }

        private bool showReadOnly;
        /// <summary>
        /// Controls whether to show read-only checkbox in dialog.
        /// </summary>
        [DefaultValue(false), Category("Picker Behavior"), Description("Controls whether to show read-only checkbox in dialog.")]
        public bool ShowReadOnly
        {
            get { return showReadOnly; }
            set
            {
                if (showReadOnly != value)
                {
                    showReadOnly = value;
                    ResetFileTypes();
                }
            }
        }

        private void ResetFileTypes()
        {
            // Remote sources use their own pickers, so the local dialog is left untouched while
            // they are active; while loading, the work is deferred to EndInit.
            if (IBard24Mode || AspMode) return;

            if (_isLoading) return;
            // Assigning through the property re-enters ResetFileTypes when the index changes; the
            // inner call computes the same index, so the recursion stops after one level and the
            // dialog is simply filled twice with identical options.
            FilterIndex = GetFilterIndex();

            switch (_mode)
            {
                case FilePickerMode.OpenFile:
                    InitializeOpenFile(OpenFileDialog);
                    break;

                case FilePickerMode.SaveFile:
                    InitializeSaveFile(SaveFileDialog);
                    break;

                case FilePickerMode.ChooseDirectory:
                    InitializeFolderBrowserDialog(FolderBrowserDialog);
                    break;
            }
        }

        private int GetFilterIndex()
        {
            // Only with DokHaMagFilter does the path choose the index, in the order of
            // dokFilterValue: a path ending in txt gives 1, csv gives 2 and anything else 3, the
            // all-files entry. The test ignores case and does not look for a dot, so data.CSV
            // gives 2; otherwise the current index is kept.
            if (SelectedPath.IsNullOrEmpty()) return FilterIndex;

            if (!this.DokHaMagFilter) return FilterIndex;

            if (SelectedPath.EndsWith("txt", StringComparison.InvariantCultureIgnoreCase)) return 1;
            if (SelectedPath.EndsWith("csv", StringComparison.InvariantCultureIgnoreCase)) return 2;

            return 3;
        }

        private void InitializeFolderBrowserDialog(FolderBrowserDialog dialog)
        {
            // The folder dialog has no title, so Title is shown as its description, and it opens
            // at the nearest existing folder found by GetInitialPath.
            dialog.Description = Title;
            dialog.ShowNewFolderButton = ShowNewFolderButton;
            dialog.RootFolder = RootFolder;
            dialog.SelectedPath = GetInitialPath(SelectedPath, InitialDirectory);
        }

        private void InitializeSaveFile(SaveFileDialog dialog)
        {
            // The common FileDialog options are applied first and the save-only prompts after
            // them.
            InitializeFileDialog(dialog);

            dialog.CreatePrompt = CreatePrompt;
            dialog.OverwritePrompt = OverwritePrompt;
            dialog.Filter = Filter;
            dialog.FilterIndex = FilterIndex;
        }

        private void InitializeOpenFile(OpenFileDialog dialog)
        {
            InitializeFileDialog(dialog);

            dialog.ShowReadOnly = ShowReadOnly;
            dialog.ReadOnlyChecked = ReadOnlyChecked;
        }

        private void InitializeFileDialog(FileDialog dialog)
        {
            dialog.AddExtension = AddExtension;
            dialog.CheckFileExists = CheckFileExistsResolved;
            dialog.CheckPathExists = CheckPathExists;
            dialog.DefaultExt = DefaultExt;
            dialog.DereferenceLinks = DereferenceLinks;
            dialog.Filter = Filter;
            dialog.FilterIndex = FilterIndex;
            // The dialog opens in the nearest existing folder of SelectedPath and pre-fills only
            // its file name; for example, SelectedPath C:\Data\New\out.txt with only C:\Data
            // present gives InitialDirectory C:\Data and FileName out.txt.
            dialog.InitialDirectory = GetInitialPath(SelectedPath, InitialDirectory);
            dialog.RestoreDirectory = RestoreDirectory;
            dialog.ShowHelp = ShowHelp;
            dialog.SupportMultiDottedExtensions = SupportMultiDottedExtensions;
            dialog.Title = Title;
            dialog.ValidateNames = ValidateNames;
            dialog.FileName = GetFileName(SelectedPath);
        }

        private String GetFileName(String path)
        {
            // A path that is an existing directory gives an empty name, so the dialog does not
            // offer the folder name as a file name; a file path gives its last part.
            return Directory.Exists(path) ? String.Empty : Path.GetFileName(path);
        }

        private String GetInitialPath(string selectedPath, string initialDirectory)
        {
            // In remote mode both arguments are ignored and the remote root is returned, for
            // callers that ask for a start folder.
            if (IBard24Mode) return IBard24StartupFolder;

            // With nothing to start from, the path remembered from settings for the currently
            // chosen source is used instead, read from the group value 0 or 1.
            if (selectedPath.IsNullOrEmpty() && initialDirectory.IsNullOrEmpty())
            {
                int contextMode = uxFileStorageGroup.EditValue.ToInteger();
                selectedPath = contextMode == 1 ? storedIBard24Path : storedLocalPath;
            }

            if (String.IsNullOrEmpty((selectedPath ?? String.Empty).Trim()))
            {
                return initialDirectory;
            }
            else if (selectedPath == null)
                return initialDirectory;

            // The chosen path is reduced to its nearest existing folder; if none remains,
            // InitialDirectory is returned unchanged, which may itself be empty.
            selectedPath = SelectPath(selectedPath);

            return !String.IsNullOrEmpty(selectedPath) ? selectedPath : initialDirectory;
        }

        private string SelectPath(string p)
        {
            // In ASP mode folder existence is asked of the terminal client instead of the local
            // disk.
            if (AspMode) return SelectPathAsp(p);

            // Climbs one parent at a time until a folder exists: an existing folder is returned
            // unchanged, a file path yields its nearest existing ancestor, and a path with no
            // existing ancestor ends empty or null once the parents run out.
            while (!Directory.Exists(p) && !String.IsNullOrEmpty(p))
            {
                if (PathHelper.TryGetDirectoryName(p, out p) && !String.IsNullOrEmpty(p) && Directory.Exists(p))
                    break;
            }

            return p;
        }

        /// <summary>
        /// Metoda wywołująca wyzwalanie eventu <code>BeginInit</code>.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            _isLoading = true;
        }

        /// <summary>
        /// Metoda wywołująca wyzwalanie eventu <code>EndInit</code>.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            // A dialog is built here when Mode was never changed from its initial value, since
            // OnModeChanged then never ran; _isLoading must be cleared before ResetFileTypes,
            // which returns early while it is set.
            if (initializeFileTypesOnSwitchMode)
            {
                if (_fileDialog == null)
                {
                    OnModeChanged();
                }

                _isLoading = false;
                ResetFileTypes();
            }
        }

        private void uxOpenButton_Click(object sender, EventArgs e)
        {
            ShowDialog();
        }

        /// <summary>
        /// Show dialog box.
        /// </summary>
        /// <returns><code>true</code>, if OK pressed, <code>false</code> if CANCEL pressed.</returns>
        public bool ShowDialog()
        {
            // Three routes by source: the remote lookup, the terminal client's dialog, or the
            // local dialog. Both remote routes return true whatever the user did, while the local
            // route returns true only when the dialog closes with OK.
            var cancelEventArgs = new CancelEventArgs();
            OnDialogShowing(cancelEventArgs);
            if (!cancelEventArgs.Cancel)
            {
                if (IBard24Mode)
                {
                    SelectedPath = new IBard24FileLookup().GetSelectedPath(
                        MainParentForm,
                        IBard24FileName,
                        Mode);

                    // The flag stays false around the remote assignment above, so
                    // OnEditValueChanged raises no SelectedPathChanged for it; the same holds for
                    // the ASP route.
                    _selectedPathChanged = false;

                    return true;
                }

                if (AspMode)
                {
                    // The client-side dialog returns the seed folder or an empty string on cancel,
                    // and that result is stored as the new path either way.
                    SelectedPath = SelectedPathFilePickerDialogAsp(Mode);

                    _selectedPathChanged = false;

                    return true;
                }


                // Options are copied in just before showing, so the dialog opens at the current
                // SelectedPath even if it was typed into the editor after the last reset.
                ResetFileTypes();
                if (_fileDialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    // The flag makes the assignment below raise SelectedPathChanged from
                    // OnEditValueChanged and skip ResetFileTypes; IsModified is set first so
                    // uxFilePath_Validated later treats the value as a user change.
                    _selectedPathChanged = true;
                    uxFilePath.IsModified = true;

                    // FileDialog covers both the open and the save dialog; only the first file
                    // name goes into SelectedPath, while SelectedPaths reads all selected names
                    // from the dialog.
                    FileDialog fd = _fileDialog as FileDialog;
                    FolderBrowserDialog fbd = _fileDialog as FolderBrowserDialog;

                    if (fd != null)
                    {
                        SelectedPath = fd.FileName;
                    }
                    else if (fbd != null)
                    {
                        SelectedPath = fbd.SelectedPath;
                    }

                    _selectedPathChanged = false;

                    return true;
                }
                return false;
            }

            // Reached only when a DialogShowing handler cancelled; no dialog was shown and the
            // path is unchanged.
            return true;
        }

        /// <summary>
        /// Wybrane ścieżka.
        /// </summary>
        [Category("Picker Behavior")]
        [DefaultValue(null)]
        [Bindable(true)]
        [Description("Wybrana ścieżka.")]
        public string SelectedPath
        {
            // Returns null when the editor holds no value or a value that is not a string.
            get { return uxFilePath.EditValue as string; }
            set
            {
                if (uxFilePath != null)
                {
                    if (uxFilePath.Text != value)
                    {
                        // Order matters: the source group is switched to the remote source first
                        // when the path has the remote prefix; then the dialog is refreshed, which
                        // still reads the previous SelectedPath; only then is EditValue written,
                        // which raises EditValueChanged and runs validation.
                        set_SelectedPath_WithRightPath(value);

                        if (!_selectedPathChanged)
                        {
                            ResetFileTypes();
                        }

                        // Text is written again only when the editor shows something other than
                        // the value just stored.
                        uxFilePath.EditValue = value;

                        if (uxFilePath.Text != value)
                            uxFilePath.Text = value;
                    }
                }
            }
        }

        private void uxFilePath_Validated(object sender, EventArgs e)
        {
            // SelectedPathChanged is raised only for values marked as modified; Validated of this
            // control is raised in every case, after it.
            if (uxFilePath.IsModified)
            {
                OnSelectedPathChanged();
            }

            OnValidated(e);
        }

        /// <summary>
        /// Nazwa wybranego pliku.
        /// </summary>
        [Browsable(false)]
        public string SelectedFileName
        {
            get { return Path.GetFileName(SelectedPath); }
        }

        public string FileToOpenRealName()
        {
            // Returns a local file the caller can open: the path itself for the local source,
            // otherwise a copy fetched from the remote store or from the terminal client, whose
            // local path the download call returns.
            string path = SelectedPath;

            if (IBard24Mode)
                path = UploadIBard24File();
            else if (AspMode)
                path = UploadRemoteFile(SelectedPath);

            return path;
        }

        public string FileToSaveRealLocalName()
        {
            // For remote sources a new unique .tmp name in the temp folder is returned for the
            // caller to write; SaveFileIfRemote then sends that file to SelectedPath and asks for
            // the local copy to be deleted. For the local source the caller writes straight to
            // SelectedPath.
            if (IBard24Mode || AspMode)
                return Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(), Guid.NewGuid().ToString() + ".tmp");

            return SelectedPath;
        }

        public void SaveFileIfRemote(string localPath)
        {
            // Does nothing for the local source, so callers can call it after every save without
            // checking the source themselves.
            if (IBard24Mode)
                SaveIBard24File(localPath, SelectedPath, true);
            else if (AspMode)
                SaveRemoteFile(localPath, SelectedPath, true);
        }

        /// <summary>
        /// Wybrane ścieżki (dla trybu pracy Open File).
        /// </summary>
        [Browsable(false)]
        public string[] SelectedPaths
        {
            get
            {
                // Remote sources yield just SelectedPath as a one-element array.
                if (IBard24Mode || AspMode)
                    return new[]
                    {
                        SelectedPath
                    };

                // Local paths come from the dialog object, not from the editor, so they reflect
                // what the dialog last held, including all names of a multiple selection.
                switch (_mode)
                {
                    case FilePickerMode.OpenFile:
                    case FilePickerMode.SaveFile:
                        return ((FileDialog)_fileDialog).FileNames;
                }

                return new[]
                {
                    FolderBrowserDialog.SelectedPath
                };
            }
        }

        // validacja
        /// <include file='Doc/OpFilePicker.xml' path='OpFilePickerDoc/OnValidating[@name="OnValidating"]/*'/>
        private void uxFilePath_Validating(object sender, CancelEventArgs e)
        {
            //to powoduje, że zdarzenie walidacji trzeba normalnie spiąć
            this.OnValidating(e);

            // The default extension is added only when no outside Validating handler cancelled;
            // the path check below runs either way.
            if (!e.Cancel)
            {
                EnsureDefaultExtension();
            }

            // resetPath true lets ValidatePath create the directory or reopen the dialog for a bad
            // path; a check that still fails cancels the focus change.
            e.Cancel |= !IsValidPath(true);
        }

        private void EnsureDefaultExtension()
        {
            // For example, SaveFile with DefaultExt xml turns C:\out\report into
            // C:\out\report.xml; a name that already has any extension is left alone, and the
            // other modes never change the path here.
            if (Mode == FilePickerMode.SaveFile && !String.IsNullOrEmpty(DefaultExt))
            {
                if (!Path.HasExtension(SelectedPath))
                {
                    SelectedPath = Path.ChangeExtension(SelectedPath, DefaultExt);
                }
            }
        }

        private bool IsValidPath(bool resetPath)
        {
            // The remote source is not checked here; its stored paths are checked by
            // AssureIBard24FileNameExists during LoadDefaultSettings.
            if (IBard24Mode) return true;

            string errorText;

            bool result = false;
            string val = (uxFilePath.EditValue ?? String.Empty).ToString();

            result = ValidatePath(resetPath, val, false, out errorText);

            // ValidatePath returns the message for the check it ran even when that check passes,
            // so on success exactly that message is removed from the editor and other messages
            // stay.
            if (!result)
            {
                uxFilePath.AppendBaseEditErrorMessage(errorText);
            }
            else
            {
                uxFilePath.RemoveErrorMessage(errorText);
            }

            return result;
        }

        private bool ValidatePath(bool resetPath, string val, bool loadFromSettings, out string errorText)
        {
            errorText = string.Empty;
            // Returns before any check, with an empty message, when path validation is turned off
            // or the remote source is active.
            if (!validateSelectedPath) return true;

            if (IBard24Mode) return true;

            bool result;

            result = true;
            string dirPathOut;
            // Syntax is checked first: the value must yield a directory part or be empty, and must
            // pass IsValidPathSyntax. A blank value gets the empty-path message and anything else
            // the invalid or too long message.
            if (!(PathHelper.TryGetDirectoryName(val, out dirPathOut) || String.IsNullOrEmpty(val))
                || !FileHelper.IsValidPathSyntax(val))
            {
                result = false;
                errorText = String.IsNullOrWhiteSpace(val) ? OpFilePickerResources.ErrorTextPathEmpty : OpFilePickerResources.ErrorTextPathTooLongOrInvalid;
            }
            else if (ValidatePathExistsCore(loadFromSettings)
                && !String.IsNullOrEmpty(val))
            {
                // Existence is checked only when ValidatePathExistsCore allows and the value is
                // not empty: OpenFile needs the file itself, ChooseDirectory needs the value as a
                // folder, and SaveFile needs the parent folder, except that a value with an empty
                // directory part passes. For example, SaveFile with C:\Temp\out.txt fails unless
                // C:\Temp exists.
                if (_mode == FilePickerMode.OpenFile)
                {
                    result = FileHelper.FileExistsWithPath(val, AspMode);
                    errorText = OpFilePickerResources.ErrorTextNoFile;
                }
                else
                {
                    bool chooseDirectory = (_mode == FilePickerMode.ChooseDirectory);
                    dirPathOut = chooseDirectory ? val : dirPathOut ?? String.Empty;
                    result = DirectoryHelper.Exists(dirPathOut, AspMode)
                        || (String.IsNullOrEmpty(dirPathOut) && !chooseDirectory);
                    errorText = OpFilePickerResources.ErrorTextNoDirectory;
                }
            }

            // Repair happens only when asked and when existence checks apply: CreateDirectory asks
            // CheckDirectory to create the folder and takes its answer, ShowDialog reopens the
            // picker and takes its result. With OpenFile, Default resolves to ShowDialog, so a
            // file that does not exist reopens the open dialog.
            if (!result && resetPath && ValidatePathExistsCore(loadFromSettings))
            {
                if (InvalidPathActionResolved == InvalidPathAction.CreateDirectory && !String.IsNullOrEmpty(dirPathOut))
                {
                    result = new DirectoryHelper().CheckDirectory(dirPathOut, true, OptimaContext.Instance.MessageShower, this.AspMode, true);
                }

                if (InvalidPathActionResolved == InvalidPathAction.ShowDialog)
                {
                    result = ShowDialog();
                }
            }

            return result;
        }

        private bool ValidatePath(string val)
        {
            string errorText;

            // Checks a path read from settings without repairing it: remote paths go through
            // AssureIBard24FileNameExists, the others through ValidatePath with loadFromSettings
            // true, so TrueIgnoreSettings skips the existence check.
            bool isOk = IBard24Mode
                ? AssureIBard24FileNameExists(val, out errorText)
                : ValidatePath(false, val, true, out errorText);

            // Any message is put on the editor, also when the path is accepted, as with the remote
            // notice that a file of that name already exists.
            if (!String.IsNullOrEmpty(errorText))
                this.uxFilePath.AssignErrorMessage(errorText);

            return isOk;
        }

        protected bool ValidatePathExistsCore(bool loadFromSettings)
        {
            // True checks always, TrueIgnoreSettings checks except during loading from settings;
            // for example, a stored path to a deleted file is then accepted on load and reported
            // only on the next edit.
            return ValidatePathExists == PathValidation.True
                || (ValidatePathExists == PathValidation.TrueIgnoreSettings && !loadFromSettings);
        }

        /// <summary>
        /// Zdarzenie powodowane zmianą trybu wyświetlania kontrolki
        /// </summary>
        [System.ComponentModel.Description("Tryb tylko do odczytu został zmieniony.")]
        [System.ComponentModel.Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(ReadOnlyChangedEvent, value); }
            remove { Events.RemoveHandler(ReadOnlyChangedEvent, value); }
        }

        /// <summary>
        /// Metoda powodująca wyzwolenie zdarzenia wywoływanego zmianą trybu pracy
        /// </summary>
        /// <param name="e">Parametr zdarzenia</param>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = Events[ReadOnlyChangedEvent] as EventHandler;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Wskazuje czy kontrolka jest w trybie tylko do odczytu.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Tryb tylko do odczytu.")]
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                if (readOnly != value)
                {
                    // Locks the editor (shared with ButtonChangeOnly through SetPathEditState) and
                    // the button, and takes the control out of the tab order; the source radio
                    // group is left as it is.
                    readOnly = value;
                    SetPathEditState();


                    this.uxOpenButton.ReadOnly = value;
                    this.TabStop = !value;

                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        private void SetPathEditState()
        {
            // Either flag makes the text read-only; with ButtonChangeOnly alone the button still
            // opens the dialog, which writes the path through SelectedPath.
            uxFilePath.Properties.ReadOnly = buttonChangeOnly || readOnly;
        }

        #region Settings

        private void uxFilePath_QueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
        {
            //jeśli nie wyświetlamy całej ścieżki, to musimy zrobić podmianę
            if (!_showOnlyLastPathPart || e.EditValue == null) return;
            // Only the shown text changes; EditValue and SelectedPath keep the full path. For
            // example, C:\exp\a.xml displays as a.xml in OpenFile and SaveFile, while
            // ChooseDirectory always shows the full path.
            var path = e.EditValue.ToString();

            switch (_mode)
            {
                case FilePickerMode.OpenFile:
                case FilePickerMode.SaveFile:
                    e.DisplayText = Path.GetFileName(path);
                    break;
            }
        }

        private void SetPath()
        {
            // Switches the editor between a plain text box and one with a drop-down button whose
            // popup lists DefaultItems.
            if (_allowDropDown)
            {
                CreateDefaultFilesPopup();

                uxFilePath.Properties.CreateDefaultButton();
                uxFilePath.Properties.PopupControl = uxFilePopupContainer;
            }
            else
            {
                uxFilePath.Properties.Buttons.Clear();
                uxFilePath.Properties.PopupControl = null;
            }
        }

        private void CreateDefaultFilesPopup()
        {
            // Builds the popup in code in the designer's style: a container holding a read-only
            // grid, without menus, grouping or row editing, bound to _defaultItems with Name and
            // Description columns, and a row click that puts the item's Path into the editor.
            this.uxFilePopupContainer = new OpPopupContainer();
            this.uxDefaultFilesGrid = new OpSublistGrid();
            this.uxDefaultFilesGridView = new OpGridSublistView();
            this.uxNameColumn = new OpGridColumn();
            this.uxDescriptionColumn = new OpGridColumn();

            ((System.ComponentModel.ISupportInitialize)(this.uxFilePopupContainer)).BeginInit();
            this.uxFilePopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefaultFilesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefaultFilesGridView)).BeginInit();

            this.uxFilePopupContainer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.uxFilePopupContainer.Controls.Add(this.uxDefaultFilesGrid);
            this.uxFilePopupContainer.Location = new System.Drawing.Point(0, 26);
            this.uxFilePopupContainer.Name = "uxFilePopupContainer";
            this.uxFilePopupContainer.Size = new System.Drawing.Size(241, 142);
            this.uxFilePopupContainer.TabIndex = 2;

            this.uxDefaultFilesGrid.ContainerControl = this;
            this.uxDefaultFilesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxDefaultFilesGrid.Location = new System.Drawing.Point(0, 0);
            this.uxDefaultFilesGrid.MainView = this.uxDefaultFilesGridView;
            this.uxDefaultFilesGrid.Name = "uxDefaultFilesGrid";
            this.uxDefaultFilesGrid.Size = new System.Drawing.Size(241, 142);
            this.uxDefaultFilesGrid.TabIndex = 0;
            this.uxDefaultFilesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.uxDefaultFilesGridView });

            this.uxDefaultFilesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.uxNameColumn, this.uxDescriptionColumn });
            this.uxDefaultFilesGridView.GridControl = this.uxDefaultFilesGrid;
            this.uxDefaultFilesGridView.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.uxDefaultFilesGridView.Name = "uxDefaultFilesGridView";
            this.uxDefaultFilesGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowAddSerial = false;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowCloneRows = false;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowEditRows = false;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowGroupSummaries = false;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowResetLayout = false;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowRowPreview = false;
            this.uxDefaultFilesGridView.OptionsBehavior.AllowSummaries = false;
            this.uxDefaultFilesGridView.OptionsCustomization.AllowGroup = false;
            this.uxDefaultFilesGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.uxDefaultFilesGridView.OptionsMenu.DisableDefaultMenu = true;
            this.uxDefaultFilesGridView.OptionsMenu.EnableColumnMenu = false;
            this.uxDefaultFilesGridView.OptionsMenu.EnableFooterMenu = false;
            this.uxDefaultFilesGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.uxDefaultFilesGridView.OptionsView.ColumnAutoWidth = true;
            this.uxDefaultFilesGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(uxDefaultFilesGridView_RowClick);

            this.uxNameColumn.Caption = Optima.Common.View.WinForms.Properties.Resources.ColumnCaption_Nazwa;
            this.uxNameColumn.FieldName = "Name";
            this.uxNameColumn.Name = "uxNameColumn";
            this.uxNameColumn.Visible = true;
            this.uxNameColumn.VisibleIndex = 0;
            this.uxNameColumn.Width = 112;

            this.uxDescriptionColumn.Caption = Optima.Common.View.WinForms.Properties.Resources.ColumnCaption_Opis;
            this.uxDescriptionColumn.FieldName = "Description";
            this.uxDescriptionColumn.Name = "uxDescriptionColumn";
            this.uxDescriptionColumn.Visible = true;
            this.uxDescriptionColumn.VisibleIndex = 1;
            this.uxDescriptionColumn.Width = 111;

            // The container is added to this control's Controls, so it is laid out and disposed
            // with the picker; PopupControl then shows it under the editor.
            this.Controls.Add(this.uxFilePopupContainer);

            ((System.ComponentModel.ISupportInitialize)(this.uxFilePopupContainer)).EndInit();
            this.uxFilePopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxDefaultFilesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefaultFilesGridView)).EndInit();

            // Bound after the components end initialization; OnLoad refreshes the grid so items
            // added to DefaultItems after this call also appear.
            this.uxDefaultFilesGrid.DataSource = this._defaultItems;
            if (ToolTipController != null)
            {
                this.uxDefaultFilesGrid.ToolTipController = this.ToolTipController;
            }

            this.PopupControlSetPosition();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The grid exists only when AllowDropDown was turned on before load.
            if (this.uxDefaultFilesGrid != null)
            {
                this.uxDefaultFilesGrid.RefreshDataSource();
            }

            // An empty path takes DefaultPath here, and the source group follows the prefix of
            // that path.
            initialize();
        }

        private void uxDefaultFilesGridView_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            // Header and group rows are ignored.
            if (uxDefaultFilesGridView.IsDataRow(e.RowHandle))
            {
                FilePickerItem item = (FilePickerItem)uxDefaultFilesGridView.GetRow(e.RowHandle);

                // The popup is closed before the value changes; the value is validated at once,
                // marked as a user change, and SelectedPathChanged carries the chosen item rather
                // than just its path.
                uxFilePath.ClosePopup();
                uxFilePath.EditValue = item.Path;
                uxFilePath.ForceValidate();
                uxFilePath.IsModified = true;
                OnSelectedPathChanged(new SelectedPathChangedEventArgs(item));
            }
        }

        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PopupControlSetPosition();
        }

        private void PopupControlSetPosition()
        {
            if (uxFilePopupContainer != null && uxFilePath != null)
            {
                // The popup is kept 5 pixels wider than the editor, recomputed on every resize of
                // the picker.
                uxFilePopupContainer.Width = uxFilePath.Width + 5;
            }
        }

        #region IEditValueControl Members

        [Category("Data")]
        [Bindable(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EditValue
        {
            // Same storage as SelectedPath, but untyped and without the source switch,
            // ResetFileTypes and Text sync that the SelectedPath setter performs.
            get { return uxFilePath.EditValue; }
            set { uxFilePath.EditValue = value; }
        }

        public event EventHandler EditValueChanged
        {
            add { Events.AddHandler(EditValueChangedEvent, value); }
            remove { Events.RemoveHandler(EditValueChangedEvent, value); }
        }

        public event EventHandler AfterEditValueChanged
        {
            add { Events.AddHandler(AfterEditValueChangedEvent, value); }
            remove { Events.RemoveHandler(AfterEditValueChangedEvent, value); }
        }

        private void uxFilePath_EditValueChanged(object sender, EventArgs e)
        {
            OnEditValueChanged();
        }

        private void uxFilePath_AfterEditValueChanged(object sender, EventArgs e)
        {
            OnAfterEditValueChanged();
        }

        private void OnEditValueChanged()
        {
            // On every editor change: SelectedPathChanged first if ShowDialog is assigning its
            // result, then validation without repair, and only then EditValueChanged listeners,
            // which therefore see the error state already updated.
            if (_selectedPathChanged)
            {
                OnSelectedPathChanged();
            }

            // Validation runs on each edit, so an invalid path shows its error while the user
            // types, not only when focus leaves.
            ValidateProperty();
            
            EventHandler handler = Events[EditValueChangedEvent] as EventHandler; 
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        private void ValidateProperty()
        {
            ValidateControl();
            IsValidPath(false);
        }

        private bool ValidateControl()
        {
            // Runs only when CausesValidation is set. Returns true when a Validating handler
            // cancelled, in which case Validated is not raised; ValidateProperty ignores the
            // result.
            if (CausesValidation)
            {
                if (RaiseValidating())
                {
                    return true;
                }

                try
                {
                    RaiseValidated();
                }
                catch (Exception ex)
                {
                    // An exception from a Validated handler goes to the application's thread
                    // exception handler instead of ending the edit.
                    System.Windows.Forms.Application.OnThreadException(ex);
                }
            }

            return false;
        }

        private void RaiseValidated()
        {
            OnValidated(EventArgs.Empty);
        }

        private bool RaiseValidating()
        {
            // The editor's error is cleared before handlers run, so each pass starts without the
            // previous message and IsValidPath then sets the current one.
            uxFilePath.ErrorText = string.Empty;
            var args = new CancelEventArgs();
            OnValidating(args);
            return args.Cancel;
        }

        private void OnAfterEditValueChanged()
        {
            EventHandler handler = Events[AfterEditValueChangedEvent] as EventHandler;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        [Category("Tooltip")]
        [Localizable(true)]
        [Description("Tooltip")]
        public string ToolTip
        {
            get { return uxFilePath.ToolTip; }
            set { uxFilePath.ToolTip = value; }
        }

        private bool ShouldSerializeToolTip()
        {
            // The designer stores ToolTip only when it differs from the mode's default editor
            // tooltip; ResetToolTip restores that default.
            return ToolTip != GetEditorTooltip();
        }

        /// <summary>
        /// Resetuje wartość właściwości <see cref="ToolTip"/> do wartości domyślnej
        /// </summary>
        private void ResetToolTip()
        {
            ToolTip = GetEditorTooltip();
        }

        [DefaultValue(ToolTipIconType.None)]
        [Description("Typ ikony tooltipu")]
        [Category("Tooltip")]
        public ToolTipIconType ToolTipIconType
        {
            get { return uxFilePath.ToolTipIconType; }
            set { uxFilePath.ToolTipIconType = value; }
        }

        [Description("Tytuł tooltipu")]
        [Localizable(true)]
        [Category("Tooltip")]
        [DefaultValue("")]
        public string ToolTipTitle
        {
            get { return uxFilePath.ToolTipTitle; }
            set { uxFilePath.ToolTipTitle = value; }
        }

        [DefaultValue(null)]
        [Editor("DevExpress.XtraEditors.Design.ToolTipContainerUITypeEditor, DevExpress.XtraEditors.v24.2.Design", typeof(UITypeEditor))]
        [Localizable(true)]
        [Description("Supertip")]
        [Category("Tooltip")]
        public SuperToolTip SuperTip
        {
            get { return uxFilePath.SuperTip; }
            set { uxFilePath.SuperTip = value; }
        }

        [DefaultValue(true)]
        [Category("Tooltip")]
        [Description("Czy pokazywać tooltipy")]
        public bool ShowToolTips
        {
            get { return uxFilePath.ShowToolTips; }
            set { uxFilePath.ShowToolTips = value; }
        }

        /// <include file='Doc/OpControls.xml' path='OpControlsDoc/Events[@name="event:ToolTipController"]/*' />
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Gets or sets the tooltip controller component that controls the appearance, position and content of hints displayed for this control.")]
        public ToolTipController ToolTipController
        {
            get
            {
                return uxFilePath.ToolTipController;
            }
            set
            {
                // Shared with the button and, once it exists, the popup grid;
                // CreateDefaultFilesPopup copies it when the grid is created later.
                uxFilePath.ToolTipController = value;
                this.uxOpenButton.ToolTipController = value;
                if (this.uxDefaultFilesGrid != null)
                {
                    this.uxDefaultFilesGrid.ToolTipController = value;
                }
            }
        }

        System.Windows.Forms.Control IInnerControlHost.InnerControl
        {
            get { return uxFilePath; }
        }

        bool IInnerControlHost.ShouldSerializeStatusMessageForInnerControl
        {
            get { return false; }
        }

        #endregion

        #region IErrorControl Members

        string IErrorControl.ErrorText
        {
            get { return uxFilePath.ErrorText; }
            set { uxFilePath.ErrorText = value; }
        }

        Image IErrorControl.ErrorIcon
        {
            get { return uxFilePath.ErrorIcon; }
            set { uxFilePath.ErrorIcon = value; }
        }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add { uxFilePath.InvalidValue += value; }
            remove { uxFilePath.InvalidValue -= value; }
        }

        #endregion

        bool IEditValueView.Visible
        {
            get
            {
                return this.Visible;
            }
        }

        string INamedValue.Name
        {
            get { return this.Name; }
        }

        #region IPersistDefaultSettings Members

        /// <summary>
        /// Czy zapamiętywać ustawienie trybu działania - Mode
        /// </summary>
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienie trybu działania - Mode")]
        [DefaultValue(false)]
        public bool PersistModeValue
        {
            get;
            set;
        }

        /// <summary>
        /// Czy zapamiętywać ustawienia dla kontrolki
        /// </summary>
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get;
            set;
        }

        /// <summary>
        /// Metoda służąca do zapisu ustawień kontrolki.
        /// </summary>
        /// <param name="settings">Kolekcja ustawień do zapisu.</param>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            // The mode is saved only when PersistModeValue is set, and LoadDefaultSettings reads
            // it back under the same condition.
            if (PersistModeValue)
            {
                settings["mode"] = this.Mode.ToString();
            }

            // The source number is stored as text and read back with GetInt32 on load.
            int contextMode = uxFileStorageGroup.EditValue.ToInteger();
            settings["FileStorageMode"] = contextMode.ToString();

            settings.Default = SelectedPath;

            // The active source saves the current path; the other keeps its last known path. For
            // example, with source 0 and C:\exp\a.xml, localPath is C:\exp\a.xml and iBard24Path
            // comes from iBard24AspPathMode0.
            settings["localPath"] = contextMode == 0 ? SelectedPath : localAspPathMode0;
            settings["iBard24Path"] = contextMode == 1 ? SelectedPath : iBard24AspPathMode0;
        }

        /// <summary>
        /// Metoda służąca do odczytu ustawień kontrolki.
        /// </summary>
        /// <param name="settings">Kolekcja ustawień do odczytu.</param>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // Mode is loaded first so that the path check below runs against the loaded mode.
            if (PersistModeValue)
            {
                this.Mode = settings.GetEnumValue<FilePickerMode>("mode", this.Mode);
            }

            // The group is set before the path is chosen, and the choice of path uses the value
            // read from settings, 0 when none is stored.
            int contextMode = settings.GetInt32("FileStorageMode", 0);
            uxFileStorageGroup.EditValue = contextMode;

            // Both remembered paths are kept even though only one is applied now; they become
            // fallbacks for later source switches and for the dialog's start folder.
            storedLocalPath = settings.GetString("localPath", SelectedPath ?? string.Empty);
            storedIBard24Path = settings.GetString("iBard24Path", SelectedPath ?? string.Empty);
            string path = contextMode == 1 ? storedIBard24Path : storedLocalPath;

            // When the active source has no remembered path, the entry stored under the empty key
            // is tried, and then the current SelectedPath.
            if (path.IsNullOrEmpty())
            {
                path = settings.GetString(string.Empty, SelectedPath ?? string.Empty);
            }

            path = path == null ? string.Empty : path.Trim();

            // An invalid stored path leaves the current value in place and only puts an error on
            // the editor.
            if (ValidatePath(path))
            {
                SelectedPath = path;
            }
        }

        #endregion

        /// <summary>
        /// Kontrolka przycisku (etykiety)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpButton Button { get { return uxOpenButton; } }

        /// <summary>
        /// Kontrolka przycisku wywołującego menu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpPopupButton Popup { get { return uxFilePath; } }

        /// <summary>
        /// Flaga IsModified kontrolki.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsModified
        {
            get { return uxFilePath.IsModified; }
            set { uxFilePath.IsModified = value; }
        }

        private string _defaultPath;

        [Browsable(false)]
        public string DefaultPath
        {
            // Used on load when no path is set, and as the last fallback for the local path in
            // localAspPathMode0.
            get { return _defaultPath; }
            set { _defaultPath = value; }
        }

        /// <summary>
        /// Czy w kontrolce ma być widoczny jedynie przycisk otwierania
        /// </summary>
        [DefaultValue(false)]
        [Category("Picker Behavior")]
        [Description("Czy w kontrolce ma być widoczny jedynie przycisk otwierania")]
        public bool OpenButtonOnly
        {
            get
            {
                return openButtonOnly;
            }
            set
            {
                if (value != openButtonOnly)
                {
                    openButtonOnly = value;

                    // Fill-docking and bringing the button to the front covers the editor and the
                    // source group rather than hiding them; they stay in Controls.
                    if (openButtonOnly)
                    {
                        this.uxOpenButton.Dock = DockStyle.Fill;
                        this.uxOpenButton.BringToFront();
                    }
                    else
                    {
                        this.uxOpenButton.Dock = DockStyle.None;
                    }
                }
            }
        }

        protected override bool LazyScale
        {
            get { return true; }
        }

        #region ASP

        /// <summary>
        /// Tryb ASP
        /// </summary>
        [Description("Tryb ASP")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AspMode
        {
            get { return asp; }
            set
            {
                // Turning it on succeeds only outside design mode and when the session's
                // application object reports a non-zero CIV; otherwise the flag keeps its previous
                // value. Each successful enable creates a new RDPFile.
                if (value)
                {
                    bool res = false;

                    if (!DesignModeCheck.DesignMode)
                        res = ((IApplication)Optima.Common.Logic.OptimaContext.Instance.LoginData.Login.Application).CIV != 0;

                    if (res)
                    {
                        this.asp = true;
                        rdpFile = new RDPFile();
                    }
                }
                else
                {
                    this.asp = false;
                }
            }
        }

        public bool UseDataFromTerminalClient
        {
            get { return asp; }
            set
            {
                // Same flag as AspMode, but without the design mode and session checks; turning it
                // on always creates a new RDPFile.
                if (value)
                {
                    this.asp = true;
                    rdpFile = new RDPFile();
                }
                else
                {
                    this.asp = false;
                }
            }
        }

        private string SelectedPathFilePickerDialogAsp(FilePickerMode fileMode)
        {
            // Without an RDPFile no dialog is shown and the empty result is stored by ShowDialog.
            if (rdpFile == null) return string.Empty;

            ///do wyszukiwania bierzemy tylko ścieżkę nadrzędną (nie nazwę pliku)
            string pathToSearch = this.DirectoryExistsAsp(this.SelectedPath) ? this.SelectedPath : string.Empty;

            string outpath = pathToSearch;

            // The seed reaches the save and folder dialogs by reference, while the open dialog
            // starts from InitialDirectory and returns its choice through the out argument.
            switch (fileMode)
            {
                case FilePickerMode.OpenFile:
                    pathToSearch = this.rdpFile.ShowOpenFileDialog(out pathToSearch, this.Filter, this.InitialDirectory)
                    == DialogResult.OK ? pathToSearch : String.Empty;
                    break;

                case FilePickerMode.SaveFile:
                    pathToSearch = this.rdpFile.ShowSaveFileDialog(ref pathToSearch, this.Filter)
                    == DialogResult.OK ? pathToSearch : String.Empty;
                    break;

                case FilePickerMode.ChooseDirectory:
                    pathToSearch = this.rdpFile.FolderBrowserDialog(ref pathToSearch)
                    == DialogResult.OK ? pathToSearch : String.Empty;
                    break;
            }

            // A cancelled dialog or an empty answer returns the seed, which is SelectedPath only
            // when that is an existing client folder, and otherwise an empty string.
            if (string.IsNullOrEmpty(pathToSearch))
                pathToSearch = outpath;

            return pathToSearch;
        }

        private string SelectPathAsp(string p)
        {
            // Same climb as SelectPath, but each existence test asks the terminal client.
            while (!DirectoryExistsAsp(p) && !String.IsNullOrEmpty(p))
            {
                if (PathHelper.TryGetDirectoryName(p, out p) && !String.IsNullOrEmpty(p) && DirectoryExistsAsp(p))
                    break;
            }

            return p;
        }

        private Boolean DirectoryExistsAsp(string path)
        {
            // A null RDPFile or an empty path counts as no folder.
            return rdpFile != null && !string.IsNullOrEmpty(path) && rdpFile.DirectoryExist(path);
        }

        /// <summary>
        /// Metoda służąca wysyłania pliku do serwera
        /// </summary>
        public void SaveRemoteFile(string localPath, string remotePath, bool deleteLocalFile = true)
        {
            // Each transfer builds a new RemoteFileService over the current rdpFile.
            new RemoteFileService(rdpFile).SaveFile(localPath, remotePath, deleteLocalFile);
        }

        /// <summary>
        /// Metoda służąca pobierania pliku z serwera
        /// </summary>
        public string UploadRemoteFile(string remotePath)
        {
            return new RemoteFileService(rdpFile).Download(remotePath);
        }

        public string GetTempFileName
        {
            get
            {
                // Path.GetTempFileName creates a new empty file on every read and returns its
                // name.
                return Path.GetTempFileName();
            }
        }

        public void SaveInUserFileSystem(string UserSystemFileName, string OptimaSystemFileName, bool deleteLocalFile = true)
        {
            // Sends the server-side file OptimaSystemFileName to the client path
            // UserSystemFileName; the argument order is reversed compared with SaveRemoteFile's
            // local and remote paths.
            new RemoteFileService(rdpFile).SaveFile(OptimaSystemFileName, UserSystemFileName, deleteLocalFile);
        }

        public void SaveInOptimaFileSystem(string UserSystemFileName, string OptimaSystemFileName, bool deleteLocalFile = true)
        {
            // Copies the client file UserSystemFileName to OptimaSystemFileName through Download.
            new RemoteFileService(rdpFile).Download(UserSystemFileName, OptimaSystemFileName);
        }

        public void DeleteInOptimaFileSystem(string OptimaSystemFileName)
        {
            if (rdpFile != null)
                this.rdpFile.DeleteFile(OptimaSystemFileName);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The radio item values 0 and 1 set here are the numbers read everywhere as the source: 0
        /// local, 1 remote.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpMultiSourceFilePicker));
            this.uxOpenButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxFilePath = new Priteno.Common.View.WinForms.Controls.OpPopupButton();
            this.uxFileStorageGroup = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxLocalDisk = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxIBard24 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.keyboardHook = new Optima.Common.View.WinForms.Hooks.KeyboardHookComponent();

            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileStorageGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.uxOpenButton, "uxOpenButton");
            this.uxOpenButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOpenButton.ImageOptions.Image")));
            this.uxOpenButton.Name = "uxOpenButton";
            this.uxOpenButton.Click += new System.EventHandler(this.uxOpenButton_Click);
            // 
            // uxFilePath
            // 
            resources.ApplyResources(this.uxFilePath, "uxFilePath");
            this.uxFilePath.Name = "uxFilePath";
            this.uxFilePath.QueryDisplayText += new DevExpress.XtraEditors.Controls.QueryDisplayTextEventHandler(this.uxFilePath_QueryDisplayText);
            this.uxFilePath.Validated += new System.EventHandler(this.uxFilePath_Validated);
            this.uxFilePath.Validating += new System.ComponentModel.CancelEventHandler(this.uxFilePath_Validating);
            this.uxFilePath.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.uxFilePath.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.uxFilePath.Properties.ValidateOnEnterKey = true;

            // 
            // uxFileStorageGroup
            // 
            resources.ApplyResources(this.uxFileStorageGroup, "uxFileStorageGroup");
            this.uxFileStorageGroup.Name = "uxFileStorageGroup";
            this.uxFileStorageGroup.Properties.Appearance.Options.UseBackColor = true;
            this.uxFileStorageGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxFileStorageGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxLocalDisk,
            this.uxIBard24});
            //
            // uxLocalDisk
            //
            resources.ApplyResources(this.uxLocalDisk, "uxLocalDisk");
            this.uxLocalDisk.Value = 0;
            // 
            // uxIBard24
            // 
            resources.ApplyResources(this.uxIBard24, "uxIBard24");
            this.uxIBard24.Value = 1;
            
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.uxFileStorageGroup);
            this.Controls.Add(this.uxFilePath);
            this.Controls.Add(this.uxOpenButton);
            this.Name = "OpMultiSourceFilePicker";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileStorageGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);


        }

        /// <summary>
        /// Inicjalizacja drag and drop-a
        /// </summary>
        void InitializeDragAndDrop()
        {
            this.AllowDrop = true;
            // base.Initialize runs here, so a drag setup without Initialize would also skip the
            // base setup.
            base.Initialize();
            this.DragEnter += new DragEventHandler(OnDragEnter);
            this.DragDrop += new DragEventHandler(OnDragDrop);
        }

        /// <summary>
        /// Obsługa eventu dropFilePicker
        /// </summary>
        void OnDragEnter(object sender, DragEventArgs e)
        {
            // SaveFile never accepts drops; in the other modes a file drop shows the Move effect.
            if (Mode == FilePickerMode.SaveFile)
                return;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Obsługa eventu dropFilePicker
        /// </summary>
        void OnDragDrop(object sender, DragEventArgs e)
        {
            if (Mode == FilePickerMode.SaveFile)
                return;

            // Only the first dropped item is used: OpenFile takes it as it is, ChooseDirectory
            // takes its parent, so dropping the folder C:\a\b selects C:\a.
            var pathList = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string itemPath in pathList)
            {
                if (Mode == FilePickerMode.OpenFile)
                {
                    SelectedPath = itemPath;
                    break;
                }

                if (Mode == FilePickerMode.ChooseDirectory)
                {
                    SelectedPath = Path.GetDirectoryName(itemPath);
                    break;
                }
            }
        }

        /// <summary>
        /// Ustawienie filtra na pliki cdn
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Ustawienie filtra na pliki cdn")]
        public bool CdnFilter
        {
            get { return cdnFilter; }
            set
            {
                // Turning a preset off keeps the current Filter; when several presets are turned
                // on, the last one set wins. The same holds for the preset properties below.
                cdnFilter = value;
                if (value)
                    Filter = cdnFilterValue;
            }
        }

        /// <summary>
        /// Ustawienie filtra na pliki txt
        /// </summary>
        [Category("Behavior")]
        [Description("Ustawienie filtra na pliki txt")]
        [DefaultValue(false)]
        public bool TxtFilter
        {
            get { return txtFilter; }
            set
            {
                txtFilter = value;
                if (value)
                    Filter = txtFilterValue;
            }
        }

        /// <summary>
        /// Ustawienie filtra na pliki xml
        /// </summary>
        [Category("Behavior")]
        [Description("Ustawienie filtra na pliki xml")]
        [DefaultValue(false)]
        public bool XmlFilter
        {
            get { return xmlFilter; }
            set
            {
                xmlFilter = value;
                if (value)
                    Filter = xmlFilterValue;
            }
        }

        /// <summary>
        /// Ustawienie filtra na pliki MS Excel
        /// </summary>
        [Category("Behavior")]
        [Description("Ustawienie filtra na pliki MS Excel")]
        [DefaultValue(false)]
        public bool ExcelFilter
        {
            get { return excelFilter; }
            set
            {
                excelFilter = value;
                if (value)
                    Filter = excelFilterValue;
            }
        }

        /// <summary>
        /// Ustawienie filtra na pliki z eksportowanymi pozycjami dokumentów HaMag
        /// </summary>
        [Category("Behavior")]
        [Description("Ustawienie filtra na pliki z eksportowanymi pozycjami dokumentów HaMag")]
        [DefaultValue(false)]
        public bool DokHaMagFilter
        {
            get { return dokHaMagFilter; }
            set
            {
                dokHaMagFilter = value;
                if (value)
                    Filter = dokFilterValue;
            }
        }

        /// <summary>
        /// Ustawienie filtra na pliki Office
        /// </summary>
        [Category("Behavior")]
        [Description("Ustawienie filtra na pliki Office")]
        [DefaultValue(false)]
        public bool OfficeFilter
        {
            get { return officeFilter; }
            set
            {
                officeFilter = value;
                if (value)
                    Filter = officeFilterValue;
            }
        }

        /// <summary>
        /// Each entry uses the FileDialog.Filter form of description and patterns separated by a
        /// bar; a description comes from resources and the patterns are fixed.
        /// </summary>
        private string ExcelFileString { get { return HaMagFilePickerResources.DokumentyProgramuExcel + " (*.xls, *.xlsm, *.xlsx, *.xlsb)|*.xls;*.xlsm;*.xlsx;*.xlsb"; } }
        private string WordFileString { get { return HaMagFilePickerResources.DokumentyProgramuWord + " (*.doc, *.docm, *.docx)|*.doc;*.docm;*.docx"; } }
        private string PdfFileString { get { return string.Format(HaMagFilePickerResources.Pliki_0, "PDF") + " (*.pdf)|*.pdf"; } }
        private string CdnFileString { get { return string.Format(HaMagFilePickerResources.Pliki_0, "CDN") + " (*.cdn)|*.cdn"; } }
        private string TxtFileString { get { return string.Format(HaMagFilePickerResources.Pliki_0, "txt") + " (*.txt)|*.txt"; } }
        private string CsvFileString { get { return HaMagFilePickerResources.DokumentyProgramuExcel + " (*.csv)|*.csv"; } }
        private string XmlFileString { get { return string.Format(HaMagFilePickerResources.Pliki_0, "XML") + " (*.xml)|*.xml"; } }
        private string ImagesFileString { get { return HaMagFilePickerResources.PlikiGraficzne + " (*.bmp, *.gif, *.png, *.jpg, *.jpeg, *.jpe)|*.BMP;*.GIF;*.PNG;*.JPG;*.JPEG;*.JPE"; } }
        private string AllFilesString { get { return HaMagFilePickerResources.WszystkiePliki + " (*.*)|*.*"; } }
        /// <summary>
        /// Entries are joined with bars, so their order gives the one-based FilterIndex: here txt
        /// is 1, csv 2 and all files 3, which GetFilterIndex relies on.
        /// </summary>
        private string dokFilterValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(TxtFileString);
                sb.AppendFormat("|{0}", CsvFileString);
                sb.AppendFormat("|{0}", AllFilesString);
                return sb.ToString();
            }
        }
        /// <summary>
        /// Five entries in the order Word, Excel, PDF, images, all files.
        /// </summary>
        private string officeFilterValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(WordFileString);
                sb.AppendFormat("|{0}", ExcelFileString);
                sb.AppendFormat("|{0}", PdfFileString);
                sb.AppendFormat("|{0}", ImagesFileString);
                sb.AppendFormat("|{0}", AllFilesString);
                return sb.ToString();
            }
        }
        private string cdnFilterValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(CdnFileString);
                sb.AppendFormat("|{0}", AllFilesString);
                return sb.ToString();
            }
        }
        private string txtFilterValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(TxtFileString);
                sb.AppendFormat("|{0}", AllFilesString);
                return sb.ToString();
            }
        }
        private string xmlFilterValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(XmlFileString);
                sb.AppendFormat("|{0}", AllFilesString);
                return sb.ToString();
            }
        }
        private string excelFilterValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(ExcelFileString);
                sb.AppendFormat("|{0}", AllFilesString);
                return sb.ToString();
            }
        }
        /// <summary>
        /// Sprawdza czy nazwa pliku wybrana w formatce jest prawidłowa
        /// </summary>
        /// <param name="extension">nazwa rozszerzenia.</param>
        /// <returns>true- nazwa jest prawidłowa.</returns>
        public bool FileNameIsValid(string extension)
        {
            // An empty path fails. With an extension, ValidateFileName may rewrite SelectedPath
            // and then reports false, which ends the check; otherwise the file must exist, except
            // for the remote source, which is accepted without a lookup.
            bool isCorrect = !String.IsNullOrEmpty(SelectedPath);

            if (isCorrect && !String.IsNullOrEmpty(extension))
                isCorrect = ValidateFileName(extension);

            if (isCorrect)
            {
                isCorrect = IBard24Mode || FileHelper.FileExists(SelectedPath, AspMode);
            }

            return isCorrect;
        }

        /// <summary>
        /// Sprawdza i w razie potrzeby zmienia nazwę pliku
        /// </summary>
        /// <returns>true- nazwa jest prawidłowa.</returns>
        public bool ValidateFileName()
        {
            return ValidateFileName(String.Empty);
        }

        /// <summary>
        /// Sprawdza i w razie potrzeby zmienia nazwę pliku
        /// </summary>
        /// <param name="newExtension">Rozszerzenie nazwy pliku</param>
        /// <param name="prefix">Przedrostek nazwy pliku</param>
        /// <returns>true- nazwa jest prawidłowa.</returns>
        public bool ValidateFileName(string newExtension, string prefix = "")
        {
            return ValidateFileNameCore(newExtension, prefix);
        }

        /// <summary>
        /// Sprawdza i w razie potrzeby zmienia nazwę pliku
        /// </summary>
        /// <param name="newExtension">Rozszerzenie nazwy pliku</param>
        /// <param name="prefix">Przedrostek nazwy pliku</param>
        /// <returns>true- nazwa jest prawidłowa.</returns>
        bool ValidateFileNameCore(string newExtension, string prefix = "")
        {
            // Returns false when SelectedPath had to be rewritten, so callers learn that the path
            // changed; true when it was already in the valid form.
            string fName = GetValidFileName(SelectedPath, newExtension, prefix);
            if (fName != SelectedPath)
            {
                SelectedPath = fName;
                return false;
            }
            else
                return true;
        }

        string GetValidFileName(string f, string ext, string prefix = "")
        {

            // A null extension becomes empty, so the extension steps below are skipped.
            if (ext.IsNullOrEmpty())
                ext = String.Empty;

            // The prefix gets an underscore only when given, for example exp becomes exp_ before
            // the fixed stem.
            string prefix2 = String.Format("{0}optima", prefix.IsNullOrEmpty() ? String.Empty : prefix + "_");

            // An empty path gets a generated name: for the remote source the stem plus the
            // extension with a dot added when needed, for the local source a unique name from
            // FileHelper.
            string fr = String.IsNullOrEmpty(f) ? IBard24Mode
                ? String.Format("{0}{1}{2}", prefix2, ext.StartsWith(".") ? String.Empty : ".", ext)
                : FileHelper.UniqueFileName(prefix2, ext) : f;

            if (IBard24Mode)
                return AssureIBard24FileNameEndsWithExt(fr, ext, prefix);

            // The directory and file name are cleaned separately and joined again; an empty
            // cleaned name is replaced by a unique generated one.
            string path = FileHelper.MakeValidPath(Path.GetDirectoryName(fr));

            fr = FileHelper.MakeValidFileName(Path.GetFileName(f));


            fr = string.IsNullOrEmpty(fr) ? FileHelper.UniqueFileName(String.Format("{0}optima", prefix.IsNullOrEmpty() ? String.Empty : prefix + "_"), ext) : fr;

            fr = Path.Combine(path, fr);

            // The extension is forced, for example C:\out\report.txt with csv becomes
            // C:\out\report.csv, which makes ValidateFileNameCore report a rewrite.
            if (!String.IsNullOrEmpty(ext))
                fr = Path.ChangeExtension(fr, ext);

            return fr;
        }

        protected OpForm MainParentForm
        {
            get
            {
                // A null result is not cached, so the lookup repeats until the control sits on a
                // form.
                if (this.parentForm == null)
                {
                    Form parent = this.FindForm();
                    if (parent != null)
                    {
                        // When the form is hosted inside a control of another form that is not its
                        // MDI parent, the outer form is used if it is an OpForm; otherwise the
                        // control's own form.
                        if (parent.Parent != null && parent.Parent.FindForm() != parent.MdiParent)
                        {
                            this.parentForm = parent.Parent.FindForm() as OpForm;
                        }
                        else
                        {
                            this.parentForm = parent as OpForm;
                        }
                    }
                }

                return this.parentForm;
            }
        }

        void uxFileStorageGroup_AfterEditValueChanged(object sender, EventArgs e)
        {
            // Changes made while loading are ignored, including those from LoadDefaultSettings
            // during designer initialization.
            if (_isLoading) return;

            // Choosing the remote source first starts it; when it is not installed or Initialize
            // fails, the group goes back to 0 and no event is raised.
            if (IBard24Mode)
            {
                if (Optima.Common.Logic.IBard24.IBard24.IsInstalled)
                {
                    if (!new IBard24Starter(MainParentForm).Initialize("", ""))
                    {
                        uxFileStorageGroup.EditValue = 0;
                        return;
                    }
                }
                else
                {
                    uxFileStorageGroup.EditValue = 0;
                    return;
                }
            }

            // Listeners are told about the switch before the path is carried over to the new
            // source.
            OnFileStorageSourceModeChanged(EventArgs.Empty);

            BorderToolTipUpdateOnContextModeChange(SelectedPath);
        }

        void BorderToolTipUpdateOnContextModeChange(string selectedPath)
        {
            // An empty path has nothing to carry over.
            if (selectedPath.IsNullOrEmpty())
                return;

            string path;

            string fileName;
            // The file name is taken in the style of the path's own source; a path that cannot be
            // parsed gives an empty name.
            try
            {
                if (IsIBard24Path(selectedPath))
                    fileName = IBard24Path.GetFileName(selectedPath);
                else
                    fileName = Path.GetFileName(selectedPath) ?? string.Empty;
            }
            catch (System.Exception)
            {
                fileName = string.Empty;
            }

            if (IBard24Mode)
            {
                localAspPathMode1 = selectedPath;

                if (!IsIBard24Path(selectedPath))
                {
                    path = iBard24AspPathMode0;

                    path = path.IsNullOrEmpty() ? string.Empty : IBard24Path.GetParentFolderName(path);

                    this.SelectedPath = IBard24Path.Combine(path, fileName);
                }
            }
            else
            {
                iBard24AspPathMode1 = selectedPath;

                if (IsIBard24Path(selectedPath))
                {
                    path = localAspPathMode0;

                    path = path.IsNullOrEmpty() ? string.Empty : Path.GetDirectoryName(localAspPathMode0) ?? string.Empty;

                    this.SelectedPath = Path.Combine(path, fileName);
                }
                else
                {
                    // A local name without a folder, such as a.xml, gets the folder of the last
                    // local path; a full local path is kept as it is.
                    string currentPath = fileName.IsNullOrEmpty() ? string.Empty : Path.GetDirectoryName(selectedPath);

                    if (currentPath.IsNullOrEmpty())
                    {
                        path = localAspPathMode0;

                        path = path.IsNullOrEmpty() ? string.Empty : Path.GetDirectoryName(localAspPathMode0) ?? string.Empty;

                        this.SelectedPath = Path.Combine(path, fileName);
                    }
                }
            }

            // Validation runs at once so the error state matches the carried-over path.
            this.uxFilePath.ForceValidate();
        }

        private string localAspPathMode0
        {
            get
            {
                // Fallback chain for the local path: the path recorded at the last source switch,
                // then the one loaded from settings, then DefaultPath.
                string filePath = string.IsNullOrEmpty(localAspPathMode1) ? storedLocalPath : localAspPathMode1;

                if (string.IsNullOrEmpty(filePath)) filePath = DefaultPath;

                return filePath;
            }
        }

        private string localAspPathMode1;

        private string iBard24AspPathMode0
        {
            get
            {
                // Same chain for the remote path, without a DefaultPath step; a null ends as an
                // empty string.
                string filePath = string.IsNullOrEmpty(iBard24AspPathMode1) ? storedIBard24Path : iBard24AspPathMode1;

                if (string.IsNullOrEmpty(filePath)) filePath = string.Empty;

                return filePath;
            }
        }

        private string iBard24AspPathMode1;

        void OnFileStorageSourceModeChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = Events[FileStorageSourceModeChangedEvent] as EventHandler<EventArgs>;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Ustawia źródło plików zgodne ze wskazaną ścieżką
        /// </summary>
        /// <param name="selectedPath">ścieżka pliku</param>
        void set_SelectedPath_WithRightPath(string selectedPath)
        {
            // Only switches toward the remote source; a local path never sets the group back to 0.
            if (!String.IsNullOrEmpty(selectedPath))
                if (IsIBard24Path(selectedPath))
                    uxFileStorageGroup.EditValue = 1;
        }

        void OnSelectedPathChanged(SelectedPathChangedEventArgs e)
        {
            var handler = Events[SelectedPathChangedEvent] as EventHandler<SelectedPathChangedEventArgs>; 
            if (handler != null) handler(this, e);
        }

        void OnSelectedPathChanged()
        {
            OnSelectedPathChanged(new SelectedPathChangedEventArgs(this.SelectedPath));
        }

        void OnDialogShowing(CancelEventArgs e)
        {
            var handler = Events[DialogShowingEvent] as CancelEventHandler; 
            if (handler != null) handler(this, e);
        }

        public int ContextMode { get; set; }

        public string PathOnly(string selectedPath, bool addDefault = false)
        {
            // An empty input gives an empty folder, or with addDefault the remote root or the
            // default documents folder for the current ASP state.
            if (selectedPath.IsNullOrEmpty())
            {
                if (!addDefault) return string.Empty;

                return IBard24Mode ? IBard24StartupFolder : FileHelper.DefaultDocumentsFolder(asp);
            }

            // For a local path an existing folder is returned whole and any other path loses its
            // last part; for example, C:\exp\a.xml gives C:\exp.
            return IBard24Mode || IsIBard24Path(SelectedPath) ? IBard24Path.GetParentFolderName(SelectedPath) : DirectoryHelper.Exists(selectedPath, AspMode) ? selectedPath : Path.GetDirectoryName(selectedPath);
        }

        public bool FileExists()
        {
            // The remote source asks IBard24Support; the local and ASP sources need a non-empty
            // path that FileHelper finds.
            return IBard24Mode ? IBard24Support.FileExists(SelectedPath) : !String.IsNullOrEmpty(SelectedPath) && FileHelper.FileExists(SelectedPath, AspMode);
        }

        string IBard24FileName
        {
            get
            {
                // The name passed to the remote lookup in ShowDialog; a local path contributes
                // just its file name, so that name is offered again in the remote store.
                string path = this.SelectedPath;

                if (path.IsNullOrEmpty()) return string.Empty;

                return IsIBard24Path(path) ? IBard24Path.GetFileName(this.SelectedPath) : Path.GetFileName(path);
            }
        }
        public bool IsFileNameValid(string extension, string rdzenNazwyPliku)
        {
            bool result = true;
            string f = this.SelectedPath;

            if (String.IsNullOrEmpty(f))
                return true;

            // An empty path counts as valid; otherwise the editor must show no error before the
            // name is checked.
            result = this.uxFilePath.ErrorText.IsNullOrEmpty();
            if (result)
            {
                // A first call that rewrites the path returns false; the second call checks the
                // rewritten path and returns true when the rewrite is already in its valid form.
                result = ValidateFileName(extension, rdzenNazwyPliku);

                if (!result)
                {
                    result = ValidateFileName(extension, rdzenNazwyPliku);
                }
            }

            return result;
        }

        void set_locationPath(string filePath)
        {
            // A null path becomes empty before it is assigned.
            if (filePath.IsNullOrEmpty())
                filePath = string.Empty;

            // The source group is set from the prefix before the assignment, so the group matches
            // the path; a local path sets it to 0, unlike set_SelectedPath_WithRightPath.
            this.IBard24Mode = IsIBard24Path(filePath);

            this.SelectedPath = filePath;
        }

        bool IsIBard24Path(string filePath)
        {
            return !filePath.IsNullOrEmpty() && filePath.StartsWith(IBard24StartupFolder, StringComparison.InvariantCultureIgnoreCase);
        }

        void initialize()
        {
            if (!this.SelectedPath.IsNullOrEmpty()) return;

            this.set_locationPath(this.DefaultPath);
        }

        /// <summary>
        /// Zwraca path podany przez użytkownika, lub domyślny (jeśli nie określono)
        /// </summary>
        /// <param name="fileName">Nazwa pliku</param>
        /// <returns></returns>
        public string MakeCurrentAsDefaultFileName(string fileName = "")
        {
            // Returns the current path when one is set, otherwise the default built from fileName.
            string result = this.SelectedPath.IsNullOrEmpty() ? string.Empty : this.SelectedPath;

            if (!result.IsNullOrEmpty()) return result;

            return MakeDefaultFileName(fileName);
        }

        /// <summary>
        /// Zwraca domyślna ścieżkę
        /// </summary>
        /// <param name="fileName">Nazwa pliku</param>
        /// <returns></returns>
        public string MakeDefaultFileName(string fileName)
        {
            string result = this.SelectedPath.IsNullOrEmpty() ? string.Empty : this.SelectedPath;

            // Without fileName the current path, or empty, is returned.
            if (fileName.IsNullOrEmpty()) return result;

            // The folder comes from fileName, then from the current path, and as a last resort
            // from the remote root or the documents folder; for example, fileName report.xml with
            // SelectedPath C:\exp\old.xml gives C:\exp\report.xml.
            string defaultPath = PathOnly(fileName, true);

            if (defaultPath.IsNullOrEmpty())
                defaultPath = PathOnly(result, true);

            fileName = Path.GetFileName(fileName);

            fileName = FileHelper.MakeValidFileName(fileName);

            if (defaultPath.IsNullOrEmpty())
                return fileName;


            // The remote joining is used when the remote source is active or the current path
            // carries the remote prefix.
            if (IBard24Mode || IsIBard24Path(this.SelectedPath ?? string.Empty))
                return IBard24Path.Combine(defaultPath, fileName);

            return Path.Combine(defaultPath, fileName);
        }

        public void ReformatSelectedPathForDirMode()
        {
            // The path is trimmed in every mode; only a local ChooseDirectory path also gets a
            // trailing separator.
            if (this.SelectedPath != null)
                this.SelectedPath = this.SelectedPath.Trim();

            if (string.IsNullOrEmpty(this.SelectedPath)) return;

            // Files in other modes and remote paths keep their form.
            if (this.Mode != FilePickerMode.ChooseDirectory) return;

            if (IBard24Mode) return;

            this.SelectedPath = new DirectoryHelper().AddDirectorySeparatorChar(this.SelectedPath);
        }


        /// <summary>
        /// Czy w trybie iBard24
        /// </summary>
        [Browsable(false)]
        public bool IBard24Mode
        {
            get
            {
                // The source group holds a boxed int, 0 for the local item and 1 for the remote item.
                // Its first value came with the form's .resx, which is absent: read it as the rest of
                // this file does (ToInteger: nothing chosen yet is the local source, 0).
                return uxFileStorageGroup.EditValue.ToInteger() == 1;
            }
            private set
            {
                uxFileStorageGroup.EditValue = value ? 1 : 0;
            }
        }

        string AssureIBard24FileNameEndsWithExt(string finalLocation, string extension, string prefix)
        {
            // An empty location gives an empty result, which GetValidFileName returns as the new
            // path.
            if (finalLocation.IsNullOrEmpty()) return string.Empty;

            ///Corrects filePath started with double slash to path started with single slash
            if (finalLocation.StartsWith(@"//"))
                finalLocation = finalLocation.Substring(1);

            // The folder and name are split in the remote path style; the name is cleaned, and an
            // empty one becomes the prefix stem plus the extension.
            string path = IBard24Path.GetParentFolderName(finalLocation);

            string fileName = IBard24Path.GetFileName(finalLocation);

            string outputFile = FileHelper.MakeValidFileName(fileName);

            outputFile = string.IsNullOrEmpty(outputFile)
                ? string.Format("{0}optima.{1}", prefix.IsNullOrEmpty() ? string.Empty : prefix + "_", extension)
                : outputFile;

            if (!String.IsNullOrEmpty(extension))
                outputFile = IBard24Path.ChangeExtension(outputFile, extension);

            // With no folder the remote lookup is opened, seeded with the name only in SaveFile,
            // and its answer replaces the whole result.
            if (path.IsNullOrEmpty())
            {
                string iniital = Mode == FilePickerMode.SaveFile ? outputFile : string.Empty;

                path = new IBard24FileLookup().GetSelectedPath(
                        MainParentForm,
                        iniital,
                        Mode);

                outputFile = path;
            }
            else
            {
                outputFile = IBard24Path.Combine(path, outputFile);
            }

            return outputFile;
        }

        bool AssureIBard24FileNameExists(string val, out string errorInfo)
        {
            errorInfo = string.Empty;

            // Only SaveFile is checked; the other modes pass without a message.
            if (Mode != FilePickerMode.SaveFile) return true;

            if (val.IsNullOrBlank()) return false;

            string parentFolder = IBard24Path.GetParentFolderName(val);

            string filename = IBard24Path.FileName(val);

            // A name without a folder passes when the name is not empty; a blank value has already
            // failed without a message.
            if (parentFolder.IsNullOrBlank())
            {
                return !filename.IsNullOrEmpty();
            }

            // A folder without write privilege fails with a message from the message manager
            // naming that folder.
            if (!IBard24Support.CheckFolderWritePrivilage(parentFolder, false))
            {
                errorInfo = MainParentForm.Context.MessageManager.GetMessage((OptimaMessageId)30668, new MessageParameter("%1", parentFolder)).MessageText;
                return false;
            }

            // An existing file still passes but leaves a notice naming the file and folder in
            // errorInfo, which ValidatePath(string) then shows on the editor.
            if (IBard24Support.FileExists(filename, parentFolder))
            {
                errorInfo = string.Format(Optima.Common.View.WinForms.Properties.Resources.OpMultiSourceFilePicker_Plik_o_nazwie_0_juz_znajduje_sie_w_katalogu_1, filename, parentFolder);
                return true;
            }

            return true;
        }

        /// <summary>
        /// Klasa służąca do obsługi IBard24
        /// </summary>
        public IIBard24WinFormsSupport IBard24Support
        {
            // The first read fixes the form the support object is bound to; reading it before the
            // control sits on a form passes a null form.
            get { return _iBard24Support ?? (_iBard24Support = new IBard24WinFormsSupport(MainParentForm, OptimaContext.Instance)); }
        }

        string IBard24StartupFolder
        {
            get { return "iBard24://"; }
        }

        /// <summary>
        /// Zapis pliku na zdalnym serwerze za pomocą iBard24
        /// </summary>
        /// <param name="localPath">Ścieżka lokalna pliku z którego zostanie wysłany plik</param>
        /// <param name="destinationPath">Ścieżka iBard24 pliku w którym pliki zostaną zapisane</param>
        /// <param name="deleteLocalFile">Informacja czy plik tymczasowy ma zostać użunięty</param>
        public void SaveIBard24File(string localPath, string destinationPath, bool deleteLocalFile = true)
        {
            IBard24Support.SaveFile(localPath, destinationPath, deleteLocalFile);
        }

        /// <summary>
        /// Odczyt pliku z zdalnego serwera za pomocą iBard24
        /// </summary>
        /// <returns>Zwraca ścieżkę lokalną pliku</returns>
        public string UploadIBard24File()
        {
            // Fetches SelectedPath from the remote store and returns the local path of the copy;
            // FileToOpenRealName uses it for the remote source.
            return IBard24Support.DownloadFile(0, SelectedPath);
        }
    }
}
