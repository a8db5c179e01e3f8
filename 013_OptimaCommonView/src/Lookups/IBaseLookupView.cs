/*
 * Core lookup contract. The key appears twice, as the nullable DefaultKey and the non-nullable
 * CurrentKey, alongside CurrentValue and DisplayValue. ValueChanged and SelectedValueChanged each
 * have a matching public On... method. AllowValueChange and ValueEquals each take two values.
 */
using System;
using CDNBase;
using Optima.Common.Logic;

namespace Optima.Common.View.Lookups
{
	public interface IBaseLookupView : ISessionView, ILockSupportView, IProceduralView, IView, IDisposable
	{
		string FilterExpression { get; set; }

		string CollectionClass { get; set; }

		ICollection Collection { get; set; }

		ViewId ListViewId { get; set; }

		ProcedureId ProcedureId { get; set; }

		ViewId PreviewViewId { get; set; }

		bool CheckValue { get; set; }

		string KeyField { get; set; }

		string KeyProperty { get; set; }

		string DisplayProperty { get; set; }

		int? DefaultKey { get; set; }

		string DisplayValue { get; set; }

		object CurrentValue { get; set; }

		int CurrentKey { get; set; }

		bool ClearCurrentValueOnCollectionChange { get; }

		bool IsModified { get; }

		bool ForcePerformLookupAfterValidation { get; set; }

		event EventHandler ValueChanged;

		event EventHandler SelectedValueChanged;

		bool AllowValueChange(object oldValue, object newValue);

		bool ValueEquals(object value1, object value2);

		void PerformLookup();

		void OnValueChanged();

		void OnSelectedValueChanged();

		/// <summary>
		/// Overload with a clearError flag; the parameterless form above gives the caller no such
		/// choice.
		/// </summary>
		void OnSelectedValueChanged(bool clearError);

		void OnComException(LookupComExceptionEventArgs e);

		bool OnCustomValidate();

		void OnCheckValidating();

		/// <summary>
		/// Three matching Begin/End pairs, one for each bound property: CurrentKey, CurrentValue
		/// and DisplayValue.
		/// </summary>
		void BeginBindingCurrentKeySet();

		void EndBindingCurrentKeySet();

		void BeginBindingCurrentValueSet();

		void EndBindingCurrentValueSet();

		void BeginBindingDisplayValueSet();

		void EndBindingDisplayValueSet();
	}
}
