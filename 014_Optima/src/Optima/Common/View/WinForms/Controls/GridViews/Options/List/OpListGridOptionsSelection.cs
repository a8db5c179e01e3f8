/*
 * Selection options for the list grid view that keep their own copy of the checkbox multi-select
 * flag, true by default, and also pass every write on to the base class.
 */
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List
{
    /// <inheritdoc />
    public class OpListGridOptionsSelection : OpGridOptionsSelectionBase
    {
        private bool checkBoxMultiSelect = true;

        /// <inheritdoc />
        public OpListGridOptionsSelection(OpGridListView view) : base(view)
        {
        } 

        /// <summary>
        /// Określa czy możliwe jest wielokrotne zaznaczenie za pomocą CheckBoxów
        /// </summary>
        [NotifyParentProperty(true)]
        [XtraSerializableProperty]
        [DefaultValue(true)]
        [Description("Określa czy możliwe jest wielokrotne zaznaczenie za pomocą CheckBoxów")]
        public override bool CheckBoxMultiSelect
        {
            // The getter reads the local field rather than the base, so it reports the last value
            // set here, or true if nothing was set.
            get { return checkBoxMultiSelect; }
            set
            {
                checkBoxMultiSelect = value;
                base.CheckBoxMultiSelect = value;
            }
        }
    }
}
