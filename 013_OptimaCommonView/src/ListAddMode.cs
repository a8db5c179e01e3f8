namespace Optima.Common.View
{
  /// <summary>
  /// Określa jaki rodzaj okna modyfikacji danych jest używany przy dodawaniu elementu do listy.
  /// </summary>
  public enum ListAddMode
  {
    /// <summary>
    /// Form opens a separate window; InPlace edits in the list row.
    /// </summary>
    Form,//Formularz
    InPlace,//Edycja w miejscu na liście
    Normal = Form, // the name the 014 list forms use
    None = 2,//bez formularza (wyjście)
    Lookup = Form, // the name ComListItemAddingEventArgs uses: the form itself saves the added item
    FormView = Form, // the name 014's item strategy uses
    MultipleRowsInline = InPlace, // the name 014's UserColumnStyleView uses: rows are added in the list itself
  }
}
