/*
 * Selection options bound to one OpGridViewBase. They add a CheckBoxMultiSelect switch whose
 * setter asks that view to sync its checkbox selection column, and they hide the inherited
 * MultiSelect from the property grid. Assign copies the switch without triggering the view sync.
 */
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Grid;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    public abstract class OpGridOptionsSelectionBase : GridOptionsSelection
    {
        /// <summary>
        /// This is null when the options are built without a view; the setter below checks for that
        /// with ?.
        /// </summary>
        private readonly OpGridViewBase view;
        protected OpGridOptionsSelectionBase(OpGridViewBase view)
        {
            checkBoxMultiSelect = false;
            this.view = view;
        }
        #region properties

        /// <summary>
        /// Sprawdza, czy mozliwe jest wielokrtone zaznaczanie checkBoxów
        /// </summary>
        [NotifyParentProperty(true)]
        [XtraSerializableProperty]
        [DefaultValue(false)]
        [Description("Określa czy możliwe jest wielokrotne zaznaczenie za pomocą CheckBoxów")]
        public virtual bool CheckBoxMultiSelect
        {
            get => checkBoxMultiSelect;
            // There is no equality check, so every assignment, even of the current value, calls
            // SyncCheckBoxMultiSelectColumn on the view.
            set
            {
                checkBoxMultiSelect = value;
                view?.SyncCheckBoxMultiSelectColumn();
            }
        }

        [Browsable(false)]
        public override bool MultiSelect
        {
            get => base.MultiSelect;
            set => base.MultiSelect = value;
        }
        #endregion
        #region override methods

        public override void Assign(BaseOptions options)
        {
            BeginUpdate();
            try
            {
                base.Assign(options);
                var source = options as OpGridOptionsSelectionBase;
                if (source != null)
                {
                    // The field is written directly, so copying options does not call
                    // SyncCheckBoxMultiSelectColumn.
                    checkBoxMultiSelect = source.CheckBoxMultiSelect;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion

        #region fields

        private bool checkBoxMultiSelect;

        #endregion
    }
}
