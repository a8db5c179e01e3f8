/*
 * Extends the DevExpress card view the same way the banded view is extended. Seven options
 * factories return project-specific subclasses, and properties marked new cast the base options
 * back to those types with as, giving null if a different type is ever returned. Options groups
 * without an override here keep the types the base card view creates. The column collection is
 * swapped for OpGridColumnCollection. The using aliases bind six option type names and that
 * collection name to a separate namespace, so only OpCardOptionsView resolves through the imported
 * Options.Card namespace.
 */
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using Optima.Common.View.WinForms.Controls.GridViews.Options.Card;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpCardOptionsBehavior = Priteno.Common.View.WinForms.Controls.GridViews.Options.Card.OpCardOptionsBehavior;
using OpCardOptionsFilter = Priteno.Common.View.WinForms.Controls.GridViews.Options.Card.OpCardOptionsFilter;
using OpCardOptionsFind = Priteno.Common.View.WinForms.Controls.GridViews.Options.Card.OpCardOptionsFind;
using OpCardOptionsLayout = Priteno.Common.View.WinForms.Controls.GridViews.Options.Card.OpCardOptionsLayout;
using OpCardOptionsPrint = Priteno.Common.View.WinForms.Controls.GridViews.Options.Card.OpCardOptionsPrint;
using OpCardOptionsSelection = Priteno.Common.View.WinForms.Controls.GridViews.Options.Card.OpCardOptionsSelection;
using OpGridColumnCollection = Priteno.Common.View.WinForms.Controls.Infrastructure.OpGridColumnCollection;
namespace Optima.Common.View.WinForms.Controls.GridViews;

public class OpCardView : CardView
{
    /// <summary>
    /// Passes null as the grid, so a view made with this constructor starts with no GridControl
    /// attached.
    /// </summary>
    public OpCardView() : this(null)
    {
    }

    public OpCardView(GridControl grid) : base(grid)
    {
    }

    /// <summary>
    /// Hiding the base property means a reference typed as CardView still gets the base
    /// declaration, returning the same object as its base type.
    /// </summary>
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpCardOptionsBehavior OptionsBehavior => base.OptionsBehavior as OpCardOptionsBehavior;

    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new OpCardOptionsFilter OptionsFilter => base.OptionsFilter as OpCardOptionsFilter;

    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpCardOptionsFind OptionsFind => base.OptionsFind as OpCardOptionsFind;

    /// <summary>
    /// Unlike the banded view's properties, these carry no Description attribute; the serialization
    /// attributes are the same.
    /// </summary>
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpCardOptionsLayout OptionsLayout => base.OptionsLayout as OpCardOptionsLayout;


    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DXCategory("Options")]
    public new OpCardOptionsPrint OptionsPrint => base.OptionsPrint as OpCardOptionsPrint;

    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    public new OpCardOptionsSelection OptionsSelection => base.OptionsSelection as OpCardOptionsSelection;

    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    public new OpCardOptionsView OptionsView => base.OptionsView as OpCardOptionsView;


    /// <summary>
    /// Only the behavior options receive this view; the card filter factory takes no arguments,
    /// unlike the banded view's filter.
    /// </summary>
    protected override ColumnViewOptionsBehavior CreateOptionsBehavior()
    {
        return new OpCardOptionsBehavior(this);
    }

    protected override ColumnViewOptionsFilter CreateOptionsFilter()
    {
        return new OpCardOptionsFilter();
    }

    protected override ColumnViewOptionsFind CreateOptionsFind()
    {
        return new OpCardOptionsFind();
    }

    /// <summary>
    /// Returned as OptionsLayoutBase and cast back by OptionsLayout, so the returned object must
    /// stay an OpCardOptionsLayout.
    /// </summary>
    protected override DevExpress.Utils.OptionsLayoutBase CreateOptionsLayout()
    {
        return new OpCardOptionsLayout();
    }

    protected override ViewPrintOptionsBase CreateOptionsPrint()
    {
        return new OpCardOptionsPrint();
    }

    protected override ColumnViewOptionsSelection CreateOptionsSelection()
    {
        return new OpCardOptionsSelection();
    }

    protected override ColumnViewOptionsView CreateOptionsView()
    {
        return new OpCardOptionsView();
    }

    /// <summary>
    /// Follows the class name through nameof, so a rename changes the returned view name.
    /// </summary>
    protected override string ViewName => nameof(OpCardView);

    /// <summary>
    /// OpGridColumnCollection comes from the aliased namespace, not from the imported
    /// Infrastructure namespace.
    /// </summary>
    protected override GridColumnCollection CreateColumnCollection()
    {
        return new OpGridColumnCollection(this);
    }
}
