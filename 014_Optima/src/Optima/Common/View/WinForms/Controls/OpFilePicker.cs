/*
 * A WinForms user control that lets the user pick a file path or a folder, either by typing into
 * an inner DevExpress editor or through a browse button, with an optional drop-down grid of
 * default items. Mode decides which standard dialog is created: open, save or folder browser. Each
 * dialog-related setter stores its value in a field and then copies every field onto the current
 * dialog through opSyncerPropWithCommonDialog, except between BeginInit and EndInit. ShowDialog
 * shows that dialog, or sends the choice through the RdpFileChecking object when ModeUcRd is true,
 * and writes the result to SelectedPath, which is the editor's EditValue. Edit-value changes and
 * editor validation re-check the path, mark errors, and may create a folder or reopen the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.Common;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Design.Designers;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Logic.Helpers;
using System.IO;
using Optima.Common.Logic.Asp;

using IInnerControlHost = InnerControls.IInnerControlHost;
using OpFilePickerDesigner = Priteno.Common.View.WinForms.Design.Designers.OpFilePickerDesigner;
using OpPopupButton = Priteno.Common.View.WinForms.Controls.OpPopupButton;
using OpPopupContainer = Priteno.Common.View.WinForms.Controls.OpPopupContainer;
namespace Optima.Common.View.WinForms.Controls
{
  /// <summary>
  /// Most of the interface members forward to the inner editor opUxFilePath, so error text,
  /// tooltips, the modified flag and the edit value all live on that editor rather than on this
  /// control.
  /// </summary>
  [Designer(typeof(OpFilePickerDesigner))]
  [ToolboxItem(true)]
  public class OpFilePicker : OpUserControl, IReadOnlySupport, IEditValueControl, IEditValueView, INamedValue, IInnerControlHost, IErrorControl, IPersistDefaultSettings
  {
    /// <summary>
    /// Backing field for ExpandEnvironmentVariables, hidden from the debugger's variable view.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool opRegKeyExpandEnvironmentVariables;
    /// <summary>
    /// Static keys under which handlers are stored in the Events list; the static constructor
    /// creates them, one per event.
    /// </summary>
    private static readonly object opEvModeChanged;
    private static readonly object opEvSelectedPathChanged;
    private static readonly object opEvDialogShowing;
    /// <summary>
    /// Backing field for AllowDropDown; when true, the popup grid of DefaultItems is attached to
    /// the editor.
    /// </summary>
    private bool opPrivFlagAllowDropDown;
    private FilePickerMode opPropMode;
    /// <summary>
    /// Holds the dialog that matches opPropMode. It is replaced in OnModeChanged and is null until
    /// that first runs. The three typed accessors below cast it, so they may only be used under the
    /// matching mode.
    /// </summary>
    private CommonDialog opPropCommonDialog;
    /// <summary>
    /// True from BeginInit until a counted EndInit; while it is true, opSyncerPropWithCommonDialog
    /// returns without touching the dialog.
    /// </summary>
    private bool opPrivFlagEndInit;
    /// <summary>
    /// Set to true only while ShowDialog writes a local dialog result into SelectedPath. It tells
    /// the SelectedPath setter to skip re-syncing the dialog and tells opOnEditValueChanged to
    /// raise SelectedPathChanged.
    /// </summary>
    private bool opPrivLoadedSelectedFromItems;
    private readonly FilePickerItemCollection opPrivCollFilePickerItems;
    private bool opPropFlagShowOnlyLastPathPart;
    private bool opPropFlagButtonChangeOnly;
    private bool opPrivFlagIsReadOnly;
    /// <summary>
    /// Set only as the constructor's last step. Until then EndInit returns early, including the
    /// EndInit call made inside opCreateObjectsUI.
    /// </summary>
    private readonly bool opPrivFlagComponentInitialized;
    private bool opPrivFlagHidePathEditor;
    private string opPrivStrTitle;
    private string opPrivStrDefaultExt;
    private bool opPrivFlagAddExtension;
    /// <summary>
    /// Three-state value; ActualCheckFileExists resolves Default according to the mode.
    /// </summary>
    private DefaultBoolean opPrivFlagCheckFileExists;
    private bool opPrivFlagCheckPathExists;
    private bool opPrivFlagDereferenceLinks;
    private bool opPrivFlagCreatePrompt;
    private bool opPrivFlagOverwritePrompt;
    private bool opPrivFlagReadOnlyChecked;
    private bool opPrivFlagShowReadOnly;
    private string opPrivStrFilter;
    private int opPrivIntFilterIndex;
    private bool opPrivFlagRestoreDirectory;
    private bool opPrivFlagShowHelp;
    private bool opPrivFlagValidateNames;
    private bool opPrivFlagSupportMultiDottedExtensions;
    private bool opPrivFlagShowNewFolderButton;
    /// <summary>
    /// Copied to FolderBrowserDialog.RootFolder when in ChooseDirectory mode.
    /// </summary>
    private Environment.SpecialFolder opPrivEnumRootFolder;
    private string opPrivStrInitialDirectory;
    /// <summary>
    /// Decides whether ValidatePath checks that the file or folder exists; see
    /// ValidatePathExistsCore.
    /// </summary>
    private PathValidation opPrivEnumValidatePathExists;
    /// <summary>
    /// Raw setting; ActualInvalidPathAction turns Default into a mode-specific action.
    /// </summary>
    private InvalidPathAction opPrivEnumInvalidPathAction;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UseDataFromTerminalClientEnum opPrivEnumUseDataFromTerminalClient;
    /// <summary>
    /// Created lazily by RdpFileChecking and reused for all later remote checks and dialogs.
    /// </summary>
    private RDPFileLib.RDPFile opPrivRdpFile;
    private static readonly object EvReadOnlyChanged;
    /// <summary>
    /// The popup parts below are built only by opCreateFilesList when AllowDropDown is switched on.
    /// They stay null otherwise, which is why OnLoad, ToolTipController and
    /// opAdjustWidthOfPopupContainer check for null first.
    /// </summary>
    private OpPopupContainer opUxFilePopupContainer;
    private OpSublistGrid opUxDefaultFilesGrid;
    private OpGridSublistView opUxDefaultFilesGridView;
    private OpGridColumn opUxNameColumn;
    private OpGridColumn opUxDescriptionColumn;
    private static readonly object EvEditValueChanged;
    private static readonly object EvAfterEditValueChanged;
    /// <summary>
    /// Backing field for PersistModeValue; when true, the settings methods also save and restore
    /// Mode.
    /// </summary>
    private bool opRegKeyPersistModeValue;
    /// <summary>
    /// Disposed in Dispose when it is non-null.
    /// </summary>
    private IContainer opFilePicker_component;
    /// <summary>
    /// The browse button; a click opens ShowDialog.
    /// </summary>
    private OpButton opUxEditButton;
    /// <summary>
    /// The inner popup editor whose EditValue is the selected path.
    /// </summary>
    internal OpPopupButton opUxFilePath;

    /// <summary>
    /// Leaves a 2-pixel left margin and no margin on the other sides.
    /// </summary>
    protected override Padding DefaultMargin => new Padding(2, 0, 0, 0);

    [Category("Picker Behavior")]
    [Description("Rozwijanie zmiennych środowiskowych")]
    public bool ExpandEnvironmentVariables
    {
      get => this.opRegKeyExpandEnvironmentVariables;
      set => this.opRegKeyExpandEnvironmentVariables = value;
    }

    [Category("Picker Behavior")]
    [Description("Zmiana trybu pracy")]
    public event EventHandler<EventArgs> ModeChanged
    {
      add => Events.AddHandler(OpFilePicker.opEvModeChanged, value);
      remove => Events.RemoveHandler(OpFilePicker.opEvModeChanged, value);
    }

    /// <summary>
    /// Invokes the handlers stored under opEvModeChanged; does nothing when none are attached.
    /// </summary>
    private void OpOnModeChanged(EventArgs a)
    {
      EventHandler<EventArgs> eventHandler = (EventHandler<EventArgs>) Events[OpFilePicker.opEvModeChanged];
      if (eventHandler == null)
        return;
      eventHandler(this, a);
    }

    [Category("Picker Behavior")]
    [Description("Zmiana wybranej ścieżki")]
    public event EventHandler<SelectedPathChangedEventArgs> SelectedPathChanged
    {
      add => Events.AddHandler(OpFilePicker.opEvSelectedPathChanged, value);
      remove => Events.RemoveHandler(OpFilePicker.opEvSelectedPathChanged, value);
    }

    private void OpOnSelectedPathChanged(SelectedPathChangedEventArgs a)
    {
      EventHandler<SelectedPathChangedEventArgs> eventHandler = (EventHandler<SelectedPathChangedEventArgs>) Events[OpFilePicker.opEvSelectedPathChanged];
      if (eventHandler == null)
        return;
      eventHandler(this, a);
    }

    /// <summary>
    /// Wraps the current SelectedPath in the event args. It is called from opOnValidated when the
    /// editor is modified and from opOnEditValueChanged while a dialog result is being loaded.
    /// </summary>
    private void opRaiseOnSelectedPathChanged() => this.OpOnSelectedPathChanged(new SelectedPathChangedEventArgs(this.SelectedPath));

    [Category("Picker Behavior")]
    [Description("Zmiana wybranej ścieżki")]
    public event CancelEventHandler DialogShowing
    {
      add => Events.AddHandler(OpFilePicker.opEvDialogShowing, value);
      remove => Events.RemoveHandler(OpFilePicker.opEvDialogShowing, value);
    }

    /// <summary>
    /// Handlers can set Cancel to stop ShowDialog before any dialog opens.
    /// </summary>
    private void OpOnDialogShowing(CancelEventArgs a)
    {
      CancelEventHandler cancelEventHandler = (CancelEventHandler) Events[OpFilePicker.opEvDialogShowing];
      if (cancelEventHandler == null)
        return;
      cancelEventHandler(this, a);
    }

    /// <summary>
    /// Direct casts, so an accessor throws InvalidCastException if the dialog is of another type;
    /// opSyncerPropWithCommonDialog picks the accessor from the mode, which matches because the
    /// dialog is recreated on every mode change.
    /// </summary>
    private OpenFileDialog opPropOpenFileDialog => (OpenFileDialog) this.opPropCommonDialog;

    private SaveFileDialog opPropSaveFileDialog => (SaveFileDialog) this.opPropCommonDialog;

    private FolderBrowserDialog opPropFolderBrowserDialog => (FolderBrowserDialog) this.opPropCommonDialog;

    /// <summary>
    /// The field values mirror the DefaultValue attributes on the matching properties, so the
    /// designer's reset and serialization agree with what a new instance holds.
    /// </summary>
    public OpFilePicker()
    {
      opRegKeyExpandEnvironmentVariables = false;
      opPrivFlagAllowDropDown = false;
      opPropCommonDialog = null;
      opPrivFlagEndInit = false;
      opPrivLoadedSelectedFromItems = false;
      opPrivCollFilePickerItems = new FilePickerItemCollection();
      this.opPropFlagShowOnlyLastPathPart = false;
      this.opPropFlagButtonChangeOnly = false;
      opPrivFlagIsReadOnly = false;
      opPrivFlagComponentInitialized = false;
      opPrivFlagHidePathEditor = false;
      opPrivStrTitle = string.Empty;
      opPrivStrDefaultExt = string.Empty;
      opPrivFlagAddExtension = true;
      opPrivFlagCheckFileExists = DefaultBoolean.Default;
      opPrivFlagCheckPathExists = true;
      opPrivFlagDereferenceLinks = true;
      opPrivFlagShowNewFolderButton = true;
      opPrivStrFilter = string.Empty;
      opPrivIntFilterIndex = 1;
      opPrivFlagRestoreDirectory = true;
      opPrivFlagShowReadOnly = false;
      opPrivFlagReadOnlyChecked = false;
      opPrivFlagShowHelp = false;
      opPrivFlagSupportMultiDottedExtensions = false;
      opPrivFlagValidateNames = true;
      opPrivStrInitialDirectory = string.Empty;
      opPrivFlagCreatePrompt = false;
      opPrivFlagOverwritePrompt = true;
      opPrivEnumRootFolder = Environment.SpecialFolder.Desktop;
      opPrivEnumValidatePathExists = PathValidation.True;
      opPrivEnumInvalidPathAction = InvalidPathAction.Default;
      opPrivEnumUseDataFromTerminalClient = UseDataFromTerminalClientEnum.None;
      opPrivRdpFile = null;
      opRegKeyPersistModeValue = false;
      opFilePicker_component = null;
      // Has to run before the event hookups below, because it creates opUxFilePath and
      // opUxEditButton.
      opCreateObjectsUI();
      //base class property that need re-write
      base.AutoValidate = AutoValidate.EnableAllowFocusChange;
      // Matches the DefaultValue(Never) attribute on PersistenceMode.
      this.PersistenceMode = ControlSettingPersistenceMode.Never;

      opUxFilePath.EditValueChanged += new EventHandler(this.opOnEditValueChanged);
      opUxFilePath.AfterEditValueChanged += new EventHandler(this.opOnAfterEditValueChanged);
      // From here on, EndInit calls do their full work.
      opPrivFlagComponentInitialized = true;
    }

    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Możliwość wyboru tylko przez przycisk.")]
    public bool ButtonChangeOnly
    {
      get => opPropFlagButtonChangeOnly;

      // Makes only the editor read-only and leaves the browse button usable; opUpdateReadOnlyState
      // combines it with ReadOnly.
      set
      {
        if (opPropFlagButtonChangeOnly == value)
          return;
        opPropFlagButtonChangeOnly = value;
        opUpdateReadOnlyState();
      }
    }

    [Category("Behavior")]
    [Description("Możliwość ukrycia edytora ścieżki.")]
    [DefaultValue(false)]
    public bool HidePathEditor
    {
      get => opPrivFlagHidePathEditor;

      // Only hides the editor; the button and the stored path are unchanged.
      set
      {
        if (opPrivFlagHidePathEditor == value)
          return;
        opPrivFlagHidePathEditor = value;
        opUxFilePath.Visible = !value;
      }
    }

    [Category("Picker Behavior")]
    [Description("Czy pokazywać drop-down'a z elementami domyślnymi.")]
    [DefaultValue(false)]
    public bool AllowDropDown
    {
      get => opPrivFlagAllowDropDown;

      // Each switch to true builds a new popup container and grid; switching to false removes the
      // editor buttons and detaches the popup.
      set
      {
        if (opPrivFlagAllowDropDown == value)
          return;
        opPrivFlagAllowDropDown = value;
        opUpdateAccordingDropDownPermission();
      }
    }

    /// <summary>
    /// RefreshProperties.All makes the property grid re-read everything, since
    /// ActualCheckFileExists, ActualInvalidPathAction and the tooltips depend on the mode.
    /// </summary>
    [Category("Picker Behavior")]
    [Description("Tryb wyboru.")]
    [DefaultValue(FilePickerMode.OpenFile)]
    [RefreshProperties(RefreshProperties.All)]
    public FilePickerMode Mode
    {
      get => opPropMode;

      // Setting the current value again neither recreates the dialog nor raises ModeChanged.
      set
      {
        if (opPropMode == value)
          return;
        opPropMode = value;
        this.OnModeChanged();
      }
    }

    [Description("Czy pokazywać tylko ostatni fragment ścieżki.")]
    [DefaultValue(false)]
    [Category("Picker Behavior")]
    public bool ShowOnlyLastPathPart
    {
      get => opPropFlagShowOnlyLastPathPart;

      // Read by opOnQueryDisplayText; changing it does not repaint the editor by itself.
      set => opPropFlagShowOnlyLastPathPart = value;
    }

    [Category("Picker Behavior")]
    [Description("Kolekcja elementów domyślnych.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public FilePickerItemCollection DefaultItems => opPrivCollFilePickerItems;

    [DefaultValue(typeof (AutoValidate), "EnableAllowFocusChange")]
    public override AutoValidate AutoValidate
    {
      get => base.AutoValidate;

      set => base.AutoValidate = value;
    }

    /// <summary>
    /// The dialog is recreated first, so that the sync which follows targets the right dialog type;
    /// settings reach the new dialog only from the fields. Tooltips and status messages are then
    /// reset to the mode's defaults, which replaces any text set through Title. Finally the path is
    /// revalidated and ModeChanged is raised.
    /// </summary>
    protected virtual void OnModeChanged()
    {
      this.opPropCommonDialog = this.opCreateCommonDialog();
      opSyncerPropWithCommonDialog();
      //standard attributes
      var strTooltip = opGetTextTooltip();
      opUxEditButton.ToolTip = strTooltip;
      uxStatusMessageProvider.SetStatusMessage(((BaseControl) opUxEditButton), strTooltip);
      //openPath
      var strTooltipEditor = this.opGetTextTooltipEditor();
      opUxFilePath.ToolTip = strTooltipEditor;
      uxStatusMessageProvider.SetStatusMessage(opUxFilePath, strTooltipEditor);

      // The InvalidPathAction setter rejects CreateDirectory in OpenFile mode. Resetting to
      // Default here makes ActualInvalidPathAction ShowDialog for this mode.
      if (opPropMode == FilePickerMode.OpenFile)
        this.InvalidPathAction = InvalidPathAction.Default;
      // The same path can be valid in one mode and invalid in another, for example an existing
      // folder in ChooseDirectory versus OpenFile.
      this.opSyncerAfterChangeOfPropValue();
      this.OpOnModeChanged(EventArgs.Empty);
    }

    private string opGetTextTooltip()
    {
      return this.Mode == FilePickerMode.ChooseDirectory ? OpFilePickerResources.ChooseDirectoryButtonTooltip : OpFilePickerResources.FileButtonTooltip;
    }

    private string opGetTextTooltipEditor()
    {
      return this.Mode == FilePickerMode.ChooseDirectory ? OpFilePickerResources.ChooseDirectoryEditTooltip : OpFilePickerResources.FileEditTooltip;
    }

    /// <summary>
    /// Any mode other than OpenFile and SaveFile, ChooseDirectory included, gets a folder browser.
    /// </summary>
    private CommonDialog opCreateCommonDialog()
    {
      switch (opPropMode)
      {
        case FilePickerMode.OpenFile:
          return new OpenFileDialog();
        case FilePickerMode.SaveFile:
          return new SaveFileDialog();
        default:
          return new FolderBrowserDialog();
      }
    }

    [Description("The string to display in dialog title, editor tooltip and status message.")]
    [DefaultValue("")]
    [Category("Appearance")]
    [Localizable(true)]
    public string Title
    {
      get => opPrivStrTitle;

      // The title also becomes the editor's tooltip and status message, and goes to the dialog's
      // Title, or its Description in folder mode; a later Mode change overwrites the tooltip
      // again.
      set
      {
        if (opPrivStrTitle == value)
          return;
        opPrivStrTitle = value;
        opUxFilePath.ToolTip = value;
        uxStatusMessageProvider.SetStatusMessage(opUxFilePath, value);
        opSyncerPropWithCommonDialog();
      }
    }

    [DefaultValue(UseDataFromTerminalClientEnum.None)]
    [Category("Picker Behavior")]
    [Description("Tryb pobierania danych z komutera klienta w połączeniu terminalowym. Domyślnie None.")]
    public UseDataFromTerminalClientEnum UseDataFromTerminalClientMode { get => this.opPrivEnumUseDataFromTerminalClient; set => this.opPrivEnumUseDataFromTerminalClient = value; }

    [Category("Picker Behavior")]
    [Description("Controls whether new folder button should be visible in dialog box.")]
    [DefaultValue(true)]
    public bool ShowNewFolderButton
    {
      get => opPrivFlagShowNewFolderButton;

      set
      {
        if (opPrivFlagShowNewFolderButton == value)
          return;
        opPrivFlagShowNewFolderButton = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Description("The location of the root folder from which to start browsing.")]
    [DefaultValue(Environment.SpecialFolder.Desktop)]
    [Category("Picker Behavior")]
    public Environment.SpecialFolder RootFolder
    {
      get => opPrivEnumRootFolder;

      set
      {
        if (opPrivEnumRootFolder == value)
          return;
        opPrivEnumRootFolder = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Description("Controls whether extensions are automaticly added to file names")]
    [Category("Picker Behavior")]
    [DefaultValue(true)]
    public bool AddExtension
    {
      get => opPrivFlagAddExtension;

      set
      {
        if (opPrivFlagAddExtension == value)
          return;
        opPrivFlagAddExtension = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Description("Checks that the specified file exists before returning from dialog. Default is True for OpenFileMode, False for SaveFileMode, irrevelant for ChooseDirectoryMode.")]
    [Category("Picker Behavior")]
    [DefaultValue(DefaultBoolean.Default)]
    public DefaultBoolean CheckFileExists
    {
      get => opPrivFlagCheckFileExists;

      set
      {
        if (opPrivFlagCheckFileExists == value)
          return;
        opPrivFlagCheckFileExists = value;
        opSyncerPropWithCommonDialog();
      }
    }

    /// <summary>
    /// Passes the test "mode is OpenFile" to ToBool, so, as the CheckFileExists description states,
    /// Default means true when opening and false when saving. True and False are used as given.
    /// </summary>
    private bool ActualCheckFileExists
    {
      get
      {
        return opPrivFlagCheckFileExists.ToBool(this.opPropMode == FilePickerMode.OpenFile);
      }
    }

    [DefaultValue(true)]
    [Description("Checks that the specified path exists before returning from dialog")]
    [Category("Picker Behavior")]
    public bool CheckPathExists
    {
      get => opPrivFlagCheckPathExists;

      set
      {
        if (opPrivFlagCheckPathExists == value)
          return;
        opPrivFlagCheckPathExists = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [DefaultValue("")]
    [Description("Default file extension")]
    public string DefaultExt
    {
      get => opPrivStrDefaultExt;

      set
      {
        if (opPrivStrDefaultExt == value)
          return;
        opPrivStrDefaultExt = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Description("Controls whether shourtcuts should be dereferenced")]
    [Category("Picker Behavior")]
    [DefaultValue(true)]
    public bool DereferenceLinks
    {
      get => opPrivFlagDereferenceLinks;

      set
      {
        if (opPrivFlagDereferenceLinks == value)
          return;
        opPrivFlagDereferenceLinks = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [Description("The file filters to display in the dialog box, for example, \"C# files|*.cs|All files|*.*\".")]
    [DefaultValue("")]
    public string Filter
    {
      get => opPrivStrFilter;

      set
      {
        if (opPrivStrFilter == value)
          return;
        opPrivStrFilter = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [Description("The index of the filter selected in the dialog box. Indexing starts from 1.")]
    [DefaultValue(1)]
    public int FilterIndex
    {
      get => opPrivIntFilterIndex;

      set
      {
        if (opPrivIntFilterIndex == value)
          return;
        opPrivIntFilterIndex = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Description("Controls whether dialog box restores the curent directory before closing.")]
    [Category("Picker Behavior")]
    [DefaultValue(true)]
    public bool RestoreDirectory
    {
      get => opPrivFlagRestoreDirectory;

      set
      {
        if (opPrivFlagRestoreDirectory == value)
          return;
        opPrivFlagRestoreDirectory = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [DefaultValue(false)]
    [Description("Enables Help button.")]
    public bool ShowHelp
    {
      get => opPrivFlagShowHelp;

      set
      {
        if (opPrivFlagShowHelp == value)
          return;
        opPrivFlagShowHelp = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [DefaultValue(false)]
    [Description("Controls whether multi-dotted extensions are supported.")]
    public bool SupportMultiDottedExtensions
    {
      get => opPrivFlagSupportMultiDottedExtensions;

      set
      {
        if (opPrivFlagSupportMultiDottedExtensions == value)
          return;
        opPrivFlagSupportMultiDottedExtensions = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [Description("Controls whether the dialog box ensures that file names do not contain invalid characters.")]
    [DefaultValue(true)]
    public bool ValidateNames
    {
      get => opPrivFlagValidateNames;

      set
      {
        if (opPrivFlagValidateNames == value)
          return;
        opPrivFlagValidateNames = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [Description("The initial directory of dialog box.")]
    [DefaultValue("")]
    public string InitialDirectory
    {
      get => opPrivStrInitialDirectory;

      set
      {
        if (opPrivStrInitialDirectory == value)
          return;
        opPrivStrInitialDirectory = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [Description("Controls whether to prompt the user when an existing file is about to be overwritten. Works only when 'ValidateNames' is true.")]
    [DefaultValue(false)]
    public bool CreatePrompt
    {
      get => opPrivFlagCreatePrompt;

      set
      {
        if (opPrivFlagCreatePrompt == value)
          return;
        opPrivFlagCreatePrompt = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Description("Controls whether to prompt the user when an existing file is about to be overwritten. Works only when 'ValidateNames' is true.")]
    [Category("Picker Behavior")]
    [DefaultValue(true)]
    public bool OverwritePrompt
    {
      get => opPrivFlagOverwritePrompt;

      set
      {
        if (opPrivFlagOverwritePrompt == value)
          return;
        opPrivFlagOverwritePrompt = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Description("The state of read-only checkbox in dialog.")]
    [DefaultValue(false)]
    [Category("Picker Behavior")]
    public bool ReadOnlyChecked
    {
      get => opPrivFlagReadOnlyChecked;

      set
      {
        if (opPrivFlagReadOnlyChecked == value)
          return;
        opPrivFlagReadOnlyChecked = value;
        opSyncerPropWithCommonDialog();
      }
    }

    [Category("Picker Behavior")]
    [Description("Controls whether to show read-only checkbox in dialog.")]
    [DefaultValue(false)]
    public bool ShowReadOnly
    {
      get => opPrivFlagShowReadOnly;

      set
      {
        if (opPrivFlagShowReadOnly == value)
          return;
        opPrivFlagShowReadOnly = value;
        opSyncerPropWithCommonDialog();
      }
    }

    /// <summary>
    /// Copies every stored setting onto the current dialog, choosing the overload by mode. It is
    /// skipped during initialization; EndInit runs it once at the end.
    /// </summary>
    private void opSyncerPropWithCommonDialog()
    {
      if (opPrivFlagEndInit)
        return;
      switch (opPropMode)
      {
        case FilePickerMode.OpenFile:
          this.opSyncerPropWithDialog(this.opPropOpenFileDialog);
          break;
        case FilePickerMode.SaveFile:
          this.opSyncerPropWithDialog(this.opPropSaveFileDialog);
          break;
        case FilePickerMode.ChooseDirectory:
          this.opSyncerPropWithDialog(this.opPropFolderBrowserDialog);
          break;
      }
    }

    /// <summary>
    /// The dialog starts in the nearest existing folder of SelectedPath, falling back to
    /// InitialDirectory; the Title becomes the folder dialog's Description.
    /// </summary>
    private void opSyncerPropWithDialog(FolderBrowserDialog pobjDialog)
    {
      pobjDialog.Description = this.Title;
      pobjDialog.ShowNewFolderButton = this.ShowNewFolderButton;
      pobjDialog.RootFolder = this.RootFolder;
      pobjDialog.SelectedPath = this.opCalculateFolderForNewOpenDialog(this.SelectedPath, this.InitialDirectory);
    }

    /// <summary>
    /// The FileDialog settings common to both dialogs are copied first, then the save-only prompts.
    /// </summary>
    private void opSyncerPropWithDialog(SaveFileDialog pobjDialog)
    {
      opPrivSyncPropWithDialog((FileDialog) pobjDialog);
      pobjDialog.CreatePrompt = this.CreatePrompt;
      pobjDialog.OverwritePrompt = this.OverwritePrompt;
    }

    /// <summary>
    /// The FileDialog settings common to both dialogs are copied first, then the open-only
    /// read-only checkbox settings.
    /// </summary>
    private void opSyncerPropWithDialog(OpenFileDialog pobjDialog)
    {
      opPrivSyncPropWithDialog((FileDialog) pobjDialog);
      pobjDialog.ShowReadOnly = this.ShowReadOnly;
      pobjDialog.ReadOnlyChecked = this.ReadOnlyChecked;
    }

    private void opPrivSyncPropWithDialog(FileDialog pobjDialog)
    {
      pobjDialog.AddExtension = this.AddExtension;
      pobjDialog.CheckFileExists = this.ActualCheckFileExists;
      pobjDialog.CheckPathExists = this.CheckPathExists;
      pobjDialog.DefaultExt = this.DefaultExt;
      pobjDialog.DereferenceLinks = this.DereferenceLinks;
      pobjDialog.Filter = this.Filter;
      pobjDialog.FilterIndex = this.FilterIndex;
      // The dialog opens in the closest existing ancestor of the current path, so a path whose
      // folder was deleted still opens near it.
      pobjDialog.InitialDirectory = this.opCalculateFolderForNewOpenDialog(this.SelectedPath, this.InitialDirectory);
      pobjDialog.RestoreDirectory = this.RestoreDirectory;
      pobjDialog.ShowHelp = this.ShowHelp;
      pobjDialog.SupportMultiDottedExtensions = this.SupportMultiDottedExtensions;
      pobjDialog.Title = this.Title;
      pobjDialog.ValidateNames = this.ValidateNames;
      // Only the file part is passed, and it is empty when SelectedPath names a folder, so the
      // dialog's name box is not filled with a folder name.
      pobjDialog.FileName = opGetFileName(this.SelectedPath);
    }

    private string opGetFileName(string strPath) //Returns empty string, when strPath refers to a folder
    {
      // In ModeUcRd the folder test goes to the remote side. A null or blank path is handed
      // straight to Path.GetFileName without a remote query. Example: "C:\\Data\\a.txt", when it
      // is not a folder, gives "a.txt".
      if(ModeUcRd)
      {
        if (string.IsNullOrEmpty(strPath)||string.IsNullOrEmpty(strPath.Trim()))
        {
          return Path.GetFileName(strPath);
        }

        return RdpFileChecking.DirectoryExist(strPath) ? string.Empty : Path.GetFileName(strPath);        
      }

      return Directory.Exists((strPath)) ? string.Empty : Path.GetFileName(strPath);
    }

    /// <summary>
    /// Walks up from the preferred path until it finds a folder that exists, checking remotely in
    /// ModeUcRd and locally otherwise. Example: preferred "C:\\Data\\Out\\f.csv", where only
    /// C:\\Data exists: f.csv is not a folder, C:\\Data\\Out is missing, C:\\Data exists, so
    /// C:\\Data is returned. If the walk empties the path, the backup is returned.
    /// </summary>
    private string opCalculateFolderForNewOpenDialog(string pstrPreferedPath, string pstrBackupPath)
    {
      // A null, empty or whitespace preferred path returns the backup at once, even when the
      // backup is itself empty.
      if (string.IsNullOrEmpty((pstrPreferedPath ?? string.Empty).Trim()))
      {
        return pstrBackupPath;
      }
      bool directoryIsExist = false;

      if (ModeUcRd)
      {
        if (string.IsNullOrEmpty(pstrPreferedPath)||string.IsNullOrEmpty(pstrPreferedPath.Trim()))
        {
          directoryIsExist = false;
        }
        else
        {
          directoryIsExist = RdpFileChecking.DirectoryExist(pstrPreferedPath); 
        }
      }
      else
      {
        directoryIsExist = Directory.Exists(pstrPreferedPath);
      }

      // Each pass strips one trailing segment through PathHelper.TryGetDirectoryName; the loop
      // ends on an existing folder or an empty path.
      while (!directoryIsExist && !string.IsNullOrEmpty(pstrPreferedPath))
      {
        PathHelper.TryGetDirectoryName(pstrPreferedPath, out pstrPreferedPath);

        if (ModeUcRd)
        {
          if (string.IsNullOrEmpty(pstrPreferedPath)||string.IsNullOrEmpty(pstrPreferedPath.Trim()))
          {
            directoryIsExist = false;
          }
          else
          {
            directoryIsExist = !string.IsNullOrEmpty(pstrPreferedPath) && RdpFileChecking.DirectoryExist(pstrPreferedPath);
          }
        }
        else
        {
          directoryIsExist = !string.IsNullOrEmpty(pstrPreferedPath) && Directory.Exists(pstrPreferedPath);
        }
      }
      return !string.IsNullOrEmpty(pstrPreferedPath) ? pstrPreferedPath : pstrBackupPath;
    }
    /// <summary>
    /// Recomputed on every access, so it always reflects the current login context. It is true only
    /// when the mode is OnlyCiv and the application's CIV value differs from Natura, or when the
    /// mode is AlwaysOnTerminalClinet and the application's UseDataFromTerminalClient flag equals
    /// True.
    /// </summary>
    private bool ModeUcRd
    {
      get 
      {
        // In the designer the login context is never read and local file checks are used.
        if(base.DesignMode)
          return false;
        if(this.UseDataFromTerminalClientMode == UseDataFromTerminalClientEnum.OnlyCiv
          && ((CDNBase.IApplication) Optima.Common.Logic.OptimaContext.Instance.LoginData.Login.Application).CIV != (int)CDNBase.CivOrNaturaEnum.Natura)
        {
          return true; 
        }
        if(this.UseDataFromTerminalClientMode == UseDataFromTerminalClientEnum.AlwaysOnTerminalClinet
          && ((CDNBase.IApplication) Optima.Common.Logic.OptimaContext.Instance.LoginData.Login.Application).UseDataFromTerminalClient == (int)CDNBase.LogicOneEnum.True)
        {
          return true; 
        }
        
        return false;
      }
    }

    /// <summary>
    /// Suspends dialog syncing, so that property values set in any order during initialization are
    /// copied only once, in EndInit.
    /// </summary>
    public override void BeginInit()
    {
      base.BeginInit();
      opPrivFlagEndInit = true;
    }

    public override void EndInit()
    {
      base.EndInit();
      // The EndInit call inside opCreateObjectsUI arrives before the constructor sets the flag, so
      // it returns here and leaves syncing suspended until the next EndInit.
      if (!opPrivFlagComponentInitialized)
        return;
      // With no dialog yet, OnModeChanged creates one for the current mode; its own sync is still
      // suppressed by the flag, so the sync runs right after the flag is cleared.
      if (this.opPropCommonDialog == null)
      {
        this.OnModeChanged();
        opPrivFlagEndInit = false;
        opSyncerPropWithCommonDialog();
      }
      else
      {
        opPrivFlagEndInit = false;
        opSyncerPropWithCommonDialog();
      }
    }

    private void opBtnOpenClick(object sender, EventArgs e) => ShowDialog();

    /// <summary>
    /// Creates the remote helper on first use and returns the same instance afterwards.
    /// </summary>
    private RDPFileLib.RDPFile RdpFileChecking
    {
      get
      {
        if (this.opPrivRdpFile == null)
          this.opPrivRdpFile = new RDPFileLib.RDPFile();

        return this.opPrivRdpFile;
      }
    }

    /// <summary>
    /// Returns true when the user confirms a dialog, and also when a DialogShowing handler cancels;
    /// it returns false when the dialog is dismissed. The dialog is synced first, so it starts from
    /// the current path and settings.
    /// </summary>
    public bool ShowDialog()
    {
      CancelEventArgs cancelEventArgs = new CancelEventArgs();
      this.OpOnDialogShowing(cancelEventArgs);
      if (!cancelEventArgs.Cancel)
      {
        this.opSyncerPropWithCommonDialog();
        // In ModeUcRd the standard dialog is never shown. Its synced filter, file name or folder
        // only feed the remote helper's own dialog, and the result is written back so that
        // SelectedPaths stays consistent.
        if (ModeUcRd)
        {
          DialogResult rdpDialogResult = DialogResult.Cancel;
          if (this.opPropCommonDialog is SaveFileDialog saveFileDialog)
          {
            string strFileName = saveFileDialog.FileName;
            rdpDialogResult = this.RdpFileChecking.ShowSaveFileDialog( ref strFileName, saveFileDialog.Filter);
            if (rdpDialogResult != DialogResult.OK)
              return false;
            this.opUxFilePath.IsModified = true;
            string strFileNamePath = strFileName;
            // opPrivLoadedSelectedFromItems is false here, so the setter re-syncs the dialog with
            // the old path; that is why FileName is set explicitly on the next line.
            this.SelectedPath = strFileNamePath;
            saveFileDialog.FileName = strFileNamePath;
            return true;
          }

          if (this.opPropCommonDialog is OpenFileDialog openFileDialog)
          {
            string pathForOpen;
            // Remote folders are given with a trailing backslash; see RemoteDesktopPath.
            string strCurrentPath = RemoteDesktopPath(openFileDialog.InitialDirectory,RdpFileChecking);
            rdpDialogResult = this.RdpFileChecking.ShowOpenFileDialog(out pathForOpen, openFileDialog.Filter,strCurrentPath);
            if (rdpDialogResult != DialogResult.OK)
              return false;
            this.opUxFilePath.IsModified = true;
            this.SelectedPath = pathForOpen;
            openFileDialog.FileName = pathForOpen;
            return true;
          }

          if (this.opPropCommonDialog is FolderBrowserDialog folderBrowserDialog)
          {
            string pathForDir = folderBrowserDialog.SelectedPath;
            rdpDialogResult = this.RdpFileChecking.FolderBrowserDialog(ref pathForDir);
            if (rdpDialogResult != DialogResult.OK)
              return false;
            this.opUxFilePath.IsModified = true;
            string strPath = pathForDir;
            this.SelectedPath = strPath;
            folderBrowserDialog.SelectedPath = strPath;
            return true;
          }
        } //for default file exploler
        else
        {
          if (this.opPropCommonDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
          {
            // Brackets the SelectedPath write, so the setter does not re-sync and overwrite the
            // dialog's FileName, and opOnEditValueChanged raises SelectedPathChanged.
            this.opPrivLoadedSelectedFromItems = true;
            this.opUxFilePath.IsModified = true;
            if (this.opPropCommonDialog is FileDialog commonDialog)
            {
              this.SelectedPath = commonDialog.FileName;
            }
            else if (this.opPropCommonDialog is FolderBrowserDialog folderBrowserDialog)
            {
              this.SelectedPath = folderBrowserDialog.SelectedPath;
            }
            this.opPrivLoadedSelectedFromItems = false;
            return true;
          }
        }

        // Reached when the local dialog is not confirmed, or when no remote branch matched the
        // dialog type.
        return false;
      }
      // A cancelled DialogShowing counts as success for callers such as ValidatePath.
      return true;
    }

    [DefaultValue(null)]
    [Category("Picker Behavior")]
    [Description("Wybrana ścieżka.")]
    [Bindable(true)]
    public string SelectedPath
    {
      // A non-string EditValue reads as null.
      get => this.opUxFilePath.EditValue as string;

      // Compares against the editor's Text, so assigning the text already shown does nothing.
      // Otherwise the dialog is synced first, unless a dialog result is being loaded; assigning
      // EditValue then raises the editor's EditValueChanged.
      set
      {
        if (this.opUxFilePath.Text != value)
        {
          if (!this.opPrivLoadedSelectedFromItems)
          {
            this.opSyncerPropWithCommonDialog();
          }
          this.opUxFilePath.EditValue = value;
          if (this.opUxFilePath.Text != value)
            this.opUxFilePath.Text = value;
        }
      }
    }

    /// <summary>
    /// Handles the editor's Validated event: SelectedPathChanged is raised only when the editor
    /// reports a modification, and the event is then re-raised as this control's Validated.
    /// </summary>
    private void opOnValidated(Object sender, EventArgs e)
    {
      if (opUxFilePath.IsModified)
      {
        opRaiseOnSelectedPathChanged();
      }
      this.OnValidated(e);
    }

    [Browsable(false)]
    public string SelectedFileName => Path.GetFileName(this.SelectedPath);

    [DefaultValue(PathValidation.True)]
    [Category("Picker Behavior")]
    [Description("Czy ma być przeprowadzona walidacja istnienia ścieżki.")]
    public PathValidation ValidatePathExists
    {
      get => this.opPrivEnumValidatePathExists;

      set => this.opPrivEnumValidatePathExists = value;
    }

    [Category("Picker Behavior")]
    [DefaultValue(InvalidPathAction.Default)]
    [Description("Akcja gdy wybrano niepoprawną ścieżkę, jest stosowana jedynie gdy ValidatePathExists jest True.")]
    public InvalidPathAction InvalidPathAction
    {
      get => this.opPrivEnumInvalidPathAction;

      // CreateDirectory is ignored in OpenFile mode and the previous value is kept; OnModeChanged
      // resets the value to Default on entering OpenFile mode.
      set
      {
        if (value == InvalidPathAction.CreateDirectory && opPropMode == FilePickerMode.OpenFile)
          return;
        this.opPrivEnumInvalidPathAction = value;
      }
    }

    /// <summary>
    /// Default resolves to ShowDialog in OpenFile mode and to CreateDirectory in SaveFile and
    /// ChooseDirectory modes; explicit values pass through unchanged.
    /// </summary>
    private InvalidPathAction ActualInvalidPathAction
    {
      get
      {
        InvalidPathAction pathAction;
        InvalidPathAction invalidPathAction = this.opPrivEnumInvalidPathAction;
        switch (invalidPathAction)
        {
          case InvalidPathAction.Default:
            pathAction = this.opPropMode == FilePickerMode.OpenFile ? InvalidPathAction.ShowDialog : InvalidPathAction.CreateDirectory;
            break;
          default:
            pathAction = this.opPrivEnumInvalidPathAction;
            break;
        }
        return pathAction;
      }
    }

    /// <summary>
    /// In file modes this returns the dialog's FileNames, that is the last dialog selection rather
    /// than the editor text; in folder mode it returns a one-element array holding the dialog's
    /// SelectedPath.
    /// </summary>
    [Browsable(false)]
    public string[] SelectedPaths
    {
      get
      {
        FilePickerMode opPropMode = this.opPropMode;
        switch (opPropMode)
        {
          case FilePickerMode.OpenFile:
          case FilePickerMode.SaveFile:
            return ((FileDialog) this.opPropCommonDialog).FileNames;
          default:
            return new string[1]
            {
              this.opPropFolderBrowserDialog.SelectedPath
            };
        }
      }
    }
    /// <summary>
    /// Handles the editor's Validating event. This control's own Validating handlers run first, and
    /// only if they do not cancel is the default extension added. The path check with actions
    /// always runs, and its result can only add a cancellation, never clear one.
    /// </summary>
    private void opOnValidating(object sender, CancelEventArgs e)
    {
      this.OnValidating(e);
      if (!e.Cancel)
      {
        ManageDefaultExtension();
      }
      e.Cancel |= !ValidatePathIntegrity(true);
    }

    private void ManageDefaultExtension()
    {
     // Example with SaveFile mode and DefaultExt "csv": "C:\\out\\report" becomes
     // "C:\\out\\report.csv"; "C:\\out\\report.txt" already has an extension and is left as is.
     if(Mode == FilePickerMode.SaveFile && !string.IsNullOrEmpty(this.DefaultExt))
      {
        if (!System.IO.Path.HasExtension(this.SelectedPath))
        {
          this.SelectedPath = System.IO.Path.ChangeExtension(this.SelectedPath, this.DefaultExt);
        }
      }
    }

    /// <summary>
    /// A null EditValue is checked as an empty string. ValidatePath fills errorText in its
    /// existence branch even when the check passes, so on success that same message is removed if
    /// it was shown earlier.
    /// </summary>
    private bool ValidatePathIntegrity(bool alsoAction)
    {
      var editValue = (this.opUxFilePath.EditValue ?? string.Empty).ToString();
      var errorText = string.Empty;
      var valRes = this.ValidatePath(alsoAction, editValue, false, out errorText);

      if (!valRes)
      {
        opUxFilePath.AppendBaseEditErrorMessage(errorText);
      }
      else
      {
        opUxFilePath.RemoveErrorMessage(errorText);
      }

      return valRes;
    }

    /// <summary>
    /// Runs in three stages: syntax, then existence (only when ValidatePathExistsCore allows it),
    /// then, if makeAction is set, a corrective action. loadFromSettings only changes whether
    /// TrueIgnoreSettings counts as enabled.
    /// </summary>
    private bool ValidatePath(bool makeAction, string val, bool loadFromSettings, out string errorText)
    {
      bool res = true;
      errorText = string.Empty;
      string parentPath;

      // An empty value skips the directory-name requirement but must still pass IsValidPathSyntax.
      // On failure, a blank value gets the empty-path message and anything else gets the
      // too-long-or-invalid message.
      if (!(PathHelper.TryGetDirectoryName(val, out parentPath) || string.IsNullOrEmpty(val)) || !FileHelper.IsValidPathSyntax(val))
      {
        res = false;
        errorText = string.IsNullOrWhiteSpace(val) ? 
          OpFilePickerResources.ErrorTextPathEmpty : OpFilePickerResources.ErrorTextPathTooLongOrInvalid;
      }
      else if (ValidatePathExistsCore(loadFromSettings) && !string.IsNullOrEmpty(val))
      {
        // OpenFile requires the file itself to exist, checked remotely in ModeUcRd and locally
        // otherwise.
        if (this.opPropMode == FilePickerMode.OpenFile)
        {
          if (ModeUcRd)
          {
            res = RdpFileChecking.FileExist(val);
          }
          else
            res =  FileHelper.FileExistsWithPath(val, false);
          
          errorText = OpFilePickerResources.ErrorTextNoFile;
        }
        else
        {
          // SaveFile requires the parent folder to exist, and ChooseDirectory requires the value
          // itself. A bare name such as "a.txt" in SaveFile mode has an empty parent and is
          // accepted; in ChooseDirectory an empty folder is never accepted.
          bool validFolderOnly = this.opPropMode == FilePickerMode.ChooseDirectory;
          var newPathAfterCut = validFolderOnly ? val : parentPath;
          newPathAfterCut = newPathAfterCut ?? string.Empty;
          // parentPath now names the folder that CreateDirectory would create: the value itself in
          // ChooseDirectory, its parent in SaveFile.
          parentPath = newPathAfterCut;
          bool exists = false;
          if(ModeUcRd)
          {
            if(string.IsNullOrEmpty(parentPath) || string.IsNullOrEmpty(parentPath.Trim()))
            {
              exists = false;
            }
            else
            {
              exists = RdpFileChecking.DirectoryExist(parentPath);
            }
          }
          else
          {
            exists = Directory.Exists(parentPath);
          }

          res = exists || (string.IsNullOrEmpty(parentPath) && !validFolderOnly);
          errorText = OpFilePickerResources.ErrorTextNoDirectory;
        }
      }

      // Actions run only on failure, only when the caller asks for them, and only when existence
      // validation is enabled; ValidatePathIntegrity(false) from edit-value changes never creates
      // folders or opens dialogs.
      if (!res && makeAction && this.ValidatePathExistsCore(loadFromSettings))
      {
        if (this.ActualInvalidPathAction == InvalidPathAction.CreateDirectory && !string.IsNullOrEmpty(parentPath))
        {
          if(ModeUcRd)
          {
            // In ModeUcRd the folder is checked or created through the remote helper; the result
            // replaces res.
            res = new DirectoryHelper().CheckDirectoryCIV(parentPath, true, Optima.Common.Logic.OptimaContext.Instance.MessageShower, RdpFileChecking);
          }
          else
          {
            res = new DirectoryHelper().CheckDirectory(parentPath, true, Optima.Common.Logic.OptimaContext.Instance.MessageShower, false, true);
          }
        }

        // Reopens the dialog and takes its result as the validity, so a cancelled dialog leaves
        // the path invalid.
        if (this.ActualInvalidPathAction == InvalidPathAction.ShowDialog)
          res = this.ShowDialog();
      }

      return res;
    }

    /// <summary>
    /// Used when loading settings: no actions are taken, and TrueIgnoreSettings skips the existence
    /// check.
    /// </summary>
    private bool ValidatePath(string path)
    {
      string errText;
      return this.ValidatePath(false, path, true, out errText);
    }

    /// <summary>
    /// True always validates, TrueIgnoreSettings validates except when loading settings, and any
    /// other value turns existence checks off.
    /// </summary>
    protected bool ValidatePathExistsCore(bool loadFromSettings)
    {
      return ValidatePathExists == PathValidation.True || ValidatePathExists == PathValidation.TrueIgnoreSettings && !loadFromSettings;
    }

    [Category("Behavior")]
    [Description("Tryb tylko do odczytu został zmieniony.")]
    public event EventHandler ReadOnlyChanged
    {
      add => this.Events.AddHandler(EvReadOnlyChanged, value);
      remove => this.Events.RemoveHandler(EvReadOnlyChanged, value);
    }

    protected void OnReadOnlyChanged(EventArgs e)
    {
      if (this.Events[EvReadOnlyChanged] is EventHandler eventHandler)
        eventHandler(this, e);
    }

    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Tryb tylko do odczytu.")]
    public bool ReadOnly
    {
      get => opPrivFlagIsReadOnly;

      // Makes the editor read-only (together with ButtonChangeOnly) and the button read-only,
      // removes the control from the tab order, then raises ReadOnlyChanged.
      set
      {
        if (this.opPrivFlagIsReadOnly == value)
          return;
        this.opPrivFlagIsReadOnly = value;
        this.opUpdateReadOnlyState();
        this.opUxEditButton.ReadOnly = value;
        this.TabStop = !value;
        this.OnReadOnlyChanged(EventArgs.Empty);
      }
    }

    private void opUpdateReadOnlyState()
    {
      this.opUxFilePath.Properties.ReadOnly = this.opPropFlagButtonChangeOnly || this.opPrivFlagIsReadOnly;
    }

    /// <summary>
    /// Changes only the displayed text. In file modes "C:\\Data\\a.txt" is shown as "a.txt" while
    /// EditValue keeps the full path; folder mode shows the full path.
    /// </summary>
    private void opOnQueryDisplayText(object sender, QueryDisplayTextEventArgs e)
    {
      if (!this.opPropFlagShowOnlyLastPathPart || e.EditValue == null)
        return;
      string str = e.EditValue.ToString();
      switch (this.opPropMode)
      {
        case FilePickerMode.OpenFile:
        case FilePickerMode.SaveFile:
          e.DisplayText = Path.GetFileName(str);
          break;
      }
    }

    private void opUpdateAccordingDropDownPermission()
    {
      // The default button opens the popup, since opCreateObjectsUI set ShowDropDown to Never.
      if (this.opPrivFlagAllowDropDown)
      {
        this.opCreateFilesList();
        this.opUxFilePath.Properties.Buttons.CreateDefaultButton();
        this.opUxFilePath.Properties.PopupControl = (PopupContainerControl) this.opUxFilePopupContainer;
      }
      else
      {
        this.opUxFilePath.Properties.Buttons.Clear();
        this.opUxFilePath.Properties.PopupControl = (PopupContainerControl) null;
      }
    }

    /// <summary>
    /// Builds a popup holding a read-only grid with Name and Description columns, bound to
    /// DefaultItems; clicking a row picks that item through opOnRowClick.
    /// </summary>
    private void opCreateFilesList()
    {
      this.opUxFilePopupContainer = new OpPopupContainer();
      this.opUxDefaultFilesGrid = new OpSublistGrid();
      this.opUxDefaultFilesGridView = new OpGridSublistView(); 
      this.opUxNameColumn = new OpGridColumn();
      this.opUxDescriptionColumn = new OpGridColumn();     
      ((ISupportInitialize) this.opUxFilePopupContainer).BeginInit();
      this.opUxFilePopupContainer.SuspendLayout();
      ((ISupportInitialize) this.opUxDefaultFilesGrid).BeginInit();
      ((ISupportInitialize) this.opUxDefaultFilesGridView).BeginInit();
      //
      // opUxFilePopupContainer

      this.opUxFilePopupContainer.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.opUxFilePopupContainer.Controls.Add(this.opUxDefaultFilesGrid);
      this.opUxFilePopupContainer.Location = new Point(0, 26);
      this.opUxFilePopupContainer.Name = "uxFilePopupContainer";
      this.opUxFilePopupContainer.Size = new Size(241, 142);
      this.opUxFilePopupContainer.TabIndex = 2;

      // opUxDefaultFilesGrid
      
      this.opUxDefaultFilesGrid.ContainerControl = this;
      this.opUxDefaultFilesGrid.Dock = DockStyle.Fill;
      this.opUxDefaultFilesGrid.Location = new Point(0, 0);
      this.opUxDefaultFilesGrid.MainView = this.opUxDefaultFilesGridView;
      this.opUxDefaultFilesGrid.Name = "uxDefaultFilesGrid";
      this.opUxDefaultFilesGrid.Size = new Size(241, 142);
      this.opUxDefaultFilesGrid.TabIndex = 0;
      this.opUxDefaultFilesGrid.ViewCollection.AddRange(new BaseView[1]
      {
        (BaseView) this.opUxDefaultFilesGridView
      });
      
      // opUxDefaultFilesGridView
      
      this.opUxDefaultFilesGridView.Columns.AddRange(new GridColumn[2]
      {
        this.opUxNameColumn,
        this.opUxDescriptionColumn
      });
      this.opUxDefaultFilesGridView.GridControl = this.opUxDefaultFilesGrid;
      this.opUxDefaultFilesGridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.Hidden;
      this.opUxDefaultFilesGridView.Name = "uxDefaultFilesGridView";
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowAddSerial = false;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowCloneRows = false;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowEditRows = false;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowGroupSummaries = false;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowResetLayout = false;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowRowPreview = false;
      this.opUxDefaultFilesGridView.OptionsBehavior.AllowSummaries = false;
      this.opUxDefaultFilesGridView.OptionsCustomization.AllowGroup = false;
      this.opUxDefaultFilesGridView.OptionsCustomization.AllowQuickHideColumns = false;
      this.opUxDefaultFilesGridView.OptionsMenu.DisableDefaultMenu = true;
      this.opUxDefaultFilesGridView.OptionsMenu.EnableColumnMenu = false;
      this.opUxDefaultFilesGridView.OptionsMenu.EnableFooterMenu = false;
      this.opUxDefaultFilesGridView.OptionsMenu.EnableGroupPanelMenu = false;
      this.opUxDefaultFilesGridView.OptionsView.ColumnAutoWidth = true;
      this.opUxDefaultFilesGridView.RowClick += new RowClickEventHandler(this.opOnRowClick);
      
      //uxNameColumn
      
      this.opUxNameColumn.Caption = global::Optima.Common.View.WinForms.Properties.Resources.ColumnCaption_Nazwa;
      this.opUxNameColumn.FieldName = "Name";
      this.opUxNameColumn.Name = "uxNameColumn";
      this.opUxNameColumn.Visible = true;
      this.opUxNameColumn.VisibleIndex = 0;
      this.opUxNameColumn.Width = 112;
      
      // uxDescriptionColumn
      
      this.opUxDescriptionColumn.Caption = global::Optima.Common.View.WinForms.Properties.Resources.ColumnCaption_Opis;
      this.opUxDescriptionColumn.FieldName = "Description";
      this.opUxDescriptionColumn.Name = "uxDescriptionColumn";
      this.opUxDescriptionColumn.Visible = true;
      this.opUxDescriptionColumn.VisibleIndex = 1;
      this.opUxDescriptionColumn.Width = 111;

      // Adding the container to Controls makes it a child of this control, so it is disposed along
      // with it.
      this.Controls.Add(this.opUxFilePopupContainer);
      ((ISupportInitialize) this.opUxFilePopupContainer).EndInit();
      this.opUxFilePopupContainer.ResumeLayout(false);
      ((ISupportInitialize) this.opUxDefaultFilesGrid).EndInit();
      ((ISupportInitialize) this.opUxDefaultFilesGridView).EndInit();
      // The DataSource is bound after EndInit, when the grid and its view are fully initialized.
      this.opUxDefaultFilesGrid.DataSource = this.opPrivCollFilePickerItems;
      // Applies a controller set earlier, because the ToolTipController setter only updates the
      // grid once the grid exists.
      if (this.ToolTipController != null)
        this.opUxDefaultFilesGrid.ToolTipController = this.ToolTipController;
      this.opAdjustWidthOfPopupContainer();
    }

    /// <summary>
    /// Refreshes the grid so that items added to DefaultItems after it was built are shown.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      if (this.opUxDefaultFilesGrid == null)
        return;
      this.opUxDefaultFilesGrid.RefreshDataSource();
    }

    /// <summary>
    /// Group and other non-data rows are ignored. The item's path goes straight into EditValue,
    /// bypassing the SelectedPath setter and its dialog sync. The editor is validated and marked
    /// modified, and SelectedPathChanged carries the item itself.
    /// </summary>
    private void opOnRowClick(object sender, RowClickEventArgs e)
    {
      if (!this.opUxDefaultFilesGridView.IsDataRow(e.RowHandle))
        return;
      FilePickerItem filePickerItem = (FilePickerItem) this.opUxDefaultFilesGridView.GetRow(e.RowHandle);
      this.opUxFilePath.ClosePopup();
      this.opUxFilePath.EditValue = filePickerItem.Path;
      this.opUxFilePath.ForceValidate();
      this.opUxFilePath.IsModified = true;
      this.OpOnSelectedPathChanged(new SelectedPathChangedEventArgs(filePickerItem));
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      this.opAdjustWidthOfPopupContainer();
    }

    /// <summary>
    /// The popup is 5 pixels wider than the editor; for example, a 236-pixel editor gives a
    /// 241-pixel popup.
    /// </summary>
    private void opAdjustWidthOfPopupContainer()
    {
      if (this.opUxFilePopupContainer == null || this.opUxFilePath == null)
        return;
      this.opUxFilePopupContainer.Width = this.opUxFilePath.Width + 5;
    }

    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    [Category("Data")]
    public object EditValue
    {
      // Unlike SelectedPath, this sets the editor value directly without syncing the dialog.
      get => this.opUxFilePath.EditValue;

      set => this.opUxFilePath.EditValue = value;
    }

    public event EventHandler EditValueChanged
    {
      add => Events.AddHandler(EvEditValueChanged, value);
      remove => Events.RemoveHandler(EvEditValueChanged, value);
    }

    public event EventHandler AfterEditValueChanged
    {
      add => Events.AddHandler(EvAfterEditValueChanged, value);
      remove => Events.RemoveHandler(EvAfterEditValueChanged, value);
    }

    /// <summary>
    /// Raises SelectedPathChanged only while a local dialog result is being loaded, revalidates the
    /// path without actions, and then forwards the change to this control's EditValueChanged
    /// handlers.
    /// </summary>
    private void opOnEditValueChanged(object sender, EventArgs e)
    {
      if (opPrivLoadedSelectedFromItems)
      {
        this.opRaiseOnSelectedPathChanged();
      }
      opSyncerAfterChangeOfPropValue();
      if (!(Events[EvEditValueChanged] is EventHandler eventEditValueChanged))
        return;
      eventEditValueChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs this control's Validating and Validated handlers first, then marks or clears the path
    /// error, without creating folders or opening dialogs.
    /// </summary>
    private void opSyncerAfterChangeOfPropValue()
    {
      this.StopBehaviorIfNotValid();
      this.ValidatePathIntegrity(false);
    }

    /// <summary>
    /// Does nothing unless CausesValidation is set. A cancel from the Validating handlers returns
    /// true and skips Validated; exceptions thrown by Validated handlers go to
    /// Application.OnThreadException instead of escaping from the change event.
    /// </summary>
    private bool StopBehaviorIfNotValid()
    {
      if (this.CausesValidation)
      {
        if (this.ValidatePathManual())
          return true;
        try
        {
          this.OnValidated(EventArgs.Empty);
        }
        catch (Exception ex)
        {
          Application.OnThreadException(ex);
        }
      }
      return false;
    }

    private bool ValidatePathManual()
    {
      // Clears the editor's error text so handlers start without a stale message; this raises this
      // control's Validating directly, not the editor's.
      opUxFilePath.ErrorText = string.Empty;
      CancelEventArgs e = new CancelEventArgs();
      this.OnValidating(e);
      return e.Cancel;
    }

    private void opOnAfterEditValueChanged(object sender, EventArgs e)
    {
      if (!(Events[EvAfterEditValueChanged] is EventHandler eventAfterEditValueChanged))
        return;
      eventAfterEditValueChanged(this, EventArgs.Empty);
    }

    [Description("Tooltip")]
    [Category("Tooltip")]
    [Localizable(true)]
    public string ToolTip
    {
      get => opUxFilePath.ToolTip;

      set => opUxFilePath.ToolTip = value;
    }

    /// <summary>
    /// The designer persists ToolTip only when it differs from the mode's default editor text, and
    /// Reset restores that text.
    /// </summary>
    private bool ShouldSerializeToolTip() => this.ToolTip != this.opGetTextTooltipEditor();

    private void ResetToolTip() => this.ToolTip = this.opGetTextTooltipEditor();

    [DefaultValue(typeof (ToolTipIconType), "None")]
    [Description("Typ ikony tooltipu")]
    [Category("Tooltip")]
    public ToolTipIconType ToolTipIconType
    {
      get => opUxFilePath.ToolTipIconType;

      set => opUxFilePath.ToolTipIconType = value;
    }

    [DefaultValue("")]
    [Category("Tooltip")]
    [Localizable(true)]
    [Description("Tytuł tooltipu")]
    public string ToolTipTitle
    {
      get => opUxFilePath.ToolTipTitle;

      set => opUxFilePath.ToolTipTitle = value;
    }

    [Editor("DevExpress.XtraEditors.Design.ToolTipContainerUITypeEditor, DevExpress.XtraEditors.v24.2.Design", typeof (UITypeEditor))]
    [Description("Supertip")]
    [DefaultValue(null)]
    [Category("Tooltip")]
    [Localizable(true)]
    public SuperToolTip SuperTip
    {
      get => opUxFilePath.SuperTip;

      set => opUxFilePath.SuperTip = value;
    }

    [Category("Tooltip")]
    [DefaultValue(true)]
    [Description("Czy pokazywać tooltipy")]
    public bool ShowToolTips
    {
      get => opUxFilePath.ShowToolTips;

      set => opUxFilePath.ShowToolTips = value;
    }

    [Category("Appearance")]
    [Description("Gets or sets the tooltip controller component that controls the appearance, position and content of hints displayed for this control.")]
    [DefaultValue(null)]
    public ToolTipController ToolTipController
    {
      get => opUxFilePath.ToolTipController;

      // One controller is shared by the editor, the button and, if it exists, the popup grid.
      set
      {
        opUxFilePath.ToolTipController = value;
        opUxEditButton.ToolTipController = value;
        if (this.opUxDefaultFilesGrid == null)
          return;
        this.opUxDefaultFilesGrid.ToolTipController = value;
      }
    }

    Control IInnerControlHost.InnerControl => opUxFilePath;

    /// <summary>
    /// The inner editor's status message is not serialized.
    /// </summary>
    bool IInnerControlHost.ShouldSerializeStatusMessageForInnerControl => false;

    string IErrorControl.ErrorText
    {
      get => opUxFilePath.ErrorText;

      set => opUxFilePath.ErrorText = value;
    }

    Image IErrorControl.ErrorIcon
    {
      get => opUxFilePath.ErrorIcon;

      set => opUxFilePath.ErrorIcon = value;
    }

    event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler IErrorControl.InvalidValue
    {
      add => this.opUxFilePath.InvalidValue += value;

      remove => this.opUxFilePath.InvalidValue -= value;
    }

    [Category("Settings")]
    [DefaultValue(false)]
    [Description("Czy zapamiętywać ustawienie trybu działania - Mode")]
    public bool PersistModeValue
    {
      get => opRegKeyPersistModeValue;

      set => opRegKeyPersistModeValue = value;
    }

    [Category("Settings")]
    [Description("Czy zapamiętywać ustawienia dla kontrolki")]
    [DefaultValue(ControlSettingPersistenceMode.Never)]
    public ControlSettingPersistenceMode PersistenceMode { get; set; }

    /// <summary>
    /// The mode is stored under "mode" as its enum name only when PersistModeValue is set; the path
    /// is stored as the settings' default value.
    /// </summary>
    public void SaveDefaultSettings(IControlSettings settings)
    {
      if (this.PersistModeValue)
        settings["mode"] = this.Mode.ToString();
      settings.Default = this.SelectedPath;
    }

    public void LoadDefaultSettings(IControlSettings settings)
    {
      // The mode is restored first, because path validation depends on it.
      if (this.PersistModeValue)
        this.Mode = settings.GetEnumValue<FilePickerMode>("mode", this.Mode);
      // The current path serves as the fallback when nothing is stored.
      string storedPath = settings.GetString(string.Empty, this.SelectedPath ?? string.Empty);
      string path = (object) storedPath == null ? string.Empty : storedPath.Trim();
      // Validated with existence checks honoured unless ValidatePathExists is TrueIgnoreSettings.
      // For example, a stored file that was deleted leaves the current path unchanged in OpenFile
      // mode.
      if (!this.ValidatePath(path))
        return;
      this.SelectedPath = path;
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpButton Button => this.opUxEditButton;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpPopupButton Popup => this.opUxFilePath;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool IsModified
    {
      get => this.opUxFilePath.IsModified;

      set => this.opUxFilePath.IsModified = value;
    }

    protected override bool LazyScale => true;

    /// <summary>
    /// Outside ModeUcRd this returns SelectedPath unchanged; in ModeUcRd it returns whatever
    /// UploadRemoteFile gives for that path.
    /// </summary>
    public string FileToOpenRealName()
    {
      string opFilePath =  SelectedPath;

      if (ModeUcRd)
      {
        opFilePath = UploadRemoteFile(SelectedPath);
      }

      return opFilePath;
    }

    public string UploadRemoteFile(string remotePath)
    {
      // A new service is created on each call, wrapped around the shared remote helper.
      var remoteFileService  = new RemoteFileService(RdpFileChecking);
      return remoteFileService.Download(remotePath);
    }
    private string RemoteDesktopPath(string currentPath, RDPFileLib.RDPFile remote)
    {
      // Appends a backslash to a non-empty path that has no trailing separator and exists as a
      // remote folder; for example "D:\\Docs" becomes "D:\\Docs\\". Other paths are returned
      // unchanged.
      if (!string.IsNullOrEmpty(currentPath) && !currentPath.EndsWith(@"\") && !currentPath.EndsWith("/") 
        && remote.DirectoryExist(currentPath))
      {
        return currentPath + @"\";
      }
      return currentPath;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && opFilePicker_component != null)
        opFilePicker_component.Dispose();
      base.Dispose(disposing);
    }

    #region Designer code	

    /// <summary>
    /// Builds the button and the editor, loads their layout and images from resources keyed by
    /// uxOpenButton, uxFilePath and $this, and hooks the editor's display-text and validation
    /// events.
    /// </summary>
    private void opCreateObjectsUI()
    {
      ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof (OpFilePicker));
      this.opUxEditButton = new OpButton();
      this.opUxFilePath = new OpPopupButton();
      this.uxStatusMessageProvider.BeginInit();
      this.opUxFilePath.Properties.BeginInit();
      this.BeginInit();
      this.SuspendLayout();
      // 
      // opUxOpenButton
      // 
      resources.ApplyResources((object) this.opUxEditButton, "uxOpenButton");
      this.opUxEditButton.ImageOptions.Image = (Image) resources.GetObject("uxOpenButton.ImageOptions.Image");
      this.opUxEditButton.Name = "uxOpenButton";
      this.opUxEditButton.Click += new EventHandler(this.opBtnOpenClick);
      // 
      // opUxFilePath
      // 
      resources.ApplyResources((object) this.opUxFilePath, "uxFilePath");
      this.opUxFilePath.Name = "uxFilePath";
      // The popup opens only through an editor button, which opUpdateAccordingDropDownPermission
      // adds when AllowDropDown is on.
      this.opUxFilePath.Properties.ShowDropDown = ShowDropDown.Never;
      this.opUxFilePath.Properties.TextEditStyle = TextEditStyles.Standard;
      // Pressing Enter in the editor triggers validation, which runs opOnValidating.
      this.opUxFilePath.Properties.ValidateOnEnterKey = true;
      this.opUxFilePath.QueryDisplayText += new QueryDisplayTextEventHandler(this.opOnQueryDisplayText);
      this.opUxFilePath.Validating += new CancelEventHandler(this.opOnValidating);
      this.opUxFilePath.Validated += new EventHandler(this.opOnValidated);
      // 
      // OpFilePicker this.Appearance.BackColor

      this.Appearance.Options.UseBackColor = true;
      // 
      // $this
      // 
      resources.ApplyResources((object) this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add((Control) this.opUxEditButton);
      this.Controls.Add((Control) this.opUxFilePath);
      this.Name = "OpFilePicker";
      this.uxStatusMessageProvider.EndInit();
      this.opUxFilePath.Properties.EndInit();
      // Returns early, because the constructor has not yet set opPrivFlagComponentInitialized.
      this.EndInit();
      this.ResumeLayout(false);
    }

    #endregion
    #region manual constructors / etc.

    /// <summary>
    /// Each event key is a distinct object, so handlers of different events never share a slot in
    /// the Events list.
    /// </summary>
    static OpFilePicker()
    {
      OpFilePicker.opEvModeChanged = new object();
      OpFilePicker.opEvSelectedPathChanged = new object();
      OpFilePicker.opEvDialogShowing = new object();
      OpFilePicker.EvReadOnlyChanged = new object();
      OpFilePicker.EvEditValueChanged = new object();
      OpFilePicker.EvAfterEditValueChanged = new object();
    }

    bool IEditValueView.Visible => this.Visible;

    string INamedValue.Name => this.Name;
    #endregion
  }
}
