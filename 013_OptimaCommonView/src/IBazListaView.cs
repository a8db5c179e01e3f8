/*
 * Lookup list view adding a company name, an operator id, prohibition and firm-change flags, and a
 * write-only LockChanges redeclared with new.
 */
namespace Optima.Common.View
{
    public interface IBazListaView : IProviderListView, ILookupListView, IInactiveItemsView, IFilterableView, IViewExtended
    {
        string SelectedCompanyName { get; set; }

        int OperatorId { get; set; }
        
        new bool LockChanges { set; }

        bool CheckProhibitions { get; set; }

        bool ChangeFirmDialog { get; set ;}
    }
}
