/*
 * Flags choosing when a list session is saved, combined bitwise; Never is 0, so test membership
 * with a bitwise AND against a nonzero flag.
 */
using System;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters
{
	[Flags]
	public enum ComListSessionSaveMode {
		Never = 0,
		OnClose = 1,
		/// <summary>
		/// OnFormAction is 4 | 8 = 12; C# allows it to be declared before the members it combines.
		/// </summary>
		OnFormAction = OnEdited | OnAdded,
		OnDeleted = 2,
		OnEdited = 4,
		OnAdded = 8,
		OnBeforePrintOut = 16,
		OnBeforeAnalysis = 32,
		OnEveryAction = OnClose | OnDeleted | OnEdited | OnAdded | OnBeforePrintOut | OnBeforeAnalysis,
		/// <summary>
		/// Default equals OnEveryAction (1|2|4|8|16|32 = 63), because OnEveryAction already
		/// contains OnClose and OnBeforeAnalysis.
		/// </summary>
		Default = OnClose | OnEveryAction | OnBeforeAnalysis
	}
}
