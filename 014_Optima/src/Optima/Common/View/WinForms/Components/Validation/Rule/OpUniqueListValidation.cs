/*
 * Validation rule that rejects a value already present in the same column of another row in the
 * column's data viewer. When UseListFilter is true, it compares against the viewer's currently
 * visible items by index. Otherwise it compares against every item in the list source and skips
 * the focused item by reference. The check stops at the first equal value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
    public partial class OpUniqueListValidation : ValidationRule
    {
        /// <summary>
        /// Supplies the DataViewer and the FieldName used in every comparison. Validate assumes it
        /// has been set.
        /// </summary>
        private IListColumn column;

        private bool useListFilter;

        public OpUniqueListValidation() : this(null)
        {
        }

        public OpUniqueListValidation(string name, IListColumn column) : base(name)
        {
            TooltipErrorText = OpValidationResources.DefaultColumnUniqueErrorText;
            this.column = column;
        }

        [Description("Porównuj tylko z przefiltrowanymi elementami")]
        [DefaultValue(false)]
        public bool UseListFilter
        {
            get { return useListFilter; }
            set { useListFilter = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public IListColumn Column
        {
            get { return column; }
            set { column = value; }
        }

        /// <summary>
        /// For example, with rows "A" and "B" and the second row being edited to "A", the first row
        /// matches and validation fails.
        /// </summary>
        public override bool Validate(Control control, object value)
        {
            var validSuccess = true;
            var dataViewer = Column.DataViewer;
            var focusedComponent = dataViewer.GetDataSourceItem(dataViewer.FocusedItem);
            // The value is treated as valid when no item is focused or the value is null.
            if (focusedComponent != null && value != null)
            {
                validSuccess = UseListFilter ? 
                    //filtrowana
                    UniqueFilteredItems(dataViewer, value) :
                    //wszystkie
                    UniqueAllItems(dataViewer, focusedComponent, value);
            }
            return validSuccess;
        }

        /// <summary>
        /// Rows are read by list-source index through the column's FieldName, and the focused row
        /// is skipped by reference identity, so another row with equal contents is still compared.
        /// </summary>
        private bool UniqueAllItems(IEditableDataViewer viewer, object focusedComponent, object value)
        {
            bool validSuccess = true;
            var items = viewer.ListSource;
            var count = items.Count;
            string fieldName = Column.FieldName;
            for (var i = 0; i < count && validSuccess; i++)
                if (items[i] != focusedComponent)
                    validSuccess = !Equals(value, viewer.GetDataSourceColumnValue(i, fieldName));
            return validSuccess;
        }

        /// <summary>
        /// Walks only the viewer's visible items, so rows hidden by the filter never cause a
        /// failure. The focused row is skipped by its index.
        /// </summary>
        private bool UniqueFilteredItems(IEditableDataViewer viewer, object value)
        {
            var canAccept = true;
            var focusedIndex = viewer.FocusedItemIndex;
            var count = viewer.ItemCount;
            for (var i = 0; i < count && canAccept; i++)
                if (i != focusedIndex)
                    canAccept = !Equals(value, viewer.GetCellValue(viewer.GetItemByIndex(i), this.Column));
            return canAccept;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
        }

        [Localizable(true)]
        public string TooltipErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
        }

        /// <summary>
        /// Serialized only when the text differs from the default column-uniqueness message.
        /// </summary>
        private bool ShouldSerializeTooltipErrorText()
        {
            return !Equals(TooltipErrorText, OpValidationResources.DefaultColumnUniqueErrorText);
        }
    }
}
