/*
 * Holds the behavior options for the sublist tree control. Summaries, item cloning and item
 * selection default to off, and a column choice mode used when editing starts is kept in a private
 * field. Each overridden flag stores through the base class and only changes its designer default
 * to false.
 */
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpTreeListOptionsBehaviorBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsBehaviorBase;
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist
{
    public class OpTreeSublistOptionsBehavior : OpTreeListOptionsBehaviorBase
    {
        private ColumnChooseModeOnStartEditing _columnChooseModeOnStartEditing;

        public OpTreeSublistOptionsBehavior(OpTreeSublist treeList)
            : base(treeList)
        {
            // Each assignment mirrors a DefaultValue attribute below, so the designer serializes
            // only values that a user has changed.
            _columnChooseModeOnStartEditing = ColumnChooseModeOnStartEditing.Default;
            AllowSummaries = false;
            AllowCloneItems = false;
            AllowSelectItems = false;
        }

        [DefaultValue(false)]
        public override bool AllowSummaries
        {
            get { return base.AllowSummaries; }
            set { base.AllowSummaries = value; }
        }

        [DefaultValue(false)]
        public override bool AllowSelectItems
        {
            get { return base.AllowSelectItems; }
            set { base.AllowSelectItems = value; }
        }

        [DefaultValue(false)]
        public override bool AllowCloneItems
        {
            get { return base.AllowCloneItems; }
            set { base.AllowCloneItems = value; }
        }

        /// <summary>
        /// This property reads and writes the field without validation, so any enum value,
        /// including an undefined one, is stored as given.
        /// </summary>
        [DefaultValue(ColumnChooseModeOnStartEditing.Default)]
        public ColumnChooseModeOnStartEditing ColumnChooseModeOnStartEditing
        {
            get
            {
                return _columnChooseModeOnStartEditing;
            }
            set
            {
                _columnChooseModeOnStartEditing = value;
            }
        }
    }
}
