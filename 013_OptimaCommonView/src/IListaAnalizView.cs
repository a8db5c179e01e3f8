/*
 * Provider-backed lookup list view initialised through one Init call. Init takes two display
 * flags, a dynamic-variable dictionary, a selection list and PodlaczenieAnalizy entries.
 */
using System.Collections.Generic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View
{
    public interface IListaAnalizView : IProviderListView, ILookupListView
    {
        void Init(bool wyswietlajAnalizyStandardowe, bool wyswietlajAnalizyUzytkownika, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, IList<PodlaczenieAnalizy> podlaczenia);
    }
}
