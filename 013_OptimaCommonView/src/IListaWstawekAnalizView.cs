/*
 * Provider-backed lookup list view whose Init takes two display flags, a dynamic-variable
 * dictionary and a selection list.
 */
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View
{
    public interface IListaWstawekAnalizView : IProviderListView, ILookupListView
    {
        void Init(bool wyswietlajWstawkiStandardowe, bool wyswietlajWstawkiUzytkownika, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia);
    }
}
