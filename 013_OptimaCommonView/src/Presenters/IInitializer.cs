/*
 * Initializer contract with one Init overload per kind of view, plus a read-only BeforeLoad flag.
 */
using Optima.Common.View.Analizy;
using Optima.Common.View.Lookups;
using Optima.Common.View.Logistyka;
using Optima.Common.View.Wydruki;
using Optima.Common.View.DynamicParametersLanguage;

namespace Optima.Common.View.Presenters
{
    public interface IInitializer
    {
        /// <summary>
        /// The overload is picked at compile time from the argument's static type, so passing a
        /// view that implements two of these interfaces is ambiguous unless it is cast.
        /// </summary>
        void Init(ISessionView sessionView);
        void Init(IAnalysesView analysesView);
        void Init(ICustomerRelatedItemsView customerRelatedItemsView);
        void Init(ILayoutResetableView resetableView);
        void Init(IPrintingView printingView);
        void Init(IDynamicParametersEditView dynamicParametersEditView);
        void Init(IAutoInitializedProviderLookupView providerLookupView);
        void Init(IPodmiotEmailDropDownView podmiotEmailDropDownView);

        bool BeforeLoad { get; }
    }
}
