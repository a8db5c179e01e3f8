/*
 * Extends the shared grid view options for list grids with an OverrideFirstSummary flag, and turns
 * on the group panel and footer by default.
 */
using System.ComponentModel;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
    public class OpListGridOptionsView : OpGridOptionsViewBase {
        public OpListGridOptionsView() {
            OverrideFirstSummary = true;
            base.ShowGroupPanel = true;
            base.ShowFooter = true;
        }
        [Description("Określa, czy domyślnym podsumowaniem pierwszej widocznej kolumny ma być zawsze licznik"), DefaultValue(true)]
        public bool OverrideFirstSummary { get; set; }
        /// <summary>
        /// This forwarding override's only effect is the DefaultValue(true) attribute, which
        /// matches the constructor's setting.
        /// </summary>
        [DefaultValue(true)]
        public override bool ShowGroupPanel {
            get { return base.ShowGroupPanel; }
            set { base.ShowGroupPanel = value; }
        }
        [DefaultValue(true)]
        public override bool ShowFooter {
            get { return base.ShowFooter; }
            set { base.ShowFooter = value; }
        }
    }
}
