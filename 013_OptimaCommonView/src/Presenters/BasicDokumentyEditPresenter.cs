/*
 * Presenter for an editor grid that lists document types with their default definition and series,
 * read from configuration and written back to it. CreateDataSource builds the table and keeps it,
 * and Fill filters the document-type constants through the overridable KlasaDokumentu and
 * ObsoleteParam hooks. SaveConfigSettings writes the edited rows back, so it needs
 * CreateDataSource to have run first. Definitions and Series lazily load and cache per-class
 * lookups from the two collections created in OnInitialize. GetDisplayTextForDefinitions resolves
 * a row's definition id to its symbol through those caches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using CDNBase;
using Optima.Common.Helpers;
using System.ComponentModel;

namespace Optima.Common.View.Presenters
{
  public class BasicDokumentyEditPresenter<T> : BasicEditPresenter<T> where T : IEditView
  {
    private ConfigAccess m__configAccess;
    protected IAdoCollection definitions;
    /// <summary>
    /// Per document class, a cache of active definition ids to symbols, filled on first request by
    /// Definitions and not refreshed afterwards.
    /// </summary>
    private IDictionary<int, IDictionary<int, string>> m__dictionaryDefinitions;
    /// <summary>
    /// Per document class, the cached series (group) names, filled on first request by Series.
    /// </summary>
    private IDictionary<int, string[]> m__dictionarySeries;
    /// <summary>
    /// Symbols for the definition ids configured in the table, built by Fill; it stays null until a
    /// data source has been created.
    /// </summary>
    private IDictionary<int, string> m__dictionaryDefinitionsDisplayText;
    private IAdoCollection cGroups;
    /// <summary>
    /// The table last returned by CreateDataSource; row lookups and SaveConfigSettings read it, so
    /// they fail until one has been built.
    /// </summary>
    private DataTable m__dataTable;

    public BasicDokumentyEditPresenter(T view)
      : base(view)
    {
      m__dictionaryDefinitions = new Dictionary<int, IDictionary<int, string>>();
      m__dictionarySeries = new Dictionary<int, string[]>();
      m__configAccess = Context.ConfigAccess;
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      // The collections come from overridable ids, so subclasses can point at other sources;
      // Definitions, Series and Fill rely on them being created here.
      definitions = (IAdoCollection)SessionCore.CreateObject(GetDefinicjeCollectionId());
      cGroups = (IAdoCollection)SessionCore.CreateObject(GetGrupyCollectionId());
    }

    public IDictionary<int, string> Definitions(DataRow rowHandle)
    {
      var documentClass = GetDocumentClass(rowHandle);
      // The filter keeps only the active definitions of the row's class, e.g. class 5 gives
      // "DDf_Klasa = 5 AND DDf_Nieaktywna = 0".
      if (!m__dictionaryDefinitions.ContainsKey(documentClass))
        m__dictionaryDefinitions[documentClass] = CollectionHelper.CreateDictionary<int, string>(definitions, "DDf_DDfID", "DDf_Symbol", string.Format("DDf_Klasa = {0} AND DDf_Nieaktywna = 0", documentClass));
      return m__dictionaryDefinitions[documentClass];
    }

    public string[] Series(DataRow rowHandle)
    {
      var documentClass = GetDocumentClass(rowHandle);
      if (!m__dictionarySeries.ContainsKey(documentClass))
        m__dictionarySeries[documentClass] = CollectionHelper.CreateArray<string>(cGroups, "Gru_Nazwa", "Gru_Typ = " + documentClass);
      return m__dictionarySeries[documentClass];
    }

    /// <summary>
    /// Zapisuje w konfiguracji domyślne definicje i serie dla typów dokumentów.
    /// </summary>
    public void SaveConfigSettings()
    {
      foreach (DataRow row in m__dataTable.Rows)
      {
        // A null definition is written as 0 into the row itself before saving, so the config
        // always receives an integer.
        if (row["Definicja"] == DBNull.Value)
          row["Definicja"] = 0;
        m__configAccess.SetValue((string)row["ZmiennaDefinicja"], (Int32)row["Definicja"]);
        // The series is stored as text; a DBNull series becomes an empty string through ToString.
        m__configAccess.SetValue((string)row["ZmiennaSeria"], row["Seria"].ToString());
      }
    }

    /// <summary>
    /// Tworzy datasource dla kontrolki list editor.
    /// </summary>
    /// <param name="culture">Kultura, której należy użyć do parsowania zasobów.</param>
    /// <returns>Obiekt <see cref="System.Data.DataTable"/> zawierający dane do datasource.</returns>
    public DataTable CreateDataSource(CultureInfo culture)
    {
      DataTable dataTable = new DataTable();
      dataTable.Columns.Add("Typ", typeof(string));
      dataTable.Columns.Add("Klasa", typeof(int));
      dataTable.Columns.Add("Definicja", typeof(int));
      dataTable.Columns.Add("ZmiennaDefinicja", typeof(string));
      dataTable.Columns.Add("Seria", typeof(string));
      dataTable.Columns.Add("ZmiennaSeria", typeof(string));
      // The table is kept for later row lookups and SaveConfigSettings; each call replaces the
      // previous table.
      m__dataTable = dataTable;
      return Fill(dataTable, culture);
    }

    /// <summary>
    /// Tworzy datasource dla kontrolki list editor.
    /// </summary>
    /// <returns>Obiekt <see cref="System.Data.DataTable"/> zawierający dane do datasource.</returns>
    public DataTable CreateDataSource()
    {
      DataTable dataTable = new DataTable();
      dataTable.Columns.Add("Typ", typeof(string));
      dataTable.Columns.Add("Klasa", typeof(int));
      dataTable.Columns.Add("Definicja", typeof(int));
      dataTable.Columns.Add("ZmiennaDefinicja", typeof(string));
      dataTable.Columns.Add("Seria", typeof(string));
      dataTable.Columns.Add("ZmiennaSeria", typeof(string));
      m__dataTable = dataTable;

      // Builds the same table as the culture overload, filled using the current thread culture.
      return Fill(dataTable, CultureInfo.CurrentCulture);
    }

    [Localizable(true)]
    private DataTable Fill(DataTable dataTable, CultureInfo culture)
    {
      var rows = dataTable.Rows;
      dataTable.Clear();
      var constants = new OpConstTypyDokumentow(culture).itemsDictionary;
      string typ;
      IList<int> ids = new List<int>();
      foreach (var constant in constants)
      {
        var klasa = constant.Value.Klasa;
        // Only the classes the subclass accepts are listed; with the base KlasaDokumentu returning
        // false, the table stays empty.
        if (!KlasaDokumentu(klasa))
          continue;
        var wOddziale = constant.Value.WOddziale;
        typ = constant.Value.Typ;
        if (ObsoleteParam(typ))
          continue;
        var row = dataTable.NewRow();
        row["Typ"] = typ;
        row["Klasa"] = klasa;
        row["ZmiennaDefinicja"] = constant.Value.ZmiennaDefinicja;

        // Each configured definition id is collected once, so a single query can fetch all of
        // their symbols.
        var definicja = m__configAccess.GetIntValue(constant.Value.ZmiennaDefinicja);
        row["Definicja"] = definicja;
        ids.AddIfNotContains(definicja);

        row["ZmiennaSeria"] = constant.Value.ZmiennaSeria;
        row["Seria"] = m__configAccess.GetValue(constant.Value.ZmiennaSeria);
        rows.Add(row);
      }
      // Looks up the symbols for all collected ids at once; with no rows, GetSelect passes an
      // empty string as the filter.
      m__dictionaryDefinitionsDisplayText = CollectionHelper.CreateDictionary<int, string>(definitions, "DDf_DDfId", "DDf_Symbol", GetSelect(ids));
      return dataTable;
    }

    private string GetDefinitionS(int definitionID, IDictionary<int, string> definitions)
    {
      if (definitions.ContainsKey(definitionID))
        return definitions[definitionID];
      return string.Empty;
    }

    /// <summary>
    /// Joins the ids into an OR filter, e.g. ids 3 and 7 give "DDf_DDfId = 3 OR DDf_DDfId = 7".
    /// </summary>
    private string GetSelect(IList<int> ids)
    {
      if (ids.Count == 0)
        return string.Empty;

      StringBuilder sb = new StringBuilder();
      foreach (int id in ids)
      {
        sb.Append(string.Format("DDf_DDfId = {0} OR ", id));
      }
      // Drops the four characters of the final " OR "; the empty case has already returned, so at
      // least one term exists.
      sb.Remove(sb.Length - 4, 4);
      return sb.ToString();
    }

    /// <summary>
    /// Empty when no data source exists yet, when the cell is null or empty, or when the id is 0;
    /// otherwise the Fill-time lookup is tried first, then the per-class cache, then empty.
    /// </summary>
    public string GetDisplayTextForDefinitions(DataRow rowIndex)
    {
      if (m__dictionaryDefinitionsDisplayText == null)
        return string.Empty;
      // The handle is mapped to its row index and the value is read from the kept table, not from
      // the passed row itself.
      var definitionId = m__dataTable.Rows[rowIndex.GetRowIndex()]["Definicja"];
      if (definitionId.IsNullOrDBNullOrStringEmpty())
        return string.Empty;
      var definitionIdInt = (int)definitionId;
      if (definitionIdInt == 0)
        return string.Empty;
      if (m__dictionaryDefinitionsDisplayText.ContainsKey(definitionIdInt))
        return m__dictionaryDefinitionsDisplayText[definitionIdInt];
      // Ids picked after Fill are missing from the Fill-time lookup, so the per-class cache built
      // by Definitions is tried next.
      var documentClass = GetDocumentClass(rowIndex);
      if (m__dictionaryDefinitions.ContainsKey(documentClass) && m__dictionaryDefinitions[documentClass].ContainsKey(definitionIdInt))
        return m__dictionaryDefinitions[documentClass][definitionIdInt];
      return string.Empty;
    }

    /// <summary>
    /// Reads the class from the kept table at the handle's row index, so the handle must index into
    /// that table.
    /// </summary>
    private int GetDocumentClass(DataRow rowHandle)
    {
      var rowIndex = rowHandle.GetRowIndex();
      return (int)m__dataTable.Rows[rowIndex]["Klasa"];
    }

    protected override void OnLoad()
    {
      base.OnLoad();

      if (Context.ConfigAccess.OOddzialowa)
      {
        // wszystkie formatki powiązane z dokumentami powinny mieć wyłączoną możliwość edytowania, gdy OOddzialowa = true
        View.DisableEditing();
      }
    }

    /// <summary>
    /// Sprawdza czy zmienna konfiguracji jest zmienną przestarzałą i niewidoczną dla klienta.
    /// </summary>
    /// <param name="paramType">Nazwa zmiennej konfiguracji.</param>
    /// <returns>Jeżeli zmienna konfiguracji o podanym tytule jest przestarzała i niewidoczna to metoda
    ///          zwraca wartość <b>true</b>. Jeżeli nie jest przestarzała to zwracane jest <b>false</b>.</returns>
    protected virtual bool ObsoleteParam(string paramType)
    {
      return false;
    }

    /// <summary>
    /// The base accepts no class, so a subclass must override this for any row to appear.
    /// </summary>
    protected virtual bool KlasaDokumentu(int klasa)
    {
      return false;
    }

    /// <summary>
    /// Collection ids used by OnInitialize; override them to read definitions or groups from other
    /// collections.
    /// </summary>
    protected virtual string GetDefinicjeCollectionId()
    {
      return "CDN.DefinicjeDokumentow";
    }

    protected virtual string GetGrupyCollectionId()
    {
      return "CDN.CfgGrupy";
    }
  }
}
