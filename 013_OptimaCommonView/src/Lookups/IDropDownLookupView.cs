/*
 * Drop-down lookup contract. Beside the inherited FilterExpression it adds
 * DropDownFilteringExpression and ValueLookupFilterExpression, each accompanied by bool flags,
 * plus read-only source-filter field names.
 */
namespace Optima.Common.View.Lookups
{
	public interface IDropDownLookupView : IProviderLookupView, ILookupView, IBaseLookupView, ISessionView, ILockSupportView, IProceduralView, IView, global::System.IDisposable, ISupportInactiveValuesLookupView
	{
		bool AllowNonExistingValues { get; }

		string DropDownFilteringExpression { get; set; }

		bool UseDifferentFilteringExpressionForDropDown { get; set; }

		string ValueLookupFilterExpression { get; set; }

		bool UseValueLookupFilterExpression { get; }

		bool UseDropDownFilteringExpressionForValueLookup { get; }

		bool IgnoreFilterExpressionForValueLookup { get; }

		bool IsNonExistingValueSet { get; }

		bool ReadOnly { get; }

		bool CanAcceptValue(object value, bool isDefault);

		bool CanAcceptDisplayValue();

		/// <summary>
		/// Takes only display text. IsNonExistingValueSet and AllowNonExistingValues expose the
		/// related state read-only.
		/// </summary>
		void SetNonExistingValue(string displayValue);

		bool UseSourceAndObjectFilterExpressions { get; }

		string DisplayFieldForSourceFilter { get; }

		string DisplayField2ForSourceFilter { get; }

		string DisplayField3ForSourceFilter { get; }

		string KeyFieldForSourceFilter { get; }

		string DescriptionField { get; set; }

		/// <summary>
		/// NullKey is a plain int, unlike the nullable DefaultKey inherited from IBaseLookupView.
		/// </summary>
		int NullKey { get; }
	}
}
