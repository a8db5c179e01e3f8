/*
 * Row deletion strategy: Delete takes keys and returns an object array, with events for
 * permission, before and after deletion, errors and continuation.
 */
using System;
using Optima.Common.Logic;
using Optima.Common.Enums;

namespace Optima.Common.View.Presenters.Strategies
{
	/// <summary>
	/// The Strategy definition.
	/// </summary>
	public interface IRowDeletingStrategy
	{
		event EventHandler<RowDeletingStrategyErrorEventArgs> DeleteError;
		event EventHandler<RowDeletingStrategyEventArgs> CheckPermission;
		event EventHandler<RowDeletingStrategyEventArgs> BeforeDelete;
		event EventHandler<RowDeletedStrategyEventArgs> AfterDelete;
		event EventHandler<RowDeletingStrategyEventArgs> Continue;

		object[] Delete(object[] keys);
		/// <summary>
		/// Fills useRejestrOperacji, optimaObjectType and isConfigDB for the view and deleted key;
		/// C# requires an implementer to assign all three.
		/// </summary>
		void DataForRejestrOperacji(IIdentifiedView view, object deletedKey, out bool useRejestrOperacji, out OptimaType optimaObjectType, out bool isConfigDB);
	}
}
