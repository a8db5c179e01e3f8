using Optima.Common.Enums;
using Optima.Common.View.Enums;

namespace Optima.Common.View
{
    /// <summary>
    /// Definition list that also works as a lookup, with inactive items that can be shown or
    /// hidden.
    /// </summary>
    public interface IDDfListaView : IProviderListView, ILookupListView, IInactiveItemsView
    {
        /// <summary>
        /// Definiuje co użytkownik zamierza wykonać - edytować, czy odwozować dokumenty. Ustawienie tej właściwości powoduje ustawienie aktywnych typów optima dla widoku.
        /// </summary>
        DocumentDefinitionType DocumentDefinitionType { set; }

        /// <summary>
        /// Zwraca aktualnie wybrany typ optima
        /// </summary>
        OptimaType CurrentOptimaType { get; }

        /// <summary>
        /// Ustawia aktywne typy optima, czyli takie dokumenty, dla których widok ma być w stanie obsłużyć definicję
        /// </summary>
        OptimaType ActiveOptimaType { set; }

        /// <summary>
        /// Ustawia aktywne typy optima, czyli takie dokumenty, dla których widok ma być w stanie obsłużyć definicję
        /// </summary>
        void SetActiveOptimaTypes(params OptimaType[] classes);

        /// <summary>
        /// Zwraca i ustawia aktualnie wybraną definicję dokumentu.
        /// </summary>
        object SelectedDefinitionKey { get; set; }
    }
}
