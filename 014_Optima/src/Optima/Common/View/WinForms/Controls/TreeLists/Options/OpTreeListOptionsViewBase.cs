/*
 * Gives tree lists of this library a flatter default look: no root lines, row indicator,
 * horizontal lines, checkboxes or filter panel, but with expand buttons kept. The constructor sets
 * each of these values on the owning tree list, and each property is declared again here only to
 * attach a DefaultValue that matches it, so designers treat these values as the defaults.
 */
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeList;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsViewBase : TreeListOptionsView
    {
        public OpTreeListOptionsViewBase(OpTreeListBase treeList) : base(treeList)
        {
            // These assignments must match the DefaultValue attributes below; if one differs, the
            // designer sees the constructor's value as changed and writes it out.
            ShowRoot = false;
            ShowIndicator = false;
            ShowButtons = true;
            ShowHorzLines = false;
            ShowCheckBoxes = false;
            ShowFilterPanelMode = ShowFilterPanelMode.Never;
        }

        /// <summary>
        /// Hidden with new rather than overridden, so these attributes apply only when the property
        /// is reached through this type; XtraSerializableProperty keeps it in saved layouts.
        /// </summary>
        [Description("Gets or sets a value which specifies when the Filter Panel is shown."), DefaultValue(ShowFilterPanelMode.Never), XtraSerializableProperty]
        public new ShowFilterPanelMode ShowFilterPanelMode
        {
            get { return base.ShowFilterPanelMode; }
            set { base.ShowFilterPanelMode = value; }
        }

        [DefaultValue(false)]
        public override bool ShowRoot
        {
            get { return base.ShowRoot; }
            set { base.ShowRoot = value; }
        }
        [DefaultValue(false)]
        public override bool ShowIndicator
        {
            get { return base.ShowIndicator; }
            set { base.ShowIndicator = value; }
        }
        [DefaultValue(true)]
        public override bool ShowButtons
        {
            get { return base.ShowButtons; }
            set { base.ShowButtons = value; }
        }
        [DefaultValue(false)]
        public override bool ShowHorzLines
        {
            get { return base.ShowHorzLines; }
            set { base.ShowHorzLines = value; }
        }
        [DefaultValue(false)]
        [Browsable(false)]
        public override bool ShowCheckBoxes
        {
            get { return base.ShowCheckBoxes; }
            set { base.ShowCheckBoxes = value; }
        }
    }
}
