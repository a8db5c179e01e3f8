/*
 * Banded grid view options with a compact default look. The constructor turns column auto width
 * off and the auto filter row on. It also turns off the group panel, footer, indicator, horizontal
 * lines and filter panel, and shows editor buttons only in the active editor. Each property is
 * redeclared only to attach a DefaultValue that matches the constructor, and its accessors forward
 * to the base.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Base;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsView : BandedGridOptionsView
    {
        public OpBandedGridOptionsView() : base()
        {
            ColumnAutoWidth = false;
            ShowAutoFilterRow = true;
            ShowGroupPanel = false;
            ShowFooter = false;
            ShowIndicator = false;
            ShowHorizontalLines = DefaultBoolean.False;
            ShowFilterPanelMode = ShowFilterPanelMode.Never;
            ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
        }

        [DefaultValue(false)]
        public override bool ColumnAutoWidth
        {
            get { return base.ColumnAutoWidth; }
            set { base.ColumnAutoWidth = value; }
        }

        /// <summary>
        /// Hidden from layout serialization, so a saved layout does not restore whether the auto
        /// filter row shows.
        /// </summary>
        [DefaultValue(true)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override bool ShowAutoFilterRow
        {
            get { return base.ShowAutoFilterRow; }
            set { base.ShowAutoFilterRow = value; }
        }

        [DefaultValue(false)]
        public override bool ShowGroupPanel
        {
            get { return base.ShowGroupPanel; }
            set { base.ShowGroupPanel = value; }
        }

        [DefaultValue(false)]
        public override bool ShowFooter
        {
            get { return base.ShowFooter; }
            set { base.ShowFooter = value; }
        }

        [DefaultValue(false)]
        public override bool ShowIndicator
        {
            get { return base.ShowIndicator; }
            set { base.ShowIndicator = value; }
        }

        [DefaultValue(DefaultBoolean.False)]
        public override DefaultBoolean ShowHorizontalLines
        {
            get { return base.ShowHorizontalLines; }
            set { base.ShowHorizontalLines = value; }
        }

        /// <summary>
        /// Declared with new rather than override, so these attributes apply only when the property
        /// is reached through this type; code holding a base reference sees the base attributes,
        /// though it reads the same stored value.
        /// </summary>
        [DefaultValue(ShowFilterPanelMode.Never)]
        [XtraSerializableProperty]
        [Description("Gets or sets a value which specifies when the Filter Panel is shown.")]
        public new ShowFilterPanelMode ShowFilterPanelMode
        {
            get { return base.ShowFilterPanelMode; }
            set { base.ShowFilterPanelMode = value; }
        }

        /// <summary>
        /// As with ShowAutoFilterRow, this property is excluded from layout serialization, so saved
        /// layouts do not carry the button mode.
        /// </summary>
        [DefaultValue(ShowButtonModeEnum.ShowOnlyInEditor)]
        [Description("Gets or sets a value specifying editor button display mode.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DevExpress.XtraEditors.DXCategory("Appearance")]
        public new ShowButtonModeEnum ShowButtonMode
        {
            get { return base.ShowButtonMode; }
            set { base.ShowButtonMode = value; }
        }    
    }
}
