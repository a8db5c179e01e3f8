/*
 * View option defaults for grid views. The constructor sets them: fixed column widths, auto-filter
 * row shown, and group panel, footer, indicator and horizontal lines hidden. It also sets the
 * filter panel to never show and turns off the new-item row. Each override repeats its constructor
 * value in a DefaultValue attribute, so designer code records only values that differ. The static
 * AllowAnimation switch overrides what AnimationType reports for every instance.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    public abstract class OpGridOptionsViewBase : GridOptionsView
    {
        /// <summary>
        /// This is a public static field, so it is shared by every view in the process. Setting it
        /// false changes what every instance's AnimationType getter returns, not only the current
        /// view's.
        /// </summary>
        public static bool AllowAnimation = true;
        protected OpGridOptionsViewBase()
        {
            ColumnAutoWidth = false;
            ShowAutoFilterRow = true;
            ShowGroupPanel = false;
            ShowFooter = false;
            ShowIndicator = false;
            ShowHorizontalLines = DefaultBoolean.False;
            ShowFilterPanelMode = ShowFilterPanelMode.Never;
            NewItemRowPosition = NewItemRowPosition.None;
        }

        [XtraSerializableProperty]
        [DefaultValue(GridAnimationType.Default)]
        [Description("Gets or sets animation mode, which identifies cells within which animation is enabled.")]
        public new GridAnimationType AnimationType
        {
            // When AllowAnimation is false, the getter reports AnimateFocusedItem whatever value
            // is stored. For example, a stored Default reads as AnimateFocusedItem. The setter
            // still stores the value, and it reappears once AllowAnimation is true again.
            get => AllowAnimation ? base.AnimationType : GridAnimationType.AnimateFocusedItem;
            set => base.AnimationType = value;
        }

        [DefaultValue(false)]
        public override bool ColumnAutoWidth
        {
            get => base.ColumnAutoWidth;
            set => base.ColumnAutoWidth = value;
        }

        /// <summary>
        /// This stays out of saved grid layouts because of the Hidden serialization visibility, so
        /// restoring a layout does not change whether the auto-filter row is shown.
        /// </summary>
        [DefaultValue(true)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override bool ShowAutoFilterRow
        {
            get => base.ShowAutoFilterRow;
            set => base.ShowAutoFilterRow = value;
        }

        [DefaultValue(false)]
        public override bool ShowGroupPanel
        {
            get => base.ShowGroupPanel;
            set => base.ShowGroupPanel = value;
        }

        [DefaultValue(false)]
        public override bool ShowFooter
        {
            get => base.ShowFooter;
            set => base.ShowFooter = value;
        }

        [DefaultValue(false)]
        public override bool ShowIndicator
        {
            get => base.ShowIndicator;
            set => base.ShowIndicator = value;
        }

        [DefaultValue(DefaultBoolean.False)]
        public override DefaultBoolean ShowHorizontalLines
        {
            get => base.ShowHorizontalLines;
            set => base.ShowHorizontalLines = value;
        }

        [DefaultValue(ShowFilterPanelMode.Never)]
        [XtraSerializableProperty]
        [Description("Gets or sets a value which specifies when the Filter Panel is shown.")]
        public new ShowFilterPanelMode ShowFilterPanelMode
        {
            get => base.ShowFilterPanelMode;
            set => base.ShowFilterPanelMode = value;
        }

        /// <summary>
        /// This is hidden from the property grid, from designer code and from layout serialization.
        /// It keeps the None set by the constructor unless code assigns it directly.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override NewItemRowPosition NewItemRowPosition
        {
            get => base.NewItemRowPosition;
            set => base.NewItemRowPosition = value;
        }
    }
}
