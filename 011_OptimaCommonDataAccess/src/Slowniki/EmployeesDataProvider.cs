using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy pracowników
    /// </summary>
    public class EmployeesDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeesDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public EmployeesDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // The key is PrI_PrAID from CDN.Pracidx, while PrE_PraID is also read. The etat join
            // goes through PracKod.
            KeyField = "PrI_PrAID";
            AddField("PrE_PraID");
            AddExpression($"PrE_Kod", "Kod");
            // If either part is NULL, the concatenation yields NULL unless the database treats
            // NULL concatenation differently.
            AddExpression($"PrE_Nazwisko+' '+PrE_Imie1", "Nazwa");
            AddExpression($"PrE_HDKEmail", "Email");
            AddExpression($"PrE_HDKTelefon1", "Telefon1");
            AddExpression($"PrE_HDKTelefon2", "Telefon2");
            AddExpression($"PrE_TelefonSms", "TelefonSms");
            AddExpression($"PrE_MLDMiasto", "Miasto");
            AddExpression($"PrE_MLDKodPocztowy", "KodPocztowy");
            // The same address rule as for banks is applied to the registered-address fields.
            AddExpression($"PrE_MLDUlica + SPACE(SIGN(LEN(PrE_MLDNrDomu + PrE_MLDNrLokalu))) + PrE_MLDNrDomu + CASE WHEN PrE_MLDNrLokalu = '' THEN '' ELSE '/' + PrE_MLDNrLokalu END", "Adres");
            AddExpression($"PrE_MLDWojewodztwo", "Wojewodztwo");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.Pracidx A " +
                                          " LEFT OUTER JOIN CDN.PracKod B ON B.PRA_PraId = A.PRI_PraId " +
                                          " LEFT OUTER JOIN CDN.PracEtaty C ON C.PRE_PraId = B.PRA_PraId" +
                                          " LEFT OUTER JOIN CDN.Dzialy ON C.PRE_DzlId = DZL_DzlId" +
                                          " LEFT OUTER JOIN CDN.Centra ON C.PRE_CntId = CNT_CntId" +
                                          " left outer join cdn.danekadmod on C.PRE_ETADkmIdStanowisko = DKM_DkmId"
            ;

        /// <summary>
        /// Metoda umożliwia zdefiniowanie obowiązkowego filtra dla zapytania pobierającego listę dostępnych rekordów. Domyślnie nie zdefiniowana.
        /// </summary>
        /// <value>Predykat filtra obowiązkowego.</value>
        protected override string MandatoryFilter => "PrE_DataDo=CONVERT(DATETIME, '2999-12-31', 120) AND Pri_Typ IN (1,2)";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "Kod ASC" };

        /// <summary>
        /// Metoda umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych <see cref="AttributeList"/>
        /// </summary>
        /// <param name="fields">pola zdefiniowane na podstawie columndataindex odczytane z metadanych. Pola do modyfikacji.</param>
        /// <remarks>Umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych.</remarks>
        /// <exception cref="System.ArgumentNullException">parameter <paramref name="fields"/> cannot be null.</exception>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // PrE_PraID is always read, even when no visible column needs it.
            if (!fields.Contains("PrE_PraID")) fields.Add("PrE_PraID");
        }
    }
}
