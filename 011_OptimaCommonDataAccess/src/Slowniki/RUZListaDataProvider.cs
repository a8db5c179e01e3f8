using System;
using System.Collections.Generic;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna list rejestru zgód
    /// </summary>
    public class RUZListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RUZListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public RUZListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Every column below comes through left joins on PodmiotRejestracjaZgod, so all but
            // the PRZ_ fields may be NULL.
            KeyField = "PRZ_PRZID";
            AddFields(
                "RZT_RZKID", 
                "PRZ_PodmiotTyp",
                "PRZ_PodmiotID",
                "RZK_Nazwa",
                "Pod_Kod",
                "KnO_Nazwisko",
                "RZT_Tytul",
                "RZT_Wersja",
                "PRZ_DataWyrazenia",
                "PRZ_DataWycofania",
                "RZT_Tresc",
                "PRZ_Akronim",
                "PRZ_ImieNazwisko");          
            // Types 0 and 1 both show 'Kontrahent'; only other types call CDN.RejestrRodzaj, where
            // 3 means 'Pracownik' and anything else means 'Wspólnik'.
            AddExpression("CASE WHEN PRZ_PodmiotTyp = 0 THEN 'Kontrahent' WHEN PRZ_PodmiotTyp = 1 THEN 'Kontrahent' WHEN CDN.RejestrRodzaj(PRZ_PodmiotID, PRZ_PodmiotTyp) = 3 THEN 'Pracownik' ELSE 'Wspólnik' END", "Rodzaj");
            // RejestracjaZgodZrodlo is joined twice, so the alias must be given: E holds the
            // acquisition source and G the withdrawal source.
            AddExpression("E.RZZ_Nazwa", "ZrodloPozyskania");
            AddExpression("G.RZZ_Nazwa", "ZrodloWycofania");
            // Only a value of exactly 1 shows 'Tak'; 0 or NULL show 'Nie'. The same applies to the
            // three channel columns below.
            AddExpression("CASE WHEN PRZ_SMS = 1 THEN 'Tak' ELSE 'Nie' END", "SMS");
            AddExpression("CASE WHEN PRZ_EMAIL = 1 THEN 'Tak' ELSE 'Nie' END", "EMAIL");
            AddExpression("CASE WHEN PRZ_Telefon = 1 THEN 'Tak' ELSE 'Nie' END", "TELEFON");
            AddExpression("CASE WHEN PRZ_List = 1 THEN 'Tak' ELSE 'Nie' END", "LIST");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.PodmiotRejestracjaZgod A " +
                                          "left outer join CDN.PodmiotyView B on (PRZ_PodmiotTyp = Pod_PodmiotTyp and PRZ_PodmiotID = Pod_PodId) " +
                                          "left outer join CDN.KntOsoby C on (PRZ_PrzedstawicielId = KnO_KnOId) " +
                                          "left outer join CDN.RejestracjaZgodTresc D on (PRZ_TrescZgodyId = RZT_RZTId) " +
                                          "left outer join CDN.RejestracjaZgodZrodlo E on (PRZ_ZrodloPozyskaniaId  = E.RZZ_RZZId) " +
                                          "left outer join CDN.RejestracjaZgodKategorie F on (RZT_RZKID = RZK_RZKID) " +
                                          "left outer join CDN.RejestracjaZgodZrodlo G on (PRZ_ZrodloWycofaniaId  = G.RZZ_RZZId)";

        /// <summary>
        /// Metoda umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych <see cref="M:Optima.Common.DataAccess.Attributes.AttributeList" />
        /// </summary>
        /// <param name="fields">pola zdefiniowane na podstawie columndataindex odczytane z metadanych. Pola do modyfikacji.</param>
        /// <remarks>Umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych.</remarks>
        /// <exception cref="System.ArgumentNullException">parameter <paramref name="fields" /> cannot be null.</exception>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // The category, subject type and subject id are always read, whether or not a visible
            // column needs them.
            fields.AddIfNotContains("RZT_RZKID");
            fields.AddIfNotContains("PRZ_PodmiotTyp");
            fields.AddIfNotContains("PRZ_PodmiotID");
        }

        /// <summary>
        /// Metoda umożliwia zdefiniowanie obowiązkowego filtra dla zapytania pobierającego listę dostępnych rekordów. Domyślnie nie zdefiniowana.
        /// </summary>
        /// <value>Predykat filtra obowiązkowego.</value>
        protected override string MandatoryFilter => $"isnull(PRZ_TrNID,0) = 0";
    }
}
