/*
 * Extends the banded grid's behavior options with extra flags for row editing, cloning, serial
 * adding, preview, layout reset, summaries, the default menu and automatic sorting, and
 * re-declares several base options with new designer defaults. The constructor sets every property
 * to the value named in its DefaultValue attribute. Assign copies the added flags from another
 * instance of the same type inside one update batch.
 */
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.ComponentModel;
using OP_Infrastructure = Optima.Common.View.WinForms.Controls.Infrastructure;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Banded {
    public class OpBandedGridOptionsBehavior : BandedGridOptionsBehavior {
        /// <summary>
        /// Each value set here must equal the property's DefaultValue attribute. The designer
        /// treats a property that equals that attribute as unchanged and does not write it out, so
        /// a mismatch would make newly created options look modified.
        /// </summary>
        public OpBandedGridOptionsBehavior(BandedGridView view) : base(view) {
            AllowEditRows = true;
            AllowCloneRows = true;
            AllowAddSerial = true;
            AllowRowPreview = true;
            AllowResetLayout = true;
            ColumnChooseModeOnStartEditing = OP_Infrastructure.ColumnChooseModeOnStartEditing.Default;
            AllowSummaries = true;
            AllowGroupSummaries = true;
            DisableDefaultMenu = false;
            SortByFirstColumnWhenNoSorting = false;
            AllowIncrementalSearch = true;
            AutoPopulateColumns = false;
            // AllowAddRows and AllowDeleteRows are tri-state DefaultBoolean values. They are set
            // to True here to match the DefaultBoolean.True defaults declared on their overrides
            // below.
            AllowAddRows = DefaultBoolean.True;
            AllowDeleteRows = DefaultBoolean.True;
            CopyToClipboardWithColumnHeaders = false;
            SortByFirstColumnWhenNoSorting = false;
        }
        [DefaultValue(true), NotifyParentProperty(true), Description("Gets or sets if end user can edit items")]
        public virtual bool AllowEditRows { get; set; }
        [DefaultValue(true), NotifyParentProperty(true), Description("Gets or sets if end user can view items")]
        public virtual bool AllowRowPreview { get; set; }
        /// <summary>
        /// The override only forwards to the base property. Its only effect is to attach the
        /// DefaultBoolean.True attribute, so the designer treats True as the default.
        /// </summary>
        [DefaultValue(DefaultBoolean.True)]
        public override DefaultBoolean AllowAddRows {
            get => base.AllowAddRows;
            set => base.AllowAddRows = value;
        }
        [DefaultValue(true), NotifyParentProperty(true), Description("Gets or sets if end user can add serial items")]
        public virtual bool AllowAddSerial { get; set; }
        [DefaultValue(true), Description("Gets or sets if end user can clone items")]
        public virtual bool AllowCloneRows { get; set; }
        [DefaultValue(DefaultBoolean.True)]
        public override DefaultBoolean AllowDeleteRows {
            get => base.AllowDeleteRows;
            set => base.AllowDeleteRows = value;
        }
        /// <summary>
        /// Like the other forwarding overrides, this one changes only the declared default, here to
        /// true.
        /// </summary>
        [DefaultValue(true)]
        public override bool AllowIncrementalSearch {
            get => base.AllowIncrementalSearch;
            set => base.AllowIncrementalSearch = value;
        }
        [DefaultValue(false)]
        public override bool AutoPopulateColumns {
            get => base.AutoPopulateColumns;
            set => base.AutoPopulateColumns = value;
        }
        [DefaultValue(true), NotifyParentProperty(true), Description("Gets or sets if end user can reset layout")]
        public bool AllowResetLayout { get; set; }
        [DefaultValue(false)]
        public override bool CopyToClipboardWithColumnHeaders {
            get => base.CopyToClipboardWithColumnHeaders;
            set => base.CopyToClipboardWithColumnHeaders = value;
        }
        [DefaultValue(OP_Infrastructure.ColumnChooseModeOnStartEditing.Default)]
        public OP_Infrastructure.ColumnChooseModeOnStartEditing ColumnChooseModeOnStartEditing { get; set; }
        [DefaultValue(true)]
        public bool AllowSummaries { get; set; }
        [DefaultValue(true)]
        public bool AllowGroupSummaries { get; set; }
        [DefaultValue(false)]
        public bool DisableDefaultMenu { get; set; }
        [Description("Gets or sets whether sort automatically by first column when there is no sorting"), DefaultValue(false)]
        public bool SortByFirstColumnWhenNoSorting { get; set; }
        /// <summary>
        /// Copies the base options first. Only when the source is also OpBandedGridOptionsBehavior
        /// are the ten properties declared in this class copied; for any other BaseOptions source,
        /// only base.Assign runs. This method does not itself copy the overridden base properties
        /// such as AllowAddRows. BeginUpdate and the EndUpdate in finally group all the changes
        /// into one update, and the finally also runs on the early return or if a copy throws.
        /// </summary>
        public override void Assign(BaseOptions options) {
            BeginUpdate();
            try {
                base.Assign(options);
                var opinionEntity = options as OpBandedGridOptionsBehavior;
                if (opinionEntity == null) return;
                AllowSummaries = opinionEntity.AllowSummaries;
                AllowGroupSummaries = opinionEntity.AllowGroupSummaries;
                AllowEditRows = opinionEntity.AllowEditRows;
                AllowCloneRows = opinionEntity.AllowCloneRows;
                AllowResetLayout = opinionEntity.AllowResetLayout;
                AllowAddSerial = opinionEntity.AllowAddSerial;
                AllowRowPreview = opinionEntity.AllowRowPreview;
                SortByFirstColumnWhenNoSorting = opinionEntity.SortByFirstColumnWhenNoSorting;
                DisableDefaultMenu = opinionEntity.DisableDefaultMenu;
                ColumnChooseModeOnStartEditing = opinionEntity.ColumnChooseModeOnStartEditing;
            } finally {
                EndUpdate();
            }
        }
    }
}
