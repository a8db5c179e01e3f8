/*
 * Reason a filter is applied; values start at 1, so 0 names no cause.
 */
namespace Optima.Common.View.Presenters
{
    public enum FilterApplyCause
    {
        DataSourceCreated = 1,
        FilterChanged = 2,
        ContextChanged = 3,
        UserForced = 4,
        AfterDataSourceCreated = 5
    }
}
