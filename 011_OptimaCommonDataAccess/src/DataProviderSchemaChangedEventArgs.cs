/*
 * Tells listeners which expressions changed and whether a full reload is needed. The given array
 * is stored as passed, so it may be null.
 */
using System;

namespace Optima.Common.DataAccess
{
	public class DataProviderSchemaChangedEventArgs: EventArgs
	{
		public DataProviderSchemaChangedEventArgs(string[] modifiedExpressions, bool requireReloadAll)
		{
			this.modifiedExpressions = new string[0];
			this.modifiedExpressions = modifiedExpressions;
			this.requireReloadAll = requireReloadAll;
		}

		public string[] ModifiedExpressions
		{
			get { return modifiedExpressions; }
		}

		public bool RequireReloadAll
		{
			get { return requireReloadAll; }
		}

		private readonly string[] modifiedExpressions;
		private readonly bool requireReloadAll;
	}
}
