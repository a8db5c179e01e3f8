/*
 * Validation rule that compares an editor's value with the value that a data viewer holds for one
 * column in its focused item, using the chosen compare operator. Validate fetches that cell value
 * through GetControlValue, then passes both values, the operator and the base rule's case
 * sensitivity to the DevExpress ValidationHelper.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Editors;

namespace Optima.Common.View.WinForms.Components.Validation.Rule;

public class OpCompareAgainstColumnValidationRule : ValidationRule, IValidatingColumnCollection
{
	private CompareControlOperator compareOperator;

	/// <summary>
	/// Column whose cell in the focused item supplies the right-hand value. Its DataViewer is read
	/// on every validation, so the compared value follows the current focus.
	/// </summary>
	private IListColumn column;

	private ICollection columns;

	public OpCompareAgainstColumnValidationRule()
	{
		column = null;
		compareOperator = CompareControlOperator.Equals;
	}

	public OpCompareAgainstColumnValidationRule(string name)
		: base(name)
	{
		column = null;
		compareOperator = CompareControlOperator.Equals;
	}

	public OpCompareAgainstColumnValidationRule(string name, IListColumn column)
		: base(name)
	{
		this.column = column;
		compareOperator = CompareControlOperator.Equals;
	}

	/// <summary>
	/// Chains to the three-argument constructor, which sets Equals, and then replaces that operator
	/// with the one given.
	/// </summary>
	public OpCompareAgainstColumnValidationRule(string name, IListColumn column, CompareControlOperator compareOperator)
		: this(name, column)
	{
		this.compareOperator = compareOperator;
	}

	[DefaultValue(CompareControlOperator.Equals)]
	public CompareControlOperator CompareControlOperator
	{
		get
		{
			return compareOperator;
		}
		set
		{
			compareOperator = value;
		}
	}

	[DefaultValue(null)]
	[Editor(typeof(OpValidatingColumnListUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public IListColumn Column
	{
		get
		{
			return column;
		}
		set
		{
			column = value;
		}
	}

	/// <summary>
	/// Explicit implementation, so the stored collection can be read or set only through the
	/// interface.
	/// </summary>
	ICollection IValidatingColumnCollection.Columns
	{
		get
		{
			return columns;
		}
		set
		{
			columns = value;
		}
	}

	protected virtual object GetControlValue()
	{
		IEditableDataViewer dataViewer = Column.DataViewer;
		// Returns null when the column has no data viewer, so the comparison then runs against
		// null.
		return dataViewer?.GetCellValue(dataViewer.FocusedItem, Column);
	}

	public override bool Validate(Control control, object value)
	{
		return ValidationHelper.Validate(value, CompareControlOperator, GetControlValue(), null, null, base.CaseSensitive);
	}
}
