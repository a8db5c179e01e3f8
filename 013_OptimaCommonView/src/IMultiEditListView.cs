using Optima.Common.Logic;

namespace Optima.Common.View
{
    /// <summary>
    /// Reprezentuje listę, daje dostęp do informacji o domyślnym trybie otwierania odpowiedniego widoku edycji.
    /// </summary>
    /// <seealso cref="ListEditMode"/>
    public interface IMultiEditListView : IView
    {
        /// <summary>
        /// Podstawowy tryb edycji
        /// </summary>
        ListEditMode DefaultEditMode { get; }

        /// <summary>
        /// Tryb dodawania nowego elementu
        /// </summary>
        ListAddMode DefaultAddMode { get; }        
    }
}
