/*
 * Repository item behind the OpRadioGroup editor, plus the typed item collection it uses.
 * CreateItemCollection makes the base Items an OpRadioGroupItemCollection, so the Items property's
 * cast holds. Registration under the name OpRadioGroup happens in the static constructor. On each
 * edit-value change the owner is asked to refresh filtering before AfterEditValueChanged fires,
 * and at run time ReadOnly toggles the owner's Enabled.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpRadioGroup = Optima.Common.View.WinForms.Controls.OpRadioGroup;
using OpRadioGroupItem = Optima.Common.View.WinForms.Controls.OpRadioGroupItem;
using IBestFittableGridColumn = Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn;
using IGridColumnRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.IGridColumnRepositoryItem;
using OpRadioGroupPainter = Optima.Common.View.WinForms.Controls.Infrastructure.OpRadioGroupPainter;
using OpRadioGroupViewInfo = Optima.Common.View.WinForms.Controls.Infrastructure.OpRadioGroupViewInfo;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure;

[System.ComponentModel.Editor(
    typeof(Priteno.Common.View.WinForms.Design.Editors.OpRadioGroupItemCollectionEditor),
    typeof(System.Drawing.Design.UITypeEditor))]
public class OpRadioGroupItemCollection(): DevExpress.XtraEditors.Controls.RadioGroupItemCollection
{
    /// <summary>
    /// NotifyParentProperty tells the designer to refresh the parent property when an item changes.
    /// </summary>
    [System.ComponentModel.NotifyParentProperty(true)]
    public new OpRadioGroupItem this[int index]
    {
        get { return base[index] as OpRadioGroupItem; }
        set { base[index] = value; }
    }
}

[DevExpress.XtraEditors.Registrator.UserRepositoryItem("Register")]
public class OpRadioGroupRepositoryItem : DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup, IGridColumnRepositoryItem
{
    /// <summary>
    /// Event key first, then Register, so the key exists before any handler can be added.
    /// </summary>
    static OpRadioGroupRepositoryItem()
    {
        EventAfterEditValueChanged = new object();

        Register();
    }
    public OpRadioGroupRepositoryItem()
    {
        ((IGridColumnRepositoryItem)this).ColumnForBestFit = null;

        m_ErrorTextHelper = new ErrorTextHelper(this);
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
            new DevExpress.XtraEditors.Registrator.EditorClassInfo("OpRadioGroup",
                typeof(OpRadioGroup),
                typeof(OpRadioGroupRepositoryItem),
                typeof(OpRadioGroupViewInfo),
                new OpRadioGroupPainter(),
                true,
                DevExpress.XtraEditors.Registrator.EditImageIndexes.RadioGroup,
                typeof(DevExpress.Accessibility.RadioGroupAccessible)));
    }
    public override string EditorTypeName => "OpRadioGroup";

    /// <summary>
    /// Overriding this is what makes base.Items the typed collection that the Items property casts
    /// to.
    /// </summary>
    protected override DevExpress.XtraEditors.Controls.RadioGroupItemCollection CreateItemCollection()
    {
        return new OpRadioGroupItemCollection();
    }

    [System.ComponentModel.Browsable(false)]
    public OpRadioGroup OwnerEdit { get { return base.OwnerEdit as OpRadioGroup; } }

    /// <summary>
    /// Handlers from a same-type source are added to, not swapped for, those already here.
    /// </summary>
    public override void Assign(DevExpress.XtraEditors.Repository.RepositoryItem item)
    {
        base.Assign(item);

        if (item is OpRadioGroupRepositoryItem src)
        {
            Events.AddHandler(EventAfterEditValueChanged, src.Events[EventAfterEditValueChanged]);
        }
    }

    /// <summary>
    /// Base handlers run first, then the owner's RaiseRefreshFiltering, then AfterEditValueChanged.
    /// </summary>
    protected override void RaiseEditValueChangedCore(System.EventArgs e)
    {
        base.RaiseEditValueChangedCore(e);

        OwnerEdit.RaiseRefreshFiltering();

        OnAfterEditValueChanged(e);
    }

    /// <summary>
    /// Content visibility makes the designer write out each item rather than assigning the
    /// collection itself.
    /// </summary>
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public new OpRadioGroupItemCollection Items
    {
        get { return base.Items as OpRadioGroupItemCollection; }
    }

    /// <summary>
    /// At run time with an owner, ReadOnly = true sets Enabled = false and vice versa; in design
    /// mode only the base flag changes.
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
