
namespace Optima.Common.View
{
    /// <summary>
    /// Typ definiuje okno aplikacji użytkownika jako związane z pewnym kontekstem wykonania.
    /// </summary>
    public interface IContextualView : IView
    {
        /// <summary>
        /// Zwraca wartość kontekstu, dla którego widok został uruchomiony.
        /// </summary>
        int ContextId { get; }
    }
}
