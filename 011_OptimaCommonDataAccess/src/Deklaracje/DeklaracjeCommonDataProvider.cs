/*
 * Base list of declaration headers read from CDN.DeklNag and keyed by DkN_DkNId. The constructor
 * registers the shared raw fields and computed SQL columns: month or 'Roczna', month number, year,
 * correction number, locked status, e-declaration status and a pre-declaration flag. The
 * correction, status and e-status columns are added through virtual methods, so derived lists can
 * swap their SQL. Derived providers override From and MandatoryFilter to join declaration elements
 * and choose declaration types. They can also call AddStatusEDeklaracji to embed the same status
 * CASE in their own expressions.
 */
using System.ComponentModel;
using Optima.Common.Helpers;

using L = Optima.Common.ViewResources.CommonResources;

namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji bazowy.
    /// </summary>
    public class DeklaracjeCommonDataProvider : ListDataProviderBase
    {
        #region Constructors

        /// <summary>
        /// Konstruktor klasy DeklaracjeCommonDataProvider.
        /// </summary>
        public DeklaracjeCommonDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "DkN_DkNId";

            AddFields(new[]{
                                "DkN_TS_Zal",
                                "DkN_Kwota",
                                "DkN_EDekl_DataWyslania",
                                "DkN_Zablokowana",
                                "DkN_DekId",
                                "DkN_PreDekId",
                                "DkN_Finalna",
                                "DkN_Numer",
                                "DkN_Wersja",
                                "DkN_TypDeklar",
                                "DkN_EDekl_Status",
                                "DkN_RokMiesiac",
                                "DkN_Data",
                                "DkN_ParentId"
                           });

            // Type codes in the listed set show 'Roczna'. Other types show CDN.MonthName of the
            // month part, e.g. 201103 passes 3. MiesiacFlt and Rok split the same value into 3 and
            // 2011.
            AddExpression("case when DkN_TypDeklar IN(15,16,17,18,19,20,35) then 'Roczna' else CDN.MonthName(DkN_RokMiesiac%100) end", "Miesiac");
            AddExpression("DkN_RokMiesiac%100", "MiesiacFlt");
            AddExpression("DkN_RokMiesiac/100", "Rok");
            // These virtual calls run inside the base constructor. An override in a derived class
            // therefore executes before that class's own constructor body, and fields assigned in
            // that body are not yet set.
            AddExpressionKorekta();
                
            AddExpressionStatus();
            AddExpressionStatusEDeklaracji();
            // A NULL DkN_PreDekId shows an empty string; any linked pre-declaration shows 'Tak'.
            AddExpression("CASE WHEN DkN_PreDekId IS NULL THEN '' ELSE 'Tak' END", "DkN_PRED");

			Localizable = true;
        }

        #endregion

        #region Protected methods

        [Localizable(false)]
        protected virtual void AddExpressionStatusEDeklaracji()
        {
            AddExpression(AddStatusEDeklaracji(), "StatusEDeklaracji");
        }

        [Localizable(false)]
        protected virtual void AddExpressionKorekta()
        {
            // Correction number 0 shows an empty string. Any other number is cast to text, so 2
            // shows '2'.
            AddExpression(@"CASE DkN_Numer WHEN 0 THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END", "Korekta");
        }

        [Localizable(false)]
        protected virtual void AddExpressionStatus()
        {
            // DkN_Zablokowana 0 shows the obliczona resource text; every non-zero value shows the
            // zamknięta text.
            AddExpression(@"CASE DkN_Zablokowana WHEN 0 THEN '" + L.DeklaracjeCommonDataProvider_AddExpressionStatus_obliczona + @"' " +
                          @"ELSE '" + L.DeklaracjeCommonDataProvider_AddExpressionStatus_zamknięta + @"' END", "Status");
        }

        /// <summary>
        /// Returns the CASE text instead of registering it, so CIT2ListaDataProvider can nest it.
        /// Periods below 200800 and the listed type codes give text {0}. Otherwise DkN_EDekl_Status
        /// chooses: 2 and 301–306 share {1}; 3 and 200 share {2}; 100, 101 and 102 get {3}, {4} and
        /// {5}; and 400–407 share {6}. Any other code, NULL included, falls to ELSE {7}.
        /// </summary>
        [Localizable(false)]
        protected virtual string AddStatusEDeklaracji()
        {
            // The eight resource arguments fill placeholders {0}–{7} in order. A new text needs
            // both a new argument and the matching index in the CASE.
            return string.Format(
                @"CASE WHEN DkN_RokMiesiac < 200800 OR DkN_TypDeklar IN (2, 4, 8, 12, 40, 41, 42) " +
                    @"THEN '{0}' " +
                    @"ELSE CASE DkN_EDekl_Status " +
                        @"WHEN 2 THEN '{1}' " +
                        @"WHEN 3 THEN '{2}' " +
                        @"WHEN 100 THEN '{3}' " +
                        @"WHEN 101 THEN '{4}' " +
                        @"WHEN 102 THEN '{5}' " +
                        @"WHEN 200 THEN '{2}' " +
                        
                        @"WHEN 301 THEN '{1}' " +
                        @"WHEN 302 THEN '{1}' " +
                        @"WHEN 303 THEN '{1}' " +
                        @"WHEN 304 THEN '{1}' " +
                        @"WHEN 305 THEN '{1}' " +
                        @"WHEN 306 THEN '{1}' " +
                        @"WHEN 400 THEN '{6}' " +
                        @"WHEN 401 THEN '{6}' " +
                        @"WHEN 402 THEN '{6}' " +
                        @"WHEN 403 THEN '{6}' " +
                        @"WHEN 404 THEN '{6}' " +
                        @"WHEN 405 THEN '{6}' " +
                        @"WHEN 406 THEN '{6}' " +
                        @"WHEN 407 THEN '{6}' " +

                        @"ELSE '{7}' END " +
                    @"END ",
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Nie_dotyczy,
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Wysłano_nie_odebrano_UPO,
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Wysłano_odebrano_UPO,
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Błąd_wysyłania,
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Błąd_wysyłania_dokumentu,
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Błąd_wysyłania_żądania_UPO,
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Błąd_przetwarzania,
                L.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Nie_wysłano
                );
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A";
            }
        }

        /// <summary>
        /// Adds the fields that the computed status, period and correction columns are built from,
        /// so they are fetched even when hidden. Miesiac is the computed alias, not a table column.
        /// </summary>
        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("DkN_Wersja");
            fields.AddIfNotContains("DkN_EDekl_Status");
            fields.AddIfNotContains("DkN_Zablokowana");
            fields.AddIfNotContains("DkN_Finalna");
            fields.AddIfNotContains("DkN_DekID");
            fields.AddIfNotContains("DkN_PreDekId");
            fields.AddIfNotContains("DkN_TypDeklar");
            fields.AddIfNotContains("DkN_RokMiesiac");
            fields.AddIfNotContains("Miesiac");
            fields.AddIfNotContains("DkN_Numer");
        }

        #endregion
    }
}
