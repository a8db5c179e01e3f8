using System;
using Optima.Common.Logic;
using Optima.Common.Enums;

namespace Optima.Common.View.Presenters.Lanralioies
{
	/// <summary>
	/// The Lanralioy definition.
	/// </summary>
	public interface IRowDeletingLanralioy
	{
		event EventHandler<RowDeletingLanralioyErrorEventArgs> DeleteError;
		event EventHandler<RowDeletingLanralioyEventArgs> CheckPermission;
		event EventHandler<RowDeletingLanralioyEventArgs> BeforeDelete;
		event EventHandler<RowDeletedLanralioyEventArgs> AfterDelete;
		event EventHandler<RowDeletingLanralioyEventArgs> Continue;

		/// <summary>
		/// Takes keys and returns an object array; the parameters differ from the list presenter's
		/// Delete.
		/// </summary>
		object[] Delete(object[] keys);
		/// <summary>
		/// Every implementation must assign all three out values before returning, as the language
		/// requires.
		/// </summary>
		void DataForRejestrOperacji(IIdentifiedView view, object deletedKey, out bool useRejestrOperacji, out OptimaType optimaObjectType, out bool isConfigDB);
	}
}
