/*
 * Sets print and export defaults for grid views. The constructor turns off automatic column width,
 * cancelling and the progress display. Each override passes straight through to the base property
 * and marks false as its default, so designer serialization matches what the constructor sets.
 */
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;

// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    /// <summary>
    /// Klasa podstawowa dla klas opcji drukowania do ustawiania opcji w gridach
    /// </summary>
    public abstract class OpGridOptionsPrintBase : GridOptionsPrint
    {
        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        protected OpGridOptionsPrintBase()
        {
            // These assignments go through the overrides to the base setters, so the values take
            // effect as soon as the object is built.
            AutoWidth = false;
            AllowCancelPrintExport = false;
            ShowPrintExportProgress = false;
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// DefaultValue(false) agrees with the constructor, so the designer writes this property
        /// out only when it is true.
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

        /// <summary>
        /// Same pairing as above: with false, no progress is shown during print or export unless a
        /// caller turns it back on.
        /// </summary>
        [DefaultValue(false)]
        public override bool ShowPrintExportProgress
        {
            get { return base.ShowPrintExportProgress; }
            set { base.ShowPrintExportProgress = value; }
        }

        #endregion Public properties
    }
}
