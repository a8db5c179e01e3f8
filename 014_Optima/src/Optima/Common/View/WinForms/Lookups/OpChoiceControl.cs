/*
 * Builds a lookup control whose choice behaviour comes from an embedded OpChoice component,
 * uxChoice, which the base class reaches through BaseLookupComponent. The layout properties
 * Caption, Header, CodeLength and MessageProperty pass straight through to uxChoice. MessageValue
 * also pushes its text to the editor's tooltip and status message. The inherited description,
 * display-field, list and procedure properties still forward to the base class, but they are
 * hidden from the property grid, code completion and designer serialization. InitializeComponent
 * must run before anything touches uxChoice, because that is where it is created. Initialize then
 * clears the editors and button held by the base LookupComponent.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Optima.Common.View.Lookups;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Design.Designers;


namespace Optima.Common.View.WinForms.Lookups;

[Designer(typeof(OpChoiceControlDesigner))]
public class OpChoiceControl : OpLookupControl, IChoiceView, IBaseLookupView, ISessionView, ILockSupportView, IProceduralView, IView
{
    /// <summary>
    /// Assigned null in the constructor, so Dispose skips it unless something fills it.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Created in InitializeComponent; every pass-through property below reads or writes it, so
    /// none of them may run before construction has finished.
    /// </summary>
    protected OpChoice uxChoice;

    /// <summary>
    /// The control keeps no copy of the caption, so reading it returns whatever uxChoice currently
    /// holds.
    /// </summary>
    [Description("Tytuł okna")]
    [Category("LookupLayout")]
    [Localizable(true)]
    [DefaultValue(null)]
    public string Caption
    {
        get
        {
            return uxChoice.Caption;
        }
        set
        {
            uxChoice.Caption = value;
        }
    }

    [Localizable(true)]
    [DefaultValue(null)]
    [Category("LookupLayout")]
    [Description("Nazwa nagłówka listy")]
    public string Header
    {
        get
        {
            return uxChoice.Header;
        }
        set
        {
            uxChoice.Header = value;
        }
    }

    /// <summary>
    /// Not validated here: any int, including a negative one, reaches uxChoice unchanged; the
    /// designer default is 0.
    /// </summary>
    [Category("Lookup")]
    [Description("Długość kodu wyswietlanego w TextBoxie")]
    [DefaultValue(0)]
    public int CodeLength
    {
        get
        {
            return uxChoice.CodeLength;
        }
        set
        {
            uxChoice.CodeLength = value;
        }
    }

    [Category("Lookup")]
    [DefaultValue("Opis")]
    [Description("Property COM wyświetlane jako ToolTip")]
    public string MessageProperty
    {
        get
        {
            return uxChoice.MessageProperty;
        }
        set
        {
            uxChoice.MessageProperty = value;
        }
    }

    /// <summary>
    /// Runtime-only value that is neither shown in the designer nor serialized into form code.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string MessageValue
    {
        get
        {
            return uxChoice.MessageValue;
        }
        set
        {
            // The setter updates three places in a row so they show the same text: the value on
            // uxChoice, the editor's tooltip and its status message. The getter reads only
            // uxChoice, and the cast requires Editor to be a DevExpress BaseControl.
            uxChoice.MessageValue = value;
            ((BaseControl)Editor).ToolTip = value;
            uxStatusMessageProvider.SetStatusMessage(Editor, value);
        }
    }

    /// <summary>
    /// This override and the ones after it change only attributes, since each getter and setter
    /// just forwards to the base. Behaviour stays the same, while designer files stop storing
    /// values for these members.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override string DescriptionProperty
    {
        get
        {
            return base.DescriptionProperty;
        }
        set
        {
            base.DescriptionProperty = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override string DescriptionProperty2
    {
        get
        {
            return base.DescriptionProperty2;
        }
        set
        {
            base.DescriptionProperty2 = value;
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string DisplayField
    {
        get
        {
            return base.DisplayField;
        }
        set
        {
            base.DisplayField = value;
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string DisplayField2
    {
        get
        {
            return base.DisplayField2;
        }
        set
        {
            base.DisplayField2 = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override string DisplayField3
    {
        get
        {
            return base.DisplayField3;
        }
        set
        {
            base.DisplayField3 = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int ListId
    {
        get
        {
            return base.ListId;
        }
        set
        {
            base.ListId = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override ViewId ListViewId
    {
        get
        {
            return base.ListViewId;
        }
        set
        {
            base.ListViewId = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override Optima.Common.ProcedureId ProcedureId
    {
        get
        {
            return base.ProcedureId;
        }
        set
        {
            base.ProcedureId = value;
        }
    }

    /// <summary>
    /// Besides being hidden like its neighbours, this value is marked non-bindable, so it drops out
    /// of data-binding property lists.
    /// </summary>
    [Bindable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string DescriptionValue
    {
        get
        {
            return base.DescriptionValue;
        }
        set
        {
            base.DescriptionValue = value;
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Bindable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string DescriptionValue2
    {
        get
        {
            return base.DescriptionValue2;
        }
        set
        {
            base.DescriptionValue2 = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override bool DescriptionEditorVisible
    {
        get
        {
            return base.DescriptionEditorVisible;
        }
        set
        {
            base.DescriptionEditorVisible = value;
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool SecondDescriptionEditorVisible
    {
        get
        {
            return base.SecondDescriptionEditorVisible;
        }
        set
        {
            base.SecondDescriptionEditorVisible = value;
        }
    }

    /// <summary>
    /// Get-only override that hides the inherited description editor from the designer without
    /// changing which editor is returned.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override OpInnerTextBox DescriptionEditor
    {
        get
        {
            return base.DescriptionEditor;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override OpInnerTextBox DescriptionEditor2
    {
        get
        {
            return base.DescriptionEditor2;
        }
    }

    /// <summary>
    /// Explicit IView members map the interface's Load event and Visible flag onto the control's
    /// own, so callers that hold the control as an IView see the same state.
    /// </summary>
    event EventHandler IView.Load
    {
        add
        {
            base.Load += value;
        }
        remove
        {
            base.Load -= value;
        }
    }

    bool IView.Visible
    {
        get
        {
            return base.Visible;
        }
    }

    public OpChoiceControl()
    {
        components = null;
        // InitializeComponent is what creates uxChoice, so it must come before the next line;
        // swapping them would dereference a null field.
        InitializeComponent();
        // Gives the inherited Editor to uxChoice as its value editor, so the choice component
        // works on the same text box that the control displays.
        uxChoice.ValueEditor = (Editor);
    }

    public override void Initialize()
    {
        base.Initialize();
        // base.Initialize runs first, so whatever it sets on LookupComponent is in place before
        // these four references are cleared; the base lookup component is left holding no editor
        // and no button.
        base.LookupComponent.DescriptionEditor = null;
        base.LookupComponent.DescriptionEditor2 = null;
        base.LookupComponent.LookupButton = null;
        base.LookupComponent.ValueEditor = null;
    }

    /// <summary>
    /// Makes uxChoice the lookup component that the base class works through.
    /// </summary>
    protected override OpBaseLookup BaseLookupComponent
    {
        get
        {
            return uxChoice;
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

    /// <summary>
    /// Designer-generated setup. It creates uxChoice and brackets all changes between
    /// BeginInit/SuspendLayout and the matching EndInit/ResumeLayout, so settings take effect
    /// together. It also loads the description editor's status message from resources, makes this
    /// control uxChoice's container and applies localized resources.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(Optima.Common.View.WinForms.Lookups.OpChoiceControl));
        this.uxChoice = new Optima.Common.View.WinForms.Lookups.OpChoice();
        ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor2.Properties)).BeginInit();
        this.uxFlowLayoutPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // uxDescriptionEditor
        //
        this.uxStatusMessageProvider.SetStatusMessage(this.uxDescriptionEditor, resources.GetString("uxDescriptionEditor.StatusMessage"));
        this.uxChoice.ContainerControl = this;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "OpChoiceControl";
        ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor2.Properties)).EndInit();
        this.uxFlowLayoutPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }
}
