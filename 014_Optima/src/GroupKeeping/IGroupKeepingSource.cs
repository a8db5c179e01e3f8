/*
 * Read-only flag saying whether grouping must be kept when data is refreshed.
 */
namespace GroupKeeping;

internal interface IGroupKeepingSource
{
	bool RequiresGroupKeepOnRefresh { get; }
}
