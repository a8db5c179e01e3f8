/*
 * Returns application views as a paged datasource result.
 */
using TorvoVel.Infrastructure.DataFilter;

namespace TorvoVel.AppView
{
    public interface IAppViewService
    {
        DatasourcePagedResult<IAppView> GetAppViewList();
    }
}
