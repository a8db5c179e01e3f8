/*
 * Keeps one process-wide registry that maps string codes to creator objects, with one table for
 * lookups and one for views. The static field initializer builds the single instance, which
 * callers reach through Instance, and the private constructor stops anyone else creating one.
 * Registering under a code that already exists replaces the earlier creator. Asking for a code
 * that was never registered throws an ArgumentException that names the code, so each code must be
 * registered before it is first requested.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic
{
	///<summary>
	///Singleton do rejestrowania Oknistyki oraz Lookupow
	///</summary>
	public class CallRegistry
	{
		readonly IDictionary<string, CallLookupListCreator> callLookupCub;
		readonly IDictionary<string, CallViewCreator> callViewsCub;

		static readonly CallRegistry instance = new CallRegistry();

		#region Constructors

		private CallRegistry()
		{
			callLookupCub = new SortedDictionary<string, CallLookupListCreator>();
			callViewsCub = new SortedDictionary<string, CallViewCreator>();
		}
		#endregion

		#region Instance
		public static CallRegistry Instance
		{
			get { return instance; }
		}
		#endregion

		#region CallLookup
		public void RegisterCallLookup(
				[System.ComponentModel.Localizable(false)]
			  string callLookupCode
			, CallLookupListCreator creator)
		{
			callLookupCub[callLookupCode] = creator;
		}

		public CallLookupListCreator GetCallLookup(string callLookupCode)
		{
			CallLookupListCreator result = null;
			if (callLookupCub.TryGetValue(callLookupCode, out result))
				return result;

			throw new ArgumentException(
				"Brak zdefiniowanego typu lookupu dla kodu = " + callLookupCode,
				nameof(callLookupCode));
		}
		#endregion

		#region CallView
		public void RegisterCallView(
			  string  callViewCode
			, CallViewCreator creator)
		{
			callViewsCub[callViewCode] = creator;
		}

		public CallViewCreator GetCallView(string callViewCode)
		{
			CallViewCreator result = null;
			if (callViewsCub.TryGetValue(callViewCode, out result))
				return result;
			throw new ArgumentException(
				"Brak zdefiniowanego typu CallView dla kodu = " + callViewCode,
				nameof(callViewCode));
		}

		#endregion
	}
}
