namespace Optima.Common.View.IBard24.FileLookup
{
  /// <summary>
  /// Picks a file in iBard24; SelectedPath is read after the choice.
  /// </summary>
  public interface IIBard24FileLookupView : IPresentableView, ICreationalView
  {
    /// Właściwość zwraca wybraną ścieżkę
    string SelectedPath { get; }

    /// <summary>
    /// Właściwość odpowida za prezentowanie/ustawienie nazwy pliku.
    /// </summary>
    string FileName { get; set; }
  }
}
