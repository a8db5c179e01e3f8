/*
 * Searches analyses by text and shows the hits in a grid. The search text is fixed in the
 * constructor. On load, the repository's SzukajTekstu result is turned into a five-column
 * DataTable. The table, a window title containing the searched text, and the hit count are then
 * pushed to the view.
 */
using System;
using System.Collections.Generic;
using Optima.Common.View.Properties;
using Optima.Common.Logic.Analizy;
using System.Data;

namespace Optima.Common.View.Presenters
{
  public class WyszukajAnalizePresenter : Presenter<IWyszukajAnalizeView>
  {
    /// <summary>
    /// Tekst szukany
    /// </summary>
    private String SzukanyTekst = "";
    private IRepozytoriumAnaliz repAnaliz;

    protected override Boolean AnalysisPreviewModeSupported
    {
      get { return false; }
    }

    public WyszukajAnalizePresenter(IWyszukajAnalizeView view, IRepozytoriumAnaliz repozytorium, String SzukanyTekst) : base(view) 
    {
      repAnaliz = repozytorium;
      this.SzukanyTekst = SzukanyTekst;
    }

    /// <summary>
    /// The base OnLoad runs first, then the search. The view gets the table, the title and the
    /// count only after every row has been added.
    /// </summary>
    protected override void OnLoad()
    {
      base.OnLoad();

      List<ZnalezionaAnaliza> lista = repAnaliz.SzukajTekstu(SzukanyTekst);

      DataTable dt = new DataTable("ListaAnaliz");

      DataColumn dtProcedura = new DataColumn();
      // Type.GetType with the full framework name resolves to typeof(string). The Standardowy
      // column further down resolves the same way to typeof(bool).
      dtProcedura.DataType = System.Type.GetType("System.String");
      dtProcedura.ColumnName = "Procedura";
      dt.Columns.Add(dtProcedura);

      DataColumn dtKontekst = new DataColumn();
      dtKontekst.DataType = System.Type.GetType("System.String");
      dtKontekst.ColumnName = "Kontekst";
      dt.Columns.Add(dtKontekst);

      DataColumn dtTypZrodla = new DataColumn();
      dtTypZrodla.DataType = System.Type.GetType("System.String");
      dtTypZrodla.ColumnName = "TypZrodla";
      dt.Columns.Add(dtTypZrodla);

      DataColumn dtAnaliza = new DataColumn();
      dtAnaliza.DataType = System.Type.GetType("System.String");
      dtAnaliza.ColumnName = "Analiza";
      dt.Columns.Add(dtAnaliza);

      DataColumn dtStandardowa = new DataColumn();
      dtStandardowa.DataType = System.Type.GetType("System.Boolean");
      dtStandardowa.ColumnName = "Standardowy";
      dt.Columns.Add(dtStandardowa);

      foreach (ZnalezionaAnaliza z in lista)
      {
        Boolean boolStandardowa = false;
        // A hit counts as standard only if its flag is set and its ID is positive. For example,
        // Standardowa true with ID 0 gives false and is shown as a user analysis.
        if (z.Standardowa && z.ID > 0) boolStandardowa = true;
        // The row values follow the column order. The TypZrodla column gets a localized label
        // chosen by the same test, and the last column stores the Boolean itself.
        if (boolStandardowa) dt.Rows.Add(new Object[] { z.ProcNazwa, z.KontNazwa, global::Optima.Common.View.Properties.Resources.Standardowa, z.Nazwa, boolStandardowa });
        else dt.Rows.Add(new Object[] { z.ProcNazwa, z.KontNazwa, global::Optima.Common.View.Properties.Resources.Uzytkownika, z.Nazwa, boolStandardowa });
      }

      View.WynikiTabela = dt;
      View.TytulOkna = String.Format(Analizy_Resources.WyszukajAnalizePresenter_Znalezione_analizy_zawierajace_w_nazwie_ciag_0, SzukanyTekst);
      // The count comes from the search result list, which has exactly one table row per item.
      View.IloscPozycji = lista.Count;
    }
  }
}
