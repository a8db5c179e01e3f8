/*
 * Extends the DevExpress advanced banded grid view so that its options groups, band collection and
 * column collection are built as project-specific subclasses. Each protected Create factory
 * override returns the subclass instance the base view then holds. The matching public property
 * marked new reads the base property back and casts it with as, so it yields null if a further
 * override ever returns another type. The using aliases bind seven option type names to a separate
 * namespace, while the remaining option types resolve through the ordinary using directives.
 */
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpAdvBandedGridOptionsBehavior = Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded.OpAdvBandedGridOptionsBehavior;
using OpAdvBandedGridOptionsClipboard = Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded.OpAdvBandedGridOptionsClipboard;
using OpAdvBandedGridOptionsCustomization = Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded.OpAdvBandedGridOptionsCustomization;
using OpAdvBandedGridOptionsDetail = Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded.OpAdvBandedGridOptionsDetail;
using OpAdvBandedGridOptionsEditForm = Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded.OpAdvBandedGridOptionsEditForm;
using OpAdvBandedGridOptionsFilter = Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded.OpAdvBandedGridOptionsFilter;
using OpAdvBandedGridOptionsFind = Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded.OpAdvBandedGridOptionsFind;
namespace Optima.Common.View.WinForms.Controls.GridViews;

public class OpAdvBandedGridView : AdvBandedGridView
{
    /// <summary>
    /// Chains to the grid constructor with null, so a view built this way is not attached to any
    /// GridControl at construction.
    /// </summary>
    public OpAdvBandedGridView() : this(null)
    {
    }

    public OpAdvBandedGridView(GridControl grid) : base(grid)
    {
    }


