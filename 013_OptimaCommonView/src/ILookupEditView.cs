/*
 * Lookup list view that can also receive a lookup value string.
 */
namespace Optima.Common.View
{
    public interface ILookupEditView : ILookupListView
    {
        void SetLookupValue(string value);
    }
}
