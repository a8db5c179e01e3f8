/*
 * Lists Intrastat declaration headers from CDN.IntrastatNag. It adds a Polish month name and a
 * readable e-declaration status as computed columns, and the required-field override keeps the
 * lock, export, number and period columns loaded.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class IntrastatListaDataProvider : ListDataProviderBase
    {
        #region Constructors

        public IntrastatListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "ISN_Isnid";
            AddFields(
                "ISN_Rok",
                "ISN_Wersja",
                "ISN_TS_Zal",
                "ISN_Blokada",
                "IsN_Numer",
                "IsN_KursNumer",
                "ISN_Miesiac",
                "ISN_TS_Export",
                "IsN_EDekl_Status",
                "IsN_EDekl_DataWyslania"
                );

            // Maps months 1 to 12 to Polish names. The CASE has no ELSE, so any other value,
            // including NULL, yields NULL.
            AddExpression(@"CASE ISN_Miesiac 
                            WHEN 1 THEN 'Styczeń' 
                            WHEN 2 THEN 'Luty'
                            WHEN 3 THEN 'Marzec'
                            WHEN 4 THEN 'Kwiecień'
                            WHEN 5 THEN 'Maj'
                            WHEN 6 THEN 'Czerwiec'
                            WHEN 7 THEN 'Lipiec'
                            WHEN 8 THEN 'Sierpień'
                            WHEN 9 THEN 'Wrzesień'
                            WHEN 10 THEN 'Październik'
                            WHEN 11 THEN 'Listopad'
                            WHEN 12 THEN 'Grudzień'
                            END", "Miesiac");

            // Values 1 to 6 get their own text, and the ELSE branch covers 0, NULL and every other
            // value with the not-sent text.
            AddExpression("CASE IsN_EDekl_Status WHEN 1 THEN 'Błąd przetwarzania' WHEN 2 THEN 'Wysłano/nie odebrano ISTA' WHEN 3 THEN 'Wysłano/odebrano ISTA'  WHEN 4 THEN 'Przyjęto/nie odebrano ISTA' WHEN 5 THEN 'Potencjalny błąd, sprawdź szczegóły' WHEN 6 THEN 'Odrzucono, wygeneruj nową deklarację' ELSE 'Nie wysłano' END", "StatusEDeklaracji");
        }
        #endregion Constructors
        #region Methods

        #region Overrides

        protected override string From
        {
            get
            {
                // A single table with no joins, so every field and expression must use
                // IntrastatNag columns.
                return "CDN.IntrastatNag A";
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // The base adds its fields first, and these columns are then appended.
            // IsN_EDekl_Status must be loaded because StatusEDeklaracji is computed from it.
            base.UpdateRequiredFields(fields);
            #region pola specyficzne
            fields.AddIfNotContains("ISN_Blokada");
            fields.AddIfNotContains("ISN_TS_Export");
            fields.AddIfNotContains("ISN_Numer");
            fields.AddIfNotContains("ISN_KursNumer");
            fields.AddIfNotContains("ISN_Miesiac");
            fields.AddIfNotContains("ISN_Rok");
            fields.AddIfNotContains("IsN_EDekl_Status");
            #endregion
        }

        #endregion Overrides
        #endregion Methods
    }
}
