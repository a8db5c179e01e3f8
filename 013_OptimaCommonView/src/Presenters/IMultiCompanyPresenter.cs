/*
 * Presenter that switches company by name, returning a bool result.
 */
namespace Optima.Common.View.Presenters {
	public interface IMultiCompanyPresenter : IPresenter {
		bool ChangeCompany(string companyName);
	}
}
