/*
 * Lookup list initialised from a DataTable; IDCol exposes the id column index passed to Init.
 */
using System.Data;
using Optima.Common.Enums;
namespace Optima.Common.View
{
	public interface ICallLookupGenericView : IProviderListView, ILookupListView
	{
		int IDCol
		{
			get;
		}
		void Init(DataTable dataTable, int idCol, string title, bool doNotDisplayIDCol, int startID);
	}
}
