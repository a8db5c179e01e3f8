/*
 * Read-only SupportCrmItems flag, the only member of this contract.
 */
namespace Optima.Common.View
{
    public interface ISupportCrmItemsView
    {
        bool SupportCrmItems { get; }
    }
}
