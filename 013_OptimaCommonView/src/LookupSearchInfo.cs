namespace Optima.Common.View
{
  /// <summary>
  /// Obiekt reprezentujący informację, po przez które pole wyszukiwarki
  /// wyszukać obiekt ze słownika.
  /// </summary>
  public class LookupSearchInfo
  {
    private string searchField;
    private string searchField2;
    private string searchField3;
    private string searchValue;

    /// <summary>
    /// The empty-string assignments are immediately overwritten by the arguments, so null arguments
    /// stay null.
    /// </summary>
    public LookupSearchInfo(string searchValue, string searchField1, string searchField2, string searchField3)
    {
      this.searchField = string.Empty;
      this.searchField2 = string.Empty;
      this.searchField3 = string.Empty;
      this.searchValue = string.Empty;

      // Note the argument order: searchValue comes first in the signature, the fields after it.
      this.searchField = searchField1;
      this.searchField2 = searchField2;
      this.searchField3 = searchField3;
      this.searchValue = searchValue;
    }

    /// <summary>
    /// Pierwsze pole słownika, po przez które może zostać wyszukany obiekt.
    /// </summary>
    public string SearchField
    {
      get { return searchField; }
    }

    /// <summary>
    /// Drugie pole słownika, po przez które może zostać wyszukany obiekt.
    /// </summary>
    public string SearchField2
    {
      get { return searchField2; }
    }

    /// <summary>
    /// Trzecie pole słownika, po przez które może zostać wyszukany obiekt.
    /// </summary>
    public string SearchField3
    {
      get { return searchField3; }
    }

    /// <summary>
    /// Obiekt po którym ma zostać wykonane wyszukiwanie.
    /// </summary>
    public string SearchValue
    {
      get { return searchValue; }
    }
  }
}
