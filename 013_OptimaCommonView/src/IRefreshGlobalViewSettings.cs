/*
 * Single-method contract for refreshing global view settings on demand.
 */
namespace Optima.Common.View
{
    public interface IRefreshGlobalViewSettings
    {
        void RefreshGlobalViewSettings();
    }
}
