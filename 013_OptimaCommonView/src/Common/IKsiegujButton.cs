namespace Optima.Common.View.Common
{
  /// <summary>
  /// Interfejs kontrolki "Księguj?"
  /// </summary>
  public interface IKsiegujButton
  {
    /// <summary>
    /// Widok nadrzędny kontrolki "Księguj?"
    /// </summary>
    IView ParentView { get; }

    /// <summary>
    /// Metoda służąca do odznaczenia przycisku "Księguj?".
    /// </summary>
    /// <param name="ID">Identyfikator dokumentu</param>
    void DeselectItem(int ID);
	}

  /// <summary>
  /// Key of a document to aggregate: document class, kind and id.
  /// </summary>
  public struct ParamAgreguj
  {
    public int KlasaDok;
    public int RodzajDok;
    public int ID;
  };

}
