/*
 * Fails when the edited value already appears in the same column of another row of a list viewer.
 * Validate finds the focused item's data source object through the column's viewer. Depending on
 * UseListFilter, it then scans either the viewer's own items by index or the whole ListSource,
 * stopping at the first equal value. A null value, or a focused row without a source object,
 * always passes. The error text defaults to the column-uniqueness message.
 */
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Components.Validation
{
    public partial class OpUniqueListValidation : ValidationRule
    {
        #region Fields
        /// <summary>
        /// Column to check. Its DataViewer and FieldName drive both scans, so it must be set before
        /// Validate runs.
        /// </summary>
        private IListColumn column;
        private bool useListFilter;
        #endregion
        #region Constructors
        /// <summary>
        /// Chains with a null name and column, so Column must be assigned later through the
        /// property.
        /// </summary>
        public OpUniqueListValidation() : this(null, null)
        { }
        public OpUniqueListValidation(string name, IListColumn column) : base(name)
        {
            useListFilter = false;
            InitErrorText();

            this.column = column;
        }
        #endregion
        #region Public Properties
        [Description("Porównuj tylko z przefiltrowanymi elementami")]
        [DefaultValue(false)]
        public bool UseListFilter
        {
            get { return useListFilter; }
            set { useListFilter = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public IListColumn Column
        {
            get { return column; }
            set { column = value; }
        }
        #endregion
        #region Public Members
        public override bool Validate(Control control, object value)
        {
            bool result = true;

            IEditableDataViewer dataViewer = column.DataViewer;
            object focusedItemSource = dataViewer.GetDataSourceItem(dataViewer.FocusedItem);

            // Returns true (valid) when the value is null or there is no focused source object; an
            // empty cell is never compared.
            if (focusedItemSource != null && value != null)
            {
                // When true, scans the viewer's items and skips the focused one by index. When
                // false, scans the raw ListSource and skips it by object reference.
                result = useListFilter ? ListContainsFocusedValueMoreThanOnce(dataViewer, value) : ListContainsValueMoreThanOnce(dataViewer, focusedItemSource, value);
            }

            return result;
        }

        /// <summary>
        /// Returns false, meaning a duplicate, as soon as another ListSource row holds a FieldName
        /// value equal under object.Equals. Example: rows A(1), B(2), C(1), with C focused and
        /// value 1. At i=0, A's value 1 matches, so the result becomes false and the loop ends.
        /// </summary>
        private bool ListContainsValueMoreThanOnce(IEditableDataViewer dataViewer, object focusedItemSource, object focusedValue)
        {
            bool result = true;
            IList listSource = dataViewer.ListSource;
            int count = listSource.Count;

            string fieldName = column.FieldName;
            for (int i = 0; i < count && result; ++i)
            {
                // This is a reference comparison on object operands, so only the focused object
                // itself is skipped.
                if (listSource[i] != focusedItemSource)
                {
                    result = !Equals(focusedValue, dataViewer.GetDataSourceColumnValue(i, fieldName));
                }
            }

            return result;
        }

        /// <summary>
        /// Same scan over ItemCount items, read through GetItemByIndex and GetCellValue and
        /// skipping FocusedItemIndex; it returns false at the first equal cell.
        /// </summary>
        private bool ListContainsFocusedValueMoreThanOnce(IEditableDataViewer dataViewer, object focusedValue)
        {
            bool result = true;
            int focusedItemIndex = dataViewer.FocusedItemIndex;
            int count = dataViewer.ItemCount;

            for (int i = 0; i < count && result; ++i)
            {
                if (i != focusedItemIndex)
                {
                    result = !Equals(focusedValue, dataViewer.GetCellValue(dataViewer.GetItemByIndex(i), column));
                }
            }

            return result;
        }
        #endregion

        #region TooltipErrMsg
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string ErrorText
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
        /// The designer serializes TooltipErrorText only when it differs from the default
        /// uniqueness message.
        /// </summary>
        private bool ShouldSerializeTooltipErrorText()
        {
            return !Equals(TooltipErrorText, OpValidationResources.DefaultColumnUniqueErrorText);
        }

        private void InitErrorText()
        {
            TooltipErrorText = OpValidationResources.DefaultColumnUniqueErrorText;
        }
        #endregion
    }
}
