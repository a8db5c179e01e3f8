/*
 * Summary host contract with two read-only switches and a method that recomputes summaries.
 */
namespace DataViewerCore;

internal interface ISummaryHost
{
	bool SummariesEnabled { get; }

	bool SummariesIgnoreNullValues { get; }

	void RefreshSummaries();
}