    /// <summary>
    /// Marked new, so it hides the base property: only a reference typed as OpAdvBandedGridView
    /// sees the subclass type, while code holding an AdvBandedGridView gets the same object through
    /// the base declaration. The attributes keep the nested settings serialized as content by both
    /// the designer and the Xtra layout serializer, as on the properties below.
    /// </summary>
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    [Description("Provides access to the View's behavior options.")]
    public new OpAdvBandedGridOptionsBehavior OptionsBehavior => base.OptionsBehavior as OpAdvBandedGridOptionsBehavior;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    [Description("Provides access to the View's clipboard options.")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpAdvBandedGridOptionsClipboard OptionsClipboard => base.OptionsClipboard as OpAdvBandedGridOptionsClipboard;

    [Description("Provides access to the View's customization options.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DXCategory("Options")]
    public new OpAdvBandedGridOptionsCustomization OptionsCustomization =>
        base.OptionsCustomization as OpAdvBandedGridOptionsCustomization;

    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [Description("Provides access to the View's master-detail options.")]
    public new OpAdvBandedGridOptionsDetail OptionsDetail =>
        base.OptionsDetail as OpAdvBandedGridOptionsDetail;

    [Description("Provides access to the View's edit form options.")]
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpAdvBandedGridOptionsEditForm OptionsEditForm =>
        base.OptionsEditForm as OpAdvBandedGridOptionsEditForm;

    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Provides access to the View's filter options.")]
    public new OpAdvBandedGridOptionsFilter OptionsFilter => base.OptionsFilter as OpAdvBandedGridOptionsFilter;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Provides access to the View's find options.")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DXCategory("Options")]
    public new OpAdvBandedGridOptionsFind OptionsFind => base.OptionsFind as OpAdvBandedGridOptionsFind;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Provides access to the View's hint options.")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DXCategory("Options")]
    public new OpAdvBandedGridOptionsHint OptionsHint => base.OptionsHint as OpAdvBandedGridOptionsHint;

    /// <summary>
    /// Unlike its neighbours this property has no XtraSerializableProperty attribute, so it is not
    /// marked for Xtra layout serialization; the designer still serializes it as content.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    [Description("Provides access to the View's image load options.")]
    public new OpAdvBandedGridOptionsImageLoad OptionsImageLoad =>
        base.OptionsImageLoad as OpAdvBandedGridOptionsImageLoad;

    [Description(
        "Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry).")]
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpAdvBandedGridOptionsLayout OptionsLayout => base.OptionsLayout as OpAdvBandedGridOptionsLayout;

    [Description("Provides access to the View's menu options.")]
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpAdvBandedGridOptionsMenu OptionsMenu => base.OptionsMenu as OpAdvBandedGridOptionsMenu;

    [Description("Provides access to the View's navigation options.")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    public new OpAdvBandedGridOptionsNavigation OptionsNavigation =>
        base.OptionsNavigation as OpAdvBandedGridOptionsNavigation;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Provides access to the View's print options.")]
    [DXCategory("Options")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    public new OpAdvBandedGridOptionsPrint OptionsPrint => base.OptionsPrint as OpAdvBandedGridOptionsPrint;

    /// <summary>
    /// Marked Hidden for the Xtra serializer, so scroll annotation settings are left out of saved
    /// layouts while the designer still writes them.
    /// </summary>
    [Description("Provides access to the View's scroll annotations options.")]
    [DXCategory("Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty(XtraSerializationVisibility.Hidden, XtraSerializationFlags.DefaultValue)]
    public new OpAdvBandedGridOptionsScrollAnnotations OptionsScrollAnnotations =>
        base.OptionsScrollAnnotations as OpAdvBandedGridOptionsScrollAnnotations;

    [Description("Provides access to the View's selection options.")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    public new OpAdvBandedGridOptionsSelection OptionsSelection =>
        base.OptionsSelection as OpAdvBandedGridOptionsSelection;

    /// <summary>
    /// The only options property here that also carries an XtraSerializablePropertyId, set to 4.
    /// </summary>
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DXCategory("Options")]
    [Description("Provides access to the View's view options.")]
    [XtraSerializablePropertyId(4)]
    public new OpAdvBandedGridOptionsView OptionsView =>
        base.OptionsView as OpAdvBandedGridOptionsView;

    /// <summary>
    /// The base view gets its options from these factories, and each result must be exactly the
    /// type the matching property casts to, or that property returns null. This one receives the
    /// view itself, as do the filter and scroll annotation factories; the others take no arguments.
    /// </summary>
    protected override ColumnViewOptionsBehavior CreateOptionsBehavior()
    {
        return new OpAdvBandedGridOptionsBehavior(this);
    }

    protected override GridOptionsClipboard CreateOptionsClipboard()
    {
        return new OpAdvBandedGridOptionsClipboard();
    }

    protected override GridOptionsCustomization CreateOptionsCustomization()
    {
        return new OpAdvBandedGridOptionsCustomization();
    }

    protected override GridOptionsDetail CreateOptionsDetail()
    {
        return new OpAdvBandedGridOptionsDetail();
    }

    protected override GridOptionsEditForm CreateOptionsEditForm()
    {
        return new OpAdvBandedGridOptionsEditForm();
    }

    /// <summary>
    /// Hands this view to the filter options, as the behavior factory does.
    /// </summary>
    protected override ColumnViewOptionsFilter CreateOptionsFilter()
    {
        return new OpAdvBandedGridOptionsFilter(this);
    }

    protected override ColumnViewOptionsFind CreateOptionsFind()
    {
        return new OpAdvBandedGridOptionsFind();
    }

    protected override GridOptionsHint CreateOptionsHint()
    {
        return new OpAdvBandedGridOptionsHint();
    }

    protected override GridViewOptionsImageLoad CreateOptionsImageLoad()
    {
        return new OpAdvBandedGridOptionsImageLoad();
    }

    /// <summary>
    /// Declared with the general OptionsLayoutBase return type; OptionsLayout casts it back to
    /// OpAdvBandedGridOptionsLayout.
    /// </summary>
    protected override DevExpress.Utils.OptionsLayoutBase CreateOptionsLayout()
    {
        return new OpAdvBandedGridOptionsLayout();
    }

    protected override GridOptionsMenu CreateOptionsMenu()
    {
        return new OpAdvBandedGridOptionsMenu();
    }

    protected override GridOptionsNavigation CreateOptionsNavigation()
    {
        return new OpAdvBandedGridOptionsNavigation();
    }

    /// <summary>
    /// Returned as ViewPrintOptionsBase and cast back to OpAdvBandedGridOptionsPrint by
    /// OptionsPrint.
    /// </summary>
    protected override ViewPrintOptionsBase CreateOptionsPrint()
    {
        return new OpAdvBandedGridOptionsPrint();
    }

    /// <summary>
    /// The scroll annotation options are the third group constructed with a reference to this view.
    /// </summary>
    protected override GridOptionsScrollAnnotations CreateOptionsScrollAnnotations()
    {
        return new OpAdvBandedGridOptionsScrollAnnotations(this);
    }

    protected override ColumnViewOptionsSelection CreateOptionsSelection()
    {
        return new OpAdvBandedGridOptionsSelection();
    }

    protected override ColumnViewOptionsView CreateOptionsView()
    {
        return new OpAdvBandedGridOptionsView();
    }

    /// <summary>
    /// nameof ties the text to the class name, so renaming the class to, say, MyView makes this
    /// return "MyView".
    /// </summary>
    protected override string ViewName => nameof(OpAdvBandedGridView);

    /// <summary>
    /// Bands of this view are kept in an OpGridBandCollection built for this view, with null as its
    /// second argument.
    /// </summary>
    protected override GridBandCollection CreateBands()
    {
        return new OpGridBandCollection(this, null);
    }

    /// <summary>
    /// Columns live in OpBandedGridColumnCollection rather than the base collection; the card view
    /// uses OpGridColumnCollection instead.
    /// </summary>
    protected override GridColumnCollection CreateColumnCollection()
    {
        return new OpBandedGridColumnCollection(this);
    }
}
