/*
 * A user control that shows a record's creation and modification stamp: who inserted and who last
 * modified it, each with a date. Assigning Stempel copies the two timestamps into the date editors
 * and resolves each operator's display name. StempelMode chooses which resource set supplies the
 * default labels and tooltips, and updateText then clears the override properties so they fall
 * back to those defaults. The override properties report an empty string in design mode when they
 * equal the default, which lets the designer skip serializing them. ReadOnly locks the inner
 * layout recursively, flips TabStop and raises ReadOnlyChanged through the Events list.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using OpStempelControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpStempelControlDesigner;
namespace Optima.Common.View.WinForms.Controls {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using Optima.Common.Helpers;
  using Inner;
  using Optima.Common.View.WinForms.Controls.Infrastructure;
  using Optima.Common.View.WinForms.Design.Designers;
  using Optima.Common.View.WinForms.ViewResources;

  [ToolboxItem(true)]
  [Designer(typeof(OpStempelControlDesigner))]
  public class OpStempelControl : OpUserControl, IReadOnlySupport {
    /// <summary>
    /// The last stamp assigned through Stempel; assigning null stores null but leaves the
    /// previously shown names and dates on screen.
    /// </summary>
    private CDNBase.IStempel stempel;
    private OpStempelMode mode;
    private OpInnerLabel innerLabel;
    private OpInnerTextBox innerTextBox;
    private OpInnerDateEdit innerDateEdit;
    private OpInnerFlowLayoutPanel innerPanel;
    private bool readOnly;

    /// <summary>
    /// Whether the stamp lays out its added sections itself (OpStempelControlWithLayout turns it on).
    /// </summary>
    public virtual bool ExtraHandlingOnControlAddedEnabled => false;

    /// <summary>
    /// updateText writes into the ux* controls, so it must run after InitializeComponent creates
    /// them; it fills labels and tooltips for the mode held at construction.
    /// </summary>
    public OpStempelControl() {
      stempel = null;
      components = null;
      InitializeComponent();
      updateText();
      // The control starts out as no tab stop, matching the DefaultValue(false) on the TabStop
      // redeclaration; ReadOnly later sets TabStop to the opposite of its value.
      TabStop = false;
      Margin = DefaultMargin;
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null)
          components.Dispose();
        // The null checks are needed because each inner control exists only if its accessor
        // property was read at least once.
        if (innerLabel != null)
          innerLabel.Dispose();
        if (innerTextBox != null)
          innerTextBox.Dispose();
        if (innerDateEdit != null)
          innerDateEdit.Dispose();
        if (innerPanel != null)
          innerPanel.Dispose();
      }
      base.Dispose(disposing);
    }

    protected override Padding DefaultMargin {
      get { return OptimaLayout.NormalMargin; }
    }

    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [Bindable(true)]
    public CDNBase.IStempel Stempel {
      get { return stempel; }
      // A name is resolved in three steps: surname, then code if the surname is empty, then the
      // operator object's acronym. Example: OpeZalNazwisko empty and OpeZalKod "ADM" shows "ADM";
      // both empty with OpeZalID 5 fetches OpeZal, and an acronym "X" shows "X [KNF]"; if the
      // fetch leaves op null, the box is emptied.
      set {
        stempel = value;
        if (stempel != null) {
          uxWprDateEdit.DateTime = stempel.TSZal;
          uxZmodDateEdit.DateTime = stempel.TSMod;
          var insName = stempel.OpeZalNazwisko;
          var modName = stempel.OpeModNazwisko;
          if (string.IsNullOrEmpty(insName))
            insName = stempel.OpeZalKod;
          if (string.IsNullOrEmpty(modName))
            modName = stempel.OpeModKod;
          CDNHeal.IOperator op = null;
          // The COM lookup runs only for a positive ID; with ID 0 and empty surname and code, the
          // text box simply gets the empty value.
          if (stempel.OpeZalID > 0 && string.IsNullOrEmpty(insName)) {
            ComHelper.Try(() => { op = (CDNHeal.IOperator)stempel.OpeZal; });
            insName = op == null ? string.Empty : op.Akronim + " [KNF]";
          }
          uxWprTextBox.Text = insName;
          // op is reset so that a failed modifier lookup cannot reuse the inserting operator
          // fetched above.
          op = null;
          if (stempel.OpeModID > 0 && string.IsNullOrEmpty(modName)) {
            ComHelper.Try(() => { op = (CDNHeal.IOperator)stempel.OpeMod; });
            modName = op == null ? string.Empty : op.Akronim + " [KNF]";
          }
          uxZmodTextBox.Text = modName;
        }
      }
    }

    [Category("Stempel")]
    [DefaultValue(OpStempelMode.Default)]
    [Description("Tryb pracy kontrolki: domyślny albo dla deklaracji")]
    public OpStempelMode StempelMode {
      get { return mode; }
      set {
        // Assigning the current mode returns early, so custom label and tooltip overrides survive
        // it; an actual mode change wipes every override through updateText.
        if (value == mode)
          return;
        mode = value;
        updateText();
      }
    }

    /// <summary>
    /// Sets the mode's DefaultText and DefaultToolTip values, then assigns empty strings to the six
    /// override properties, whose setters turn empty into the new defaults, so the visible texts
    /// follow the mode. Any mode other than the two handled ones throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void updateText() {
      switch (StempelMode) {
        case OpStempelMode.Default:
          uxWprLabel.DefaultText = OpStempelResources.InsertLabel;
          uxZmodLabel.DefaultText = OpStempelResources.ModifyLabel;
          uxWprTextBox.DefaultToolTip = OpStempelResources.InsertEditorToolTip;
          uxWprDateEdit.DefaultToolTip = OpStempelResources.InsertDateToolTip;
          uxZmodTextBox.DefaultToolTip = OpStempelResources.ModifyEditorToolTip;
          uxZmodDateEdit.DefaultToolTip = OpStempelResources.ModifyDateToolTip;
          break;

        case OpStempelMode.Deklaracje:
          uxWprLabel.DefaultText = OpStempelResources.DeklaracjeInsertLabel;
          uxZmodLabel.DefaultText = OpStempelResources.DeklaracjeModifyLabel;
          uxWprTextBox.DefaultToolTip = OpStempelResources.DeklaracjeInsertEditorToolTip;
          uxWprDateEdit.DefaultToolTip = OpStempelResources.DeklaracjeInsertDateToolTip;
          uxZmodTextBox.DefaultToolTip = OpStempelResources.DeklaracjeModifyEditorToolTip;
          uxZmodDateEdit.DefaultToolTip = OpStempelResources.DeklaracjeModifyDateToolTip;
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
      InsertLabelText = string.Empty;
      InsertEditorToolTip = string.Empty;
      InsertDateToolTip = string.Empty;
      ModifyLabelText = string.Empty;
      ModifyEditorToolTip = string.Empty;
      ModifyDateToolTip = string.Empty;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public Color CurrentBackColor {
      // Reports the modifier row panel's color.
      get { return uxZmodFlowLayoutPanel.BackColor; }
    }

    [Category("Stempel")]
    [DefaultValue("")]
    [Description("Tekst labelki Wprowadził, jeśli ma być inny niż domyślny")]
    public string InsertLabelText {
      // In design mode the getter returns empty when the text equals the default, so it matches
      // DefaultValue("") and the designer does not serialize it; at run time the actual text is
      // returned. The setter maps null or empty back to the default.
      get { return (DesignModeCheck.DesignMode && uxWprLabel.Text == uxWprLabel.DefaultText) ? string.Empty : uxWprLabel.Text; }
      set { uxWprLabel.Text = string.IsNullOrEmpty(value) ? uxWprLabel.DefaultText : value; }
    }

    [Category("Stempel")]
    [DefaultValue("")]
    [Description("ToolTip pola Wprowadził, jeśli ma być inny niż domyślny")]
    public string InsertEditorToolTip {
      get { return (DesignModeCheck.DesignMode && uxWprTextBox.ToolTip == uxWprTextBox.DefaultToolTip) ? string.Empty : uxWprTextBox.ToolTip; }
      set { uxWprTextBox.ToolTip = string.IsNullOrEmpty(value) ? uxWprTextBox.DefaultToolTip : value; }
    }

    [Category("Stempel")]
    [DefaultValue("")]
    [Description("ToolTip daty Wprowadził, jeśli ma być inny niż domyślny")]
    public string InsertDateToolTip {
      get { return (DesignModeCheck.DesignMode && uxWprDateEdit.ToolTip == uxWprDateEdit.DefaultToolTip) ? string.Empty : uxWprDateEdit.ToolTip; }
      set { uxWprDateEdit.ToolTip = string.IsNullOrEmpty(value) ? uxWprDateEdit.DefaultToolTip : value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string InsertEditorText {
      // Plain pass-through to the insert text box; the next Stempel assignment overwrites it.
      get { return uxWprTextBox.Text; }
      set { uxWprTextBox.Text = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public DateTime InsertDate {
      get { return uxWprDateEdit.DateTime; }
      set { uxWprDateEdit.DateTime = value; }
    }

    [Category("Stempel")]
    [DefaultValue("")]
    [Description("Tekst labelki Zmodyfikował, jeśli ma być inny niż domyślny")]
    public string ModifyLabelText {
      get { return (DesignModeCheck.DesignMode && uxZmodLabel.Text == uxZmodLabel.DefaultText) ? string.Empty : uxZmodLabel.Text; }
      set { uxZmodLabel.Text = string.IsNullOrEmpty(value) ? uxZmodLabel.DefaultText : value; }
    }

    [Category("Stempel")]
    [DefaultValue("")]
    [Description("ToolTip pola Zmodyfikował, jeśli ma być inny niż domyślny")]
    public string ModifyEditorToolTip {
      get { return (DesignModeCheck.DesignMode && uxZmodTextBox.ToolTip == uxZmodTextBox.DefaultToolTip) ? string.Empty : uxZmodTextBox.ToolTip; }
      set { uxZmodTextBox.ToolTip = string.IsNullOrEmpty(value) ? uxZmodTextBox.DefaultToolTip : value; }
    }

    [DefaultValue("")]
    [Category("Stempel")]
    [Description("ToolTip daty Zmodyfikował, jeśli ma być inny niż domyślny")]
    public string ModifyDateToolTip {
      get { return (DesignModeCheck.DesignMode && uxZmodDateEdit.ToolTip == uxZmodDateEdit.DefaultToolTip) ? string.Empty : uxZmodDateEdit.ToolTip; }
      set { uxZmodDateEdit.ToolTip = string.IsNullOrEmpty(value) ? uxZmodDateEdit.DefaultToolTip : value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string ModifyEditorText {
      get { return uxZmodTextBox.Text; }
      set { uxZmodTextBox.Text = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public DateTime ModifyDate {
      get { return uxZmodDateEdit.DateTime; }
      set { uxZmodDateEdit.DateTime = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Rectangle InnerControlBounds {
      // Spans from the insert row's top-left corner to the modify row's bottom-right, widened by
      // that row's horizontal margins and bottom margin, then shifted into the parent's
      // coordinates by the outer flow panel, main panel and control locations. Example: insert row
      // at (3,2), modify row right 200 and bottom 50, margins horizontal 6 and bottom 3 give size
      // (203,51); offsets (0,0), (1,1) and (10,20) move the corner to (14,23).
      get {
        var topLeft = uxWprowFlowLayoutPanel.Location;
        var rightX = uxZmodFlowLayoutPanel.Bounds.Right + uxZmodFlowLayoutPanel.Margin.Horizontal;
        var bottomY = uxZmodFlowLayoutPanel.Bounds.Bottom + uxZmodFlowLayoutPanel.Margin.Bottom;
        var bottomRight = new Point(rightX, bottomY);
        var size = new Size(bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        topLeft.Offset(this.uxFlowLayoutPanel.Location);
        topLeft.Offset(this.uxMainPanel.Location);
        topLeft.Offset(this.Location);
        return new Rectangle(topLeft, size);
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpInnerLabel InsertLabel {
      // Creates the label on first read and returns the same instance afterwards; ModifyLabel
      // reads and fills the same field, so both return one object.
      get {
        if (innerLabel == null)
          return innerLabel = new OpInnerLabel();
        return innerLabel;
      }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpInnerTextBox InsertEditor {
      get {
        if (innerTextBox == null)
          return innerTextBox = new OpInnerTextBox();
        return innerTextBox;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpInnerDateEdit InsertDateEdit {
      get {
        if (this.innerDateEdit == null)
          return this.innerDateEdit = new OpInnerDateEdit();
        return this.innerDateEdit;
      }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpInnerLabel ModifyLabel {
      get {
        if (innerLabel == null)
          return innerLabel = new OpInnerLabel();
        return innerLabel;
      }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpInnerTextBox ModifyEditor {
      // Shares innerTextBox with InsertEditor, as ModifyDateEdit and ModifyPanel share their
      // fields with the insert accessors.
      get {
        if (innerTextBox == null)
          return innerTextBox = new OpInnerTextBox();
        return innerTextBox;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpInnerDateEdit ModifyDateEdit {
      get {
        if (innerDateEdit == null)
          return innerDateEdit = new OpInnerDateEdit();
        return innerDateEdit;
      }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpInnerFlowLayoutPanel InsertPanel {
      get {
        if (innerPanel == null)
          return innerPanel = new OpInnerFlowLayoutPanel();
        return innerPanel;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpInnerFlowLayoutPanel ModifyPanel {
      get {
        if (innerPanel == null)
          return innerPanel = new OpInnerFlowLayoutPanel();
        return innerPanel;
      }
    }

    /// <summary>
    /// Gives code in the same assembly direct access to the outer panel that holds both rows.
    /// </summary>
    internal OpPanel GetMainPanel() {
      return uxMainPanel;
    }

    [Browsable(false)]
    [DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new bool TabStop {
      // Redeclared only to hide the property from the designer and give it a default of false;
      // reads and writes go straight to the base property.
      get { return base.TabStop; }
      set { base.TabStop = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ReadOnly {
      get { return readOnly; }
      set {
        // Work happens only when the value changes, so repeated assignments raise no extra events.
        if (readOnly != value) {
          readOnly = value;
          // Locking is applied to uxFlowLayoutPanel and its children, which covers both rows;
          // TabStop is turned off while locked.
          uxFlowLayoutPanel.LockRecursive(value);
          TabStop = !value;
          // The event is raised after the field and the lock are updated, so handlers already see
          // the new state.
          OnReadOnlyChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Key for this event in the control's EventHandlerList, shared by all instances.
    /// </summary>
    private static readonly object eventReadOnlyChanged = new object();

    [Category("Behavior")]
    [Description("Tryb tylko do odczytu został zmieniony.")]
    public event EventHandler ReadOnlyChanged {
      add { Events.AddHandler(eventReadOnlyChanged, value); }
      remove { Events.RemoveHandler(eventReadOnlyChanged, value); }
    }

    protected void OnReadOnlyChanged(EventArgs e) {
      // Fetches the combined delegate for the key; when nobody has subscribed it is null and
      // nothing is called.
      var handler = Events[eventReadOnlyChanged] as EventHandler;
      if (handler != null)
        handler(this, e);
    }

    protected override bool LazyScale {
      get { return true; }
    }

    #region Component Designer generated code

    /// <summary>
    /// Container for designer components; Dispose releases it together with the lazily created
    /// inner controls.
    /// </summary>
    private IContainer components;
    private OpInnerDateEdit uxWprDateEdit;
    private OpInnerLabel uxWprLabel;
    private OpInnerDateEdit uxZmodDateEdit;
    private OpInnerLabel uxZmodLabel;
    private OpInnerTextBox uxWprTextBox;
    private OpInnerTextBox uxZmodTextBox;
    /// <summary>
    /// Outer flow panel holding the insert row and the modify row, and the target of the recursive
    /// lock in ReadOnly.
    /// </summary>
    private OpInnerFlowLayoutPanel uxFlowLayoutPanel;
    private OpInnerFlowLayoutPanel uxZmodFlowLayoutPanel;
    private OpInnerFlowLayoutPanel uxWprowFlowLayoutPanel;
    private OpInnerPanel uxMainPanel;

    /// <summary>
    /// Builds the nesting main panel, outer flow panel, then two row panels, each with a label, a
    /// text box and a date editor. The text boxes and date editors are read-only, and the dates are
    /// right-aligned without spin buttons. Each BeginInit and SuspendLayout call is paired with an
    /// EndInit or ResumeLayout call at the end, in the same order.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpStempelControl));
      this.uxWprLabel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel();
      this.uxWprTextBox = new Optima.Common.View.WinForms.Controls.Inner.OpInnerTextBox();
      this.uxWprDateEdit = new Optima.Common.View.WinForms.Controls.Inner.OpInnerDateEdit();
      this.uxZmodLabel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel();
      this.uxZmodTextBox = new Optima.Common.View.WinForms.Controls.Inner.OpInnerTextBox();
      this.uxZmodDateEdit = new Optima.Common.View.WinForms.Controls.Inner.OpInnerDateEdit();
      this.uxFlowLayoutPanel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel();
      this.uxWprowFlowLayoutPanel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel();
      this.uxZmodFlowLayoutPanel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel();
      this.uxMainPanel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerPanel();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWprTextBox.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWprDateEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWprDateEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxZmodTextBox.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxZmodDateEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxZmodDateEdit.Properties)).BeginInit();
      this.uxFlowLayoutPanel.SuspendLayout();
      this.uxWprowFlowLayoutPanel.SuspendLayout();
      this.uxZmodFlowLayoutPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).BeginInit();
      this.uxMainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // uxStatusMessageProvider
      // 
      this.uxStatusMessageProvider.SetStatusMessage(this.uxWprTextBox, resources.GetString("uxWprTextBox.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxWprDateEdit, resources.GetString("uxWprDateEdit.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxZmodTextBox, resources.GetString("uxZmodTextBox.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxZmodDateEdit, resources.GetString("uxZmodDateEdit.StatusMessage"));
      // 
      // uxWprLabel
      // 
      resources.ApplyResources(this.uxWprLabel, "uxWprLabel");
      this.uxWprLabel.Name = "uxWprLabel";
      // 
      // uxWprTextBox
      // 
      resources.ApplyResources(this.uxWprTextBox, "uxWprTextBox");
      this.uxWprTextBox.Name = "uxWprTextBox";
      this.uxWprTextBox.Properties.ReadOnly = true;
      // 
      // uxWprDateEdit
      // 
      resources.ApplyResources(this.uxWprDateEdit, "uxWprDateEdit");
      this.uxWprDateEdit.Name = "uxWprDateEdit";
      this.uxWprDateEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.uxWprDateEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.uxWprDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxWprDateEdit.Properties.Buttons"))))});
      this.uxWprDateEdit.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Default;
      this.uxWprDateEdit.Properties.ReadOnly = true;
      this.uxWprDateEdit.Properties.ShowSpin = false;
      this.uxWprDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.Default;
      // 
      // uxZmodLabel
      // 
      resources.ApplyResources(this.uxZmodLabel, "uxZmodLabel");
      this.uxZmodLabel.Name = "uxZmodLabel";
      // 
      // uxZmodTextBox
      // 
      resources.ApplyResources(this.uxZmodTextBox, "uxZmodTextBox");
      this.uxZmodTextBox.Name = "uxZmodTextBox";
      this.uxZmodTextBox.Properties.ReadOnly = true;
      // 
      // uxZmodDateEdit
      // 
      resources.ApplyResources(this.uxZmodDateEdit, "uxZmodDateEdit");
      this.uxZmodDateEdit.Name = "uxZmodDateEdit";
      this.uxZmodDateEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.uxZmodDateEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.uxZmodDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxZmodDateEdit.Properties.Buttons"))))});
      this.uxZmodDateEdit.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Default;
      this.uxZmodDateEdit.Properties.ReadOnly = true;
      this.uxZmodDateEdit.Properties.ShowSpin = false;
      this.uxZmodDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.Default;
      // 
      // uxFlowLayoutPanel
      // 
      this.uxFlowLayoutPanel.Controls.Add(this.uxWprowFlowLayoutPanel);
      this.uxFlowLayoutPanel.Controls.Add(this.uxZmodFlowLayoutPanel);
      resources.ApplyResources(this.uxFlowLayoutPanel, "uxFlowLayoutPanel");
      this.uxFlowLayoutPanel.Name = "uxFlowLayoutPanel";
      // 
      // uxWprowFlowLayoutPanel
      // 
      this.uxWprowFlowLayoutPanel.Controls.Add(this.uxWprLabel);
      this.uxWprowFlowLayoutPanel.Controls.Add(this.uxWprTextBox);
      this.uxWprowFlowLayoutPanel.Controls.Add(this.uxWprDateEdit);
      resources.ApplyResources(this.uxWprowFlowLayoutPanel, "uxWprowFlowLayoutPanel");
      this.uxWprowFlowLayoutPanel.Name = "uxWprowFlowLayoutPanel";
      // 
      // uxZmodFlowLayoutPanel
      // 
      this.uxZmodFlowLayoutPanel.Controls.Add(this.uxZmodLabel);
      this.uxZmodFlowLayoutPanel.Controls.Add(this.uxZmodTextBox);
      this.uxZmodFlowLayoutPanel.Controls.Add(this.uxZmodDateEdit);
      resources.ApplyResources(this.uxZmodFlowLayoutPanel, "uxZmodFlowLayoutPanel");
      this.uxZmodFlowLayoutPanel.Name = "uxZmodFlowLayoutPanel";
      // 
      // uxMainPanel
      // 
      this.uxMainPanel.Controls.Add(this.uxFlowLayoutPanel);
      resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
      this.uxMainPanel.Name = "uxMainPanel";
      // 
      // OpStempelControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.uxMainPanel);
      this.Name = "OpStempelControl";
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWprTextBox.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWprDateEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWprDateEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxZmodTextBox.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxZmodDateEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxZmodDateEdit.Properties)).EndInit();
      this.uxFlowLayoutPanel.ResumeLayout(false);
      this.uxWprowFlowLayoutPanel.ResumeLayout(false);
      this.uxZmodFlowLayoutPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).EndInit();
      this.uxMainPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
