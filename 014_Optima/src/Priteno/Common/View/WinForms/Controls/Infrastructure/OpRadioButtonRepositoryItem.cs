/*
 * Repository item behind the OpRadioButton editor, a DevExpress check edit fixed to the default
 * check style. Its static constructor registers the editor under the name OpRadioButton, matched
 * by EditorTypeName. At run time ReadOnly doubles as the owner's enable state. Every edit-value
 * change first lets the owner run CheckChanged and then raises AfterEditValueChanged, whose
 * handlers Assign copies between items.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpRadioButton = Optima.Common.View.WinForms.Controls.OpRadioButton;
using IBestFittableGridColumn = Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn;
using IGridColumnRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.IGridColumnRepositoryItem;
using OpCheckBoxPainter = Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxPainter;
using OpCheckBoxViewInfoBase = Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxViewInfoBase;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure;

[DevExpress.XtraEditors.Registrator.UserRepositoryItem("Register")]
public class OpRadioButtonRepositoryItem : DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit, IGridColumnRepositoryItem
{
    /// <summary>
    /// The event key is created before Register so it exists before any item can be built or
    /// handlers added.
    /// </summary>
    static OpRadioButtonRepositoryItem()
    {
        EventAfterEditValueChanged = new object();

        Register();
    }
    public OpRadioButtonRepositoryItem()
    {
        ((IGridColumnRepositoryItem)this).ColumnForBestFit = null;

        m_ErrorTextHelper = new ErrorTextHelper(this);

        base.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
        FullFocusRect = true;
    }


    readonly ErrorTextHelper m_ErrorTextHelper;

    protected override void OnOwnerEditChanged()
    {
        base.OnOwnerEditChanged();

        m_ErrorTextHelper.Retatch();
    }


    static readonly object EventAfterEditValueChanged;
    public static void Register()
    {
        DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(
            new DevExpress.XtraEditors.Registrator.EditorClassInfo("OpRadioButton",
                typeof(OpRadioButton),
                typeof(OpRadioButtonRepositoryItem),
                typeof(OpCheckBoxViewInfoBase),
                new OpCheckBoxPainter(),
                true,
                DevExpress.XtraEditors.Registrator.EditImageIndexes.CheckEdit,
                typeof(DevExpress.Accessibility.CheckEditAccessible)));
    }
    public override string EditorTypeName => "OpRadioButton";

    /// <summary>
    /// Hidden and read-only: every set is discarded, so the style stays Default as the constructor
    /// left it.
    /// </summary>
    [System.ComponentModel.ReadOnly(true)]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DefaultValue(DevExpress.XtraEditors.Controls.CheckStyles.Default)]
    new public DevExpress.XtraEditors.Controls.CheckStyles CheckStyle
    {
        get { return base.CheckStyle; }
        set { }
    }

    /// <summary>
    /// Redeclared to give the designer a default of true; since the constructor sets true, the
    /// designer writes it out only when it is changed to false.
    /// </summary>
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue(true)]
    [System.ComponentModel.Description("Gets or sets a value indicating whether a focus rectangle is drawn round the entire client region or around the caption text only.")]

    public bool FullFocusRect
    {
        get { return base.FullFocusRect; }
        set { base.FullFocusRect = value; }
    }
    /// <summary>
    /// Outside design mode and with an owner edit, the owner's Enabled is the inverse of the value:
    /// ReadOnly = true disables it, false enables it. In design mode only the base flag changes.
    /// </summary>
    [System.ComponentModel.DefaultValue(false)]
    public override bool ReadOnly
    {
        get { return base.ReadOnly; }
        set
        {
            base.ReadOnly = value;

            if (!DesignModeCheck.DesignMode && OwnerEdit != null) OwnerEdit.Enabled = !value;
        }
    }

    /// <summary>
    /// Order: base EditValueChanged handlers, then the owner's CheckChanged, then
    /// AfterEditValueChanged, so after-handlers run once CheckChanged has been called.
    /// </summary>
    protected override void RaiseEditValueChangedCore(System.EventArgs e)
    {
        base.RaiseEditValueChangedCore(e);

        OwnerEdit.CheckChanged();

        OnAfterEditValueChanged(e);
    }

    [System.ComponentModel.Browsable(false)]
    public OpRadioButton OwnerEdit { get { return base.OwnerEdit as OpRadioButton; } }

    /// <summary>
    /// Copies AfterEditValueChanged handlers from a source of the same type onto any already
    /// attached here.
    /// </summary>
    public override void Assign(DevExpress.XtraEditors.Repository.RepositoryItem item)
    {
        base.Assign(item);

        if (item is OpRadioButtonRepositoryItem src)
        {
            Events.AddHandler(EventAfterEditValueChanged, src.Events[EventAfterEditValueChanged]);
        }
    }
    #region AfterEditValueChanged


    public event System.EventHandler AfterEditValueChanged
    {
        add { Events.AddHandler(EventAfterEditValueChanged, value); }
        remove { Events.RemoveHandler(EventAfterEditValueChanged, value); }
    }
    public void OnAfterEditValueChanged(System.EventArgs e)
    {
        if (Events[EventAfterEditValueChanged] is System.EventHandler handler) handler(this, e);
    }

    #endregion
    #region IGridColumnRepositoryItem Members

    IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit { get; set; }

    #endregion
}
