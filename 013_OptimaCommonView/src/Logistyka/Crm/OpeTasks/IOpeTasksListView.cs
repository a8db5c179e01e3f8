/*
 * View contract that supplies ZadaniaSublist and PodzadaniaSublist, keeps a read/write
 * FocusedTreeId beside RefreshTree, and returns an object array from Podzadania_Wykonane.
 */
using OP_CCRMLib;

namespace Optima.Common.View.Logistyka.Crm.OpeTasks
{
	public interface IOpeTasksListView : ISessionView, ILockSupportView, IProceduralView, IView, global::System.IDisposable
	{
		IComSublistView ZadaniaSublist { get; }

		IComSublistView PodzadaniaSublist { get; }

		bool IsDirty { get; }

		OpeTaskFilter OpeTaskFilter { get; }

		void RefreshTree();

		int FocusedTreeId { get; set; }

		IOpeZadanie OpeZadanie { get; }

		void Podzadania_EditAdded();

		object[] Podzadania_Wykonane();

		void Podzadania_OznaczWykonane();
	}
}
