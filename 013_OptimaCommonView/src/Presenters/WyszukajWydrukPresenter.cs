/*
 * Shows the printouts and printout sets whose names contain a search text. The constructor stores
 * the printout kind, the repository and the text. OnLoad asks the repository for matches and
 * copies them into a six-column DataTable, labelling each row standard or user. It then gives the
 * view that table, a title that depends on the kind, and the number of matches.
 */
namespace Optima.Common.View.Presenters
{
    using Optima.Common.Logic.Wydruki;
    using System;
    using System.Data;

    /// <summary>
    /// Prezenter
    /// </summary>
    public class WyszukajWydrukPresenter : Presenter<IWyszukajWydrukView>
    {
        private IRepozytoriumWydrukow m_RepozytoriumWydrukow;
        private RodzajWydruku m_Rodzaj;
        private string m_SzukanyTekst;

        /// <summary>
        /// Metoda analizy w trybie podgladu nie obsluguje tego okna
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="view">Widok</param>
        public WyszukajWydrukPresenter(IWyszukajWydrukView view, RodzajWydruku rodzaj, IRepozytoriumWydrukow repozytorium, string SzukanyTekst)
            : base(view)
        {
            m_SzukanyTekst = "";
            m_Rodzaj = rodzaj;
            m_RepozytoriumWydrukow = repozytorium;
            m_SzukanyTekst = SzukanyTekst;
        }

        protected override void OnLoad()
        {
            base.OnLoad();

            // The repository search runs on every load, with the text and kind given to the
            // constructor.
            System.Collections.Generic.List<ZnalezionyZestawLubWydruk> znalezione = m_RepozytoriumWydrukow.SzukajTekstu(m_SzukanyTekst, m_Rodzaj);
            DataTable tabela = new DataTable("ListaWydrukow");

            // The column order set here must match the order of values in the row arrays added in
            // the loop below.
            DataColumn kolumna = new DataColumn();
            kolumna.DataType = System.Type.GetType("System.String");
            kolumna.ColumnName = "Procedura";
            tabela.Columns.Add(kolumna);

            kolumna = new DataColumn();
            kolumna.DataType = System.Type.GetType("System.String");
            kolumna.ColumnName = "Kontekst";
            tabela.Columns.Add(kolumna);

            kolumna = new DataColumn();
            kolumna.DataType = System.Type.GetType("System.String");
            kolumna.ColumnName = "TypZrodla";
            tabela.Columns.Add(kolumna);

            kolumna = new DataColumn();
            kolumna.DataType = System.Type.GetType("System.String");
            kolumna.ColumnName = "ZestawWydrukow";
            tabela.Columns.Add(kolumna);

            kolumna = new DataColumn();
            kolumna.DataType = System.Type.GetType("System.String");
            kolumna.ColumnName = "Wydruk";
            tabela.Columns.Add(kolumna);

            kolumna = new DataColumn();
            kolumna.DataType = System.Type.GetType("System.Boolean");
            kolumna.ColumnName = "Standardowy";
            tabela.Columns.Add(kolumna);

            // Dodawanie jednego wiersza z tabeli
            foreach (ZnalezionyZestawLubWydruk wynik in znalezione)
            {
                var czyStandardowy = false;
                // A row counts as standard when either its printout or its set is flagged standard
                // with a positive ID. For example, ZestawStandardowy true with ZestawID 0 and a
                // non-standard printout gives a user row.
                if ((wynik.WydrukStandardowy) && (wynik.WydrukID > 0))
                    czyStandardowy = true;

                if ((wynik.ZestawStandardowy) && (wynik.ZestawID > 0))
                    czyStandardowy = true;

                if (czyStandardowy)
                    tabela.Rows.Add(new object[] { wynik.ProcNazwa, wynik.KontNazwa, Properties.Resources.Standardowy, wynik.ZestawNazwa, wynik.WydrukNazwa, czyStandardowy });
                else
                    tabela.Rows.Add(new object[] { wynik.ProcNazwa, wynik.KontNazwa, Properties.Resources.Uzytkownika, wynik.ZestawNazwa, wynik.WydrukNazwa, czyStandardowy });
            }

            this.View.WynikiTabela = tabela;

            // RegularnyWydruk gets the printouts title; every other kind gets the title about
            // additional functions.
            if (m_Rodzaj == RodzajWydruku.RegularnyWydruk)
                this.View.TytulOkna = string.Format(Properties.Resources.WyszukajWydrukPresenter_Znalezione_wydruki_i_zestawy_wydrukow_zawierajace_w_nazwie_ciag_0, m_SzukanyTekst);
            else
                this.View.TytulOkna = string.Format(Properties.Resources.WyszukajWydrukPresenter_Znalezione_funkcje_dodatkowe_i_ich_zestawy_zawierajace_w_nazwie_ciag_0, m_SzukanyTekst);

            //Ustawienie ilosci znalezionych pozycji
            this.View.IloscPozycji = znalezione.Count;
        }
    }
}
