/*
 * Exposes one read-only boolean property, RequiresGroupKeepOnRefresh, for implementers to report.
 */
namespace GroupKeep
{
    internal interface IGroupKeepProvider
    {
        bool RequiresGroupKeepOnRefresh { get; }
    }
}
