/*
 * Read-only SupportAnalyses flag, the only member of this contract.
 */
namespace Optima.Common.View
{
    public interface ISupportAnalysesView
    {
        bool SupportAnalyses { get; }
    }

}
