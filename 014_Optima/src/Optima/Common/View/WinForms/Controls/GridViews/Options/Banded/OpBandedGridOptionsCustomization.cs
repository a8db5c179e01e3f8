/*
 * Adds an AllowColumnCustomization switch to the banded grid's customization options that also
 * gates quick column hiding outside design mode. Assign copies the switch after the base options.
 */
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.ComponentModel;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Banded {
    public class OpBandedGridOptionsCustomization : BandedGridOptionsCustomization {
        public OpBandedGridOptionsCustomization() {
            AllowColumnCustomization = true;
        }
        [DefaultValue(true), Description("Określa, czy dla użytkownika dostępna jest opcja \"Wybór kolumn \"")]
        public bool AllowColumnCustomization { get; set; }
        public override bool AllowQuickHideColumns {
            // At runtime, quick hiding is allowed only when both flags are true; for example, a
            // base value of true with AllowColumnCustomization false gives false. In design mode
            // the stored base value is returned unchanged. The setter stores the raw value, so a
            // read can differ from what was set.
            get {
                var result = base.AllowQuickHideColumns;
                if (DesignModeCheck.DesignMode) return result;
                return result && AllowColumnCustomization;
            }
            set { base.AllowQuickHideColumns = value; }
        }
        public override void Assign(BaseOptions options) {
            BeginUpdate();
            try {
                base.Assign(options);
                var opOptions = options as OpBandedGridOptionsCustomization;
                if (opOptions == null) return;
                AllowColumnCustomization = opOptions.AllowColumnCustomization;
            } finally { EndUpdate(); }
        }
    }
}
