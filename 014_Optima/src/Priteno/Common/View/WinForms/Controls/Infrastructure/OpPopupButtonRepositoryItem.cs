/*
 * Repository item behind the OpPopupButton editor, built on the DevExpress popup container edit.
 * Its static constructor registers the editor under the name OpPopupButton, which EditorTypeName
 * repeats so the registry entry can be matched. It keeps popups fixed-size, supplies its own mask
 * properties, and passes the owner edit to ApplyTabStopWhenEditable whenever ReadOnly is set. It
 * adds an AfterEditValueChanged event that fires after the base edit-value notification and that
 * Assign carries over.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IBestFittableGridColumn = Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn;
using IGridColumnRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.IGridColumnRepositoryItem;
using OpButtonEditPainter = Optima.Common.View.WinForms.Controls.Infrastructure.OpButtonEditPainter;
using OpMaskProperties = Optima.Common.View.WinForms.Controls.Infrastructure.OpMaskProperties;
using OpPopupButtonViewInfo = Optima.Common.View.WinForms.Controls.Infrastructure.OpPopupButtonViewInfo;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure;

[DevExpress.XtraEditors.Registrator.UserRepositoryItem("Register")]
public class OpPopupButtonRepositoryItem : DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit, IGridColumnRepositoryItem
{
    /// <summary>
    /// The event key is created ahead of Register so it exists before any handler can be added.
    /// </summary>
    static OpPopupButtonRepositoryItem()
    {
        EventAfterEditValueChanged = new object();

        Register();
    }
    /// <summary>
    /// PopupSizeable is set to false through base, since the public PopupSizeable setter below
    /// ignores any value.
    /// </summary>
    public OpPopupButtonRepositoryItem()
    {
        ((IGridColumnRepositoryItem)this).ColumnForBestFit = null;

        m_ErrorTextHelper = new ErrorTextHelper(this);

        base.PopupSizeable = false;
    }


    readonly ErrorTextHelper m_ErrorTextHelper;

    /// <summary>
    /// The helper is called only after the base has handled the new owner edit.
    /// </summary>
    protected override void OnOwnerEditChanged()
    {
        base.OnOwnerEditChanged();

        m_ErrorTextHelper.Retatch();
    }


    static readonly object EventAfterEditValueChanged;
    public static void Register()
    {
        DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(
            new DevExpress.XtraEditors.Registrator.EditorClassInfo("OpPopupButton",
                typeof(OpPopupButton),
                typeof(OpPopupButtonRepositoryItem),
                typeof(OpPopupButtonViewInfo),
                new OpButtonEditPainter(),
                true,
                DevExpress.XtraEditors.Registrator.EditImageIndexes.CheckEdit,
                typeof(DevExpress.Accessibility.PopupEditAccessible)));
    }
    public override string EditorTypeName => "OpPopupButton";

    /// <summary>
    /// Hides the base property; the setter discards every value, so the false set in the
    /// constructor stays, and ReadOnly(true) shows it as read-only in the property grid.
    /// </summary>
    [System.ComponentModel.ReadOnly(true)]
    [System.ComponentModel.DefaultValue(false)]
    public bool PopupSizeable
    {
        get { return base.PopupSizeable; }
        set { }
    }

    protected override DevExpress.XtraEditors.Mask.MaskProperties CreateMaskProperties()
    {
        return new OpMaskProperties();
    }
    [System.ComponentModel.Browsable(false)]
    public OpPopupButton OwnerEdit { get { return base.OwnerEdit as OpPopupButton; } }

    #region AfterEditValueChanged


    /// <summary>
    /// Handlers are kept in the item's Events list under the static key, which is what lets Assign
    /// copy them between items.
    /// </summary>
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
    /// <summary>
    /// After base.Assign, handlers from a source of the same type are added on top of this item's
    /// own; assigning twice from the same source adds them twice.
    /// </summary>
    public override void Assign(DevExpress.XtraEditors.Repository.RepositoryItem item)
    {
        base.Assign(item);

        if (item is OpPopupButtonRepositoryItem src)
        {
            Events.AddHandler(EventAfterEditValueChanged, src.Events[EventAfterEditValueChanged]);
        }
    }

    [System.ComponentModel.DefaultValue(false)]
    public override bool ReadOnly
    {
        get { return base.ReadOnly; }
        set
        {
            base.ReadOnly = value;

            ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
        }
    }

    /// <summary>
    /// The base EditValueChanged handlers run first, then AfterEditValueChanged, so its handlers
    /// run after theirs.
    /// </summary>
    protected override void RaiseEditValueChangedCore(System.EventArgs e)
    {
        base.RaiseEditValueChangedCore(e);

        OnAfterEditValueChanged(e);
    }

    #region IGridColumnRepositoryItem Members

    IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit { get; set; }

    #endregion
}
