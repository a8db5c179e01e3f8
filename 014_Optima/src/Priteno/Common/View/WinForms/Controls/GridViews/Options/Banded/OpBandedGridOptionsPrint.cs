/*
 * Print and export options for banded grids that, from construction, turn off automatic column
 * width, the option to cancel a print or export, and the progress display for it.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsPrint : BandedGridOptionsPrint
    {
        public OpBandedGridOptionsPrint() : base()
        {
            AutoWidth = false;
            AllowCancelPrintExport = false;
            ShowPrintExportProgress = false;
        }

        /// <summary>
        /// Each override only restates the attribute default so that it equals the constructor
        /// value; the getter and setter pass straight to the library.
        /// </summary>
        [DefaultValue(false)]
        public override bool AutoWidth
        {
            get { return base.AutoWidth; }
            set { base.AutoWidth = value; }
        }

        [DefaultValue(false)]
        public override bool AllowCancelPrintExport
        {
            get { return base.AllowCancelPrintExport; }
            set { base.AllowCancelPrintExport = value; }
        }

        [DefaultValue(false)]
        public override bool ShowPrintExportProgress
        {
            get { return base.ShowPrintExportProgress; }
            set { base.ShowPrintExportProgress = value; }
        }
    }
}
