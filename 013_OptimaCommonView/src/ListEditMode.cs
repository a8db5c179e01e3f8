namespace Optima.Common.View
{
  /// <summary>
  /// Określa jaki rodzaj okna modyfikacji danych jest używany przy modyfikowaniu zaznaczonego elementu na liście.
  /// </summary>
  public enum ListEditMode
  {
    /// <summary>
    /// Form opens a separate window; InPlace edits in the list row.
    /// </summary>
    Form,//Formularz
    InPlace,//Edycja w miejscu na liście
    Normal = Form, // the name the 014 list forms use
    None = 2,//bez formularza (wyjście)
    FormView = Form, // the name 014's item strategy uses
    Inline = InPlace, // the name 014's UserColumnStyleView uses
  }
}
