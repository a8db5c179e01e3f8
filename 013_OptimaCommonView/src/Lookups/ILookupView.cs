/*
 * Declares what a lookup editor view must offer on top of IBaseLookupView, ISessionView and
 * ILockSupportView. It holds up to three display field names, two description properties and
 * values, a list id, and flags for loading by display value and checking uniqueness. It also
 * carries accepting and accepted events, binding suspension and forcing, and calls to clear or
 * refresh the editor value.
 */
using System;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Lookups {
	public interface ILookupView : IBaseLookupView, ISessionView, ILockSupportView {
		event EventHandler ListItemAccepting;
		event EventHandler ListItemAccepted;

		string DisplayField { get; set; }
		string DisplayField2 { get; set; }
		string DisplayField3 { get; set; }
		string DescriptionProperty { get; set; }
		string DescriptionProperty2 { get; set; }
		string DescriptionValue { get; set; }
		string DescriptionValue2 { get; set; }

		int ListId { get; set; }

		bool SkipObjectLoadByDisplayValue { get; set; }
		bool CheckDisplayValueUniqueness { get; set; }

		bool NeedsReloadCollectionOnListItemAccepted { get; set; }

		void CustomDescriptionDisplay(GetDescriptionDelegate descriptionDelegate, GetDescriptionDelegate descriptionDelegate2);

		void OnBeforeListItemAccepted();
		void OnListItemAccepted();

		/// <summary>
		/// SuspendBinding has ResumeBinding as its counterpart, whose two flags choose whether
		/// events fire and whether the call counts as coming from binding.
		/// </summary>
		void SuspendBinding();

		void ResumeBinding(bool fireEvents, bool fromBinding);

		void ForceBinding();

		/// <summary>
		/// Follows the Try pattern: the bool tells whether conversion worked, and the converted
		/// text comes back through result.
		/// </summary>
		bool TryConvertFilterExpressionForAdo(string filterExpression, out string result);

		/// <summary>
		/// Write-only, so code using this interface can set the lock but never read it back.
		/// </summary>
		bool LockDescriptionValue { set; }
	   
		bool ClearDescriptionWhenValueCleared { get; }

		void ClearEditorValue();
		void UpdateRealDisplayValue();

		bool ClearDescription2WhenValueCleared { get; }

		bool AcceptZeroKey { get; }
	}
}
