/*
 * Validates an editor value against the value that a chosen list column holds in the focused row.
 * GetControlValue reads that cell through the column's data viewer, and Validate passes both
 * values, the operator and the base rule's case sensitivity to ValidationHelper. Every constructor
 * starts the operator at Equals.
 */
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Components.Validation
{
    public class OpCompareAgainstColumnValidationRule : ValidationRule, IValidatingColumnCollection
    {
        #region Fields
        private CompareControlOperator compareControlOperator;
        /// <summary>
        /// Target column. It stays null until supplied, and GetControlValue dereferences it, so it
        /// must be set before validation runs.
        /// </summary>
        private IListColumn column;
        #endregion
        #region Constructors
        public OpCompareAgainstColumnValidationRule()
        {
            column = null;
            compareControlOperator = CompareControlOperator.Equals;
        }
        public OpCompareAgainstColumnValidationRule(string name) : base(name)
        {
            column = null;
            compareControlOperator = CompareControlOperator.Equals;
        }
        public OpCompareAgainstColumnValidationRule(string name, IListColumn column) : base(name)
        {
            this.column = column;
            compareControlOperator = CompareControlOperator.Equals;
        }
        public OpCompareAgainstColumnValidationRule(string name, IListColumn column, CompareControlOperator compareOperator) : this(name, column)
        {
            compareControlOperator = compareOperator;
        }
        #endregion
        #region Protected Members
        /// <summary>
        /// Reads the focused item's cell in this column. When the column has no viewer it returns
        /// null, which is then passed on as the comparison value.
        /// </summary>
        protected virtual object GetControlValue()
        {
            IEditableDataViewer dataViewer = column.DataViewer;

            if (dataViewer != null)
            {
                object focusedItem = dataViewer.FocusedItem;

                return dataViewer.GetCellValue(focusedItem, column);
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region Public Members
        public override bool Validate(Control control, object value)
        {
            // The target value is fetched on each call, so it follows focus changes in the viewer.
            // The two nulls fill ValidationHelper parameters that this rule does not supply.
            return ValidationHelper.Validate(value, CompareControlOperator, GetControlValue(), null, null, base.CaseSensitive);
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Matches the constructors' Equals default, so the designer persists only other operators.
        /// </summary>
        [DefaultValue(CompareControlOperator.Equals)]
        public CompareControlOperator CompareControlOperator
        {
            get { return compareControlOperator; }
            set { compareControlOperator = value; }
        }

        [DefaultValue((string)null)]
        [Editor(typeof(Design.Editors.OpValidatingColumnListUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public IListColumn Column
        {
            get { return column; }
            set { column = value; }
        }
        #endregion
        #region List of Columns
        ICollection IValidatingColumnCollection.Columns { get; set; }
        #endregion
    }
}
