namespace Optima.Common.View
{
    /// <summary>
    /// Edycja pozycji listy baz danych (firm).
    /// </summary>
    public interface IBazEdycjaView : IEditByKeyView, IEditCollectionItemView
    {
    }
}
