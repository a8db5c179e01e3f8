/*
 * Contract for a view that presents analysis results, grouped into regions: table and chart menus,
 * a table bound to a DataTable, chart preparation and series setup, navigation and refresh
 * buttons, parameter controls drawn per Analiza, and a chart history addressed by integer ids. It
 * is also procedural and initialable. It can show a query preview dialog, set its title and call
 * manager, and save or load operator settings per Analiza.
 */
using System;
using System.Collections.Generic;
using Optima.Common.View;
using System.Data;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View
{
    public interface IPrezentacjaWynikowAnalizView : IProceduralView, IInitialableView
    {
        #region menu
        void WyczyscMenuTabela();
        /// <summary>
        /// Each call adds one table-menu entry for an Analiza, with the boolean marking it as the
        /// default one; WyczyscMenuTabela clears previously added entries.
        /// </summary>
        void DodajElementMenuTabeli(Analiza analiza, bool analizaDomyslna);
        void WyczyscMenuWykres();
        void DodajMenuWykresu3D();
        void DodajMenuWykresu2D();
        void DodajElementMenuWykresu(Analiza analiza, bool analizaDomyslna);
        bool WykresTypu3D { get; }
        #endregion

        #region tabela
        void WyczyscTabele();
        void UstawZrodloDanych(DataTable dane);
        #endregion

        #region wykres
        void PrzygotujNowyWykres();
        void PrezentacjaZWykresem(bool tryb);
        void ZastosujParametryPrezentacji();
        void WczytajUstawieniaWykresuXML(bool CzyscSerie);
        void WyczyscSerie();
        void UstawSerieWykresu(string KolumnaArgumentow, string KolumnaWartosci);
        /// <summary>
        /// This overload also takes a series-names column, unlike the two-column form above.
        /// </summary>
        void UstawSerieWykresu(string nazwySerii, string kolumnaArgumentow, string kolumnaWartosci);
        #endregion

        #region przyciski
        void UkryjKolumneTabeli(int KolID);
        void UstawSzerokoscKolumny(int KolID, int szerokosc);
        void UstawPrzyciskPoprzedni(bool val);
        void UstawPrzyciskNastepny(bool val);
        void UstawPrzyciskPoczatek(bool val);
        void UstawPrzyciskKoniec(bool val);
        void WylaczPrzyciskiHistorii();
        void UstawPrzyciskOdswiez(bool val);
        void WyswietlKomunikat(String komunikat);
        #endregion

        #region kontrolki
        void RysujKontrolki(Analiza analiza);
        void UsunKontrolki();
        #endregion

        #region historia wykresów
        void UsunWykresyZHistorii(int start, int koniec);
        void DodajDoHistoriiWykresow();
        void UkryjWykres(int id);
        void WyswietlWykres(int id);
        #endregion

        /// <summary>
        /// Receives the parent analysis parameters and its row, and returns a bool the caller can
        /// branch on.
        /// </summary>
        bool WyswietlOknoPodgladZapytania(IDictionary<string, DynamicParameter> parametryNadAnalizy, DataRow wierszNadanalizy);
        void UstawTytulOkna(string t);
        
        void UstawCallManager();

        void ZapiszUstawieniaOperatora(Analiza analiza);

        /// <summary>
        /// Counterpart of ZapiszUstawieniaOperatora above, taking the same Analiza argument.
        /// </summary>
        void WczytajUstawieniaOperatora(Analiza analiza);
    }
}
