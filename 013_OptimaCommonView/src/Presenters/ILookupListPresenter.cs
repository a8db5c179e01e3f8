/*
 * Lookup list presenter contract: AcceptItem or Cancel.
 */
namespace Optima.Common.View.Presenters {
	public interface ILookupListPresenter : IPresenter {
		void AcceptItem();
		void Cancel();
	}
}
