/*
 * Lookup presenter contract. The value can be set by key, by object or by display text, each with
 * a fromBinding flag. Value and key are bound through expressions, and lookup runs in before, main
 * and after calls. The contract also covers validation and focus checks and copying state from
 * another presenter through Assign.
 */
using System;
using System.Linq.Expressions;
using Optima.Common.Logic;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters.Lookups
{
	public interface ILookupPresenter
	{
		string TotalFilteringExpression { get; }
		bool DisplayValueChangedSinceLastValidation { get; }

		void BeforeLookupValue();
		void LookupValue(ILookupListView lookupView, bool listViewSelectedItemHandled);
		void AfterLookupValue();

		void SetValueByKey(int key, bool fromBinding);
		void SetValueByObject(object value, bool fromBinding);
		/// <summary>
		/// Only the display-text setter also takes fromDefaultValue.
		/// </summary>
		void SetValueByDisplayText(string text, bool fromBinding, bool fromDefaultValue);

		/// <summary>
		/// The binding target is given as an expression tree over object, not as a property name
		/// string.
		/// </summary>
		void BindValue(Expression<Func<object, object>> expression, object value);
		void BindKey(Expression<Func<object, object>> expression, object value);

		bool Validate(bool notifyChange);
		bool AllowFocusChange(bool allowFocusChangeWhenPerformingLookup);

		bool CheckValidate();

		void Assign(ILookupPresenter presenter);

		void OnCollectionChanged(); 

		object GetSynchronizedValue(object value);

		void ClearLoadedItem();

		string GetObjectDisplayValue(object item);
	}
}
