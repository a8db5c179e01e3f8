namespace Optima.Common.View.Presenters.Logistyka
{
    /// <summary>
    /// Formularz edycji dokumentu (obiekt COM w Item).
    /// </summary>
    public interface IDokumentEdycjaView : IEditByKeyView, IEditCollectionItemView
    {
    }

    /// <summary>
    /// Formularz edycji dokumentu z obiektem (OBD); nie dodaje nic do IDokumentEdycjaView.
    /// </summary>
    public interface IDokumentWithObdEdycjaView : IDokumentEdycjaView
    {
    }
}
