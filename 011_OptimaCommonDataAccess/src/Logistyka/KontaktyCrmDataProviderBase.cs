/*
 * Base for CRM contact and task list providers over CDN.CRMKontakty joined to PodmiotyView. The
 * constructor registers raw fields and computed SQL columns taken from
 * KontaktyCrmDataProviderExpressions, and writes today's date into that class's static Today. It
 * also picks the stage column according to the CRMRodzajRealizacji setting. From is rebuilt on
 * every read and, as a side effect, swaps the TerminOd and TerminDo expressions depending on
 * whether any filter mentions CrC columns of CrmKontaktyCykl. UpdateRequiredFields keeps the
 * CrC_CrCId field in step with that same decision. The attribute hooks read text attribute values
 * from CDN.DokAtrybuty for the current contact.
 */
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Properties;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Optima.Common.DataAccess.Logistyka
{
    public abstract class KontaktyCrmDataProviderBase : ListDataProviderBaseWithAttributesExpressions
    {
        /// <summary>
        /// Captured once at construction, so a provider kept across midnight keeps the earlier
        /// date.
        /// </summary>
        private readonly DateTime FromDate;

        protected KontaktyCrmDataProviderBase(IDataContext dataContext)
            : base(dataContext)
        {
            var op = new OperatorHelper(dataContext);
            this.FromDate = ListDataProviderBase.Context.OptimaAccess.GlobalVariables.Today;
            
            
            // Today is static, so every provider in the process shares one value, and each newly
            // constructed provider overwrites it.
            KontaktyCrmDataProviderExpressions.Today = FromDate;

            // With the setting equal to 2, the EtapRealizacji column shows stage codes. Any other
            // value shows the raw CrK_Wykonano value.
            bool wgEtapow = ListDataProviderBase.Context.ConfigAccess.GetIntValue("CRMRodzajRealizacji") == 2;

            KeyField = "CrK_CrKId";
            AddFields("CrK_NumerString", "CrK_NumerNr", "CrK_NumerPelny", "CrK_Bufor", "CrK_WatekId",
                "CrK_DataDok", "CrK_OsobaNazwisko", "CrK_Zadanie",

                "CrK_PodmiotTyp", "CrK_PodID",

                "CrK_OpiekunTyp", "CrK_OpiekunId",

                "CrK_Opis",

                "CrK_CzasKontaktu", "CrK_CzasPrzygot", "CrK_CzasOpracow",
                "CrK_TerminDo","CrK_TerminOd",

                "CrK_Wykonano", "CrK_EtapRealizacji",

                "CrK_Anulowany", "CrK_Temat",

                "CrK_ParId", "CrK_Priorytet", "CrK_AutomatycznePrzypomnienia", "CrK_Cykl",

                "Pod_Kod", "Pod_Nazwa1", "Pod_Nazwa2", "Pod_Nazwa3",

                "Pod_Miasto", "Pod_Ulica", "Pod_NrDomu", "Pod_NrLokalu",

                "Pod_Telefon1", "Pod_Telefon2",

                "Pod_Adres2");

            
            //kolumna priorytet
            AddExpression(KontaktyCrmDataProviderExpressions.Priorytet, "Priorytet");

            //kolumna opiekun            
            AddExpression(
                LogistykaOpisy.SqlOpiekun("CrK_OpiekunTyp", "CrK_OpiekunId", op.SqlCaseForOpeId("CrK_OpiekunId", ItemsToShow.All)),
                "Opiekun");

            //kolumna Data dokumentu
            AddExpression(KontaktyCrmDataProviderExpressions.DataDok, "DataDok");

            // Starts with the plain variant. From later replaces it with the cycle-table variant
            // when a filter needs the CrmKontaktyCykl join.
            AddTerminOdDoColumns(false);

            //kolumna Rodzaj
            AddExpression(KontaktyCrmDataProviderExpressions.Rodzaj, "Rodzaj");

            //kolumna Temat
            AddExpression(KontaktyCrmDataProviderExpressions.Temat, "Temat");

            //kolumna KontrahentNazwa
            AddExpression(KontaktyCrmDataProviderExpressions.KontrahentNazwa, "KontrahentNazwa");

            //kolumna Ulica
            AddExpression(KontaktyCrmDataProviderExpressions.KontrahentUlica, "Ulica");

            //kolumna Telefon
            AddExpression(KontaktyCrmDataProviderExpressions.Telefon, "Telefon");

            //kolumna EtapRealizacji
            if (wgEtapow)
            {
                var etapy = new Etapy(dataContext, 2);
                
                // Builds a SQL CASE that turns the stored stage id into that stage's code.
                var sqlCaseGetKodEtapu = etapy.SqlCaseGetKodEtapu("CrK_EtapRealizacji");
                AddExpression(sqlCaseGetKodEtapu, "EtapRealizacji");
            }
            else
            {
                AddExpression("CrK_Wykonano", "EtapRealizacji");
            }

            //kolumna czasLaczny
            AddExpression(KontaktyCrmDataProviderExpressions.CzasLaczny, "CzasLaczny");

            //kolumna automatyczne przypomnienia
            AddExpression(KontaktyCrmDataProviderExpressions.AutomatycznePrzypomnienia, "AutomatycznePrzypomnienia");

            // Turns on per-row processing, which the attribute list subclass uses in ProcessRow to
            // fill its composite key column.
            EnableRowProcessing = true;
        }

        /// <summary>
        /// Each expression is removed before it is re-added, so repeated calls from the From
        /// getters replace the column instead of duplicating it. With true, the expressions read
        /// CrC_ columns from the joined cycle table through CrC_CrCId. With false, they use a
        /// correlated subquery that needs no join.
        /// </summary>
        protected void AddTerminOdDoColumns(bool needJoinCrmKontaktyCykl)
        {
            RemoveExpression("TerminOd", false);
            AddExpression(needJoinCrmKontaktyCykl ? KontaktyCrmDataProviderExpressions.CrmTerminOd : KontaktyCrmDataProviderExpressions.TerminOd, "TerminOd", false);
            RemoveExpression("TerminDo", false);
            AddExpression(needJoinCrmKontaktyCykl ? KontaktyCrmDataProviderExpressions.CrmTerminDo : KontaktyCrmDataProviderExpressions.TerminDo, "TerminDo", false);
        }

        /// <summary>
        /// Attribute columns show the text value of the attribute.
        /// </summary>
        protected override string CreateAttributeExpressionField(int attributeId)
        {
            return "DAt_WartoscTxt";
        }

        /// <summary>
        /// Attribute values are read from CDN.DokAtrybuty.
        /// </summary>
        protected override string CreateAttributeExpressionFrom(int attributeId)
        {
            return "CDN.DokAtrybuty";
        }

        /// <summary>
        /// Correlates the attribute row with the current contact and the attribute definition. For
        /// example, attributeId 5 gives "DAt_CrKId = CrK_CrKId AND DAt_DeAId = 5".
        /// </summary>
        protected override string CreateAttributeExpressionWhere(int attributeId)
        {
            return string.Format("DAt_CrKId = CrK_CrKId AND DAt_DeAId = {0}", attributeId);
        }

        /// <summary>
        /// Udostepniona publicznie nazwa FROM do uzytku wewnatrz API (CRM).
        /// </summary>
        public string FromSqlExpresion
        {
            // Reading this runs the same getter as From, so it also resets the TerminOd and
            // TerminDo expressions.
            get { return this.From; }
        }

        public bool NeedJoinCrmUczestnicy(string filterExpression = "")
        {
            return false;
        }

        /// <summary>
        /// Returns true when the text "CrC" appears, ignoring case, in the mandatory filter, the
        /// current dynamic filter or the given expression. For example, a dynamic filter
        /// "CrC_TerminOd &gt; '2000-01-01'" makes it true.
        /// </summary>
        public bool NeedJoinCrmKontaktyCykl(string filterExpression = "")
        {
            return NeedJoin("CrC", filterExpression);
        }

        /// <summary>
        /// This is a plain substring test, so any occurrence of the prefix counts, including one
        /// inside a longer identifier or a literal.
        /// </summary>
        private bool NeedJoin(string prefix, string additionalFilterExpression = "")
        {
            return MandatoryFilter.Contains(prefix, StringComparison.InvariantCultureIgnoreCase)
                || dynamicFilter.Contains(prefix, StringComparison.InvariantCultureIgnoreCase)
                || additionalFilterExpression.Contains(prefix, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Rebuilt on every read because the result depends on the current dynamic filter.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string ListaKontaktowFrom 
        {
            get
            {
                var from = new StringBuilder("CDN.CRMKontakty A");
                from.Append(" LEFT OUTER JOIN CDN.PodmiotyView B ON B.Pod_PodmiotTyp=A.CrK_PodmiotTyp AND B.Pod_PodId=A.CrK_PodId");

                if (NeedJoinCrmUczestnicy())
                {
                    from.Append(" LEFT OUTER JOIN CDN.CrmUczestnicy E ON E.CrU_CrKId = A.CrK_CrKId");
                }

                // The cycle join and the matching TerminOd and TerminDo expressions must be
                // switched together. The CrmTerminOd and CrmTerminDo expressions reference CrC_
                // columns, which only exist when alias F is joined.
                if (NeedJoinCrmKontaktyCykl())
                {
                    // dodatkowe pola
                    AddTerminOdDoColumns(true);
                    // Only cycle rows with CRC_Bufor = 1 and CRC_Aktywny = 1 are joined. Contacts
                    // without such a row keep null CrC_ columns and fall back to their own dates.
                    from.Append(" LEFT OUTER JOIN CDN.CrmKontaktyCykl F ON F.CrC_CrKId = A.CrK_CrKId AND F.CRC_Bufor = 1 AND F.CRC_Aktywny = 1");
                }
                else
                {
                    AddTerminOdDoColumns(false);
                }

                return from.ToString();
            }
        }


        protected override string From
        {
            get
            {
                return ListaKontaktowFrom;
            }
        }

        /// <summary>
        /// Adds number, buffer, parent, subject, priority and cycle columns to every load after the
        /// base fields. NumerPelny is the alias registered by the derived providers.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("CrK_NumerPelny");
            fields.AddIfNotContains("NumerPelny");
            fields.AddIfNotContains("CrK_NumerString");
            fields.AddIfNotContains("CrK_NumerNr");
            fields.AddIfNotContains("CrK_Bufor");
            fields.AddIfNotContains("CrK_ParId");
            fields.AddIfNotContains("CrK_PodmiotTyp");
            fields.AddIfNotContains("CrK_PodId");
            fields.AddIfNotContains("CrK_Priorytet");
            fields.AddIfNotContains("CrK_Cykl");
            
            // Uses the same test as the FROM builder, so CrC_CrCId is requested only when the
            // cycle table is joined. Requesting it without the join would reference a column that
            // does not exist.
            if (NeedJoinCrmKontaktyCykl())
            {
                fields.AddIfNotContains("CrC_CrCId");

                // The field expression is registered at most once, even though this method runs
                // for each load.
                if (fieldExpressions.ContainsKey("CrC_CrCId") == false)
                {
                    AddField("CrC_CrCId");
                }
            }
            else
            {
                // When the join is absent, the column is dropped both from the request list and
                // from the registered expressions.
                fields.RemoveIfContains("CrC_CrCId");
                if (fieldExpressions.ContainsKey("CrC_CrCId"))
                {
                    RemoveExpression("CrC_CrCId", false);
                }
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                // Sorts by the number prefix and then by the number, for example every 'ABC'
                // contact in numeric order.
                return new[] { "CrK_NumerString", "CrK_NumerNr" };
            }
        }
    }

    /// <summary>
    /// SQL fragments shared by the contact list providers. Each fragment assumes CRMKontakty
    /// columns (CrK_) and PodmiotyView columns (Pod_) are in scope.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public static class KontaktyCrmDataProviderExpressions
    {
        #region Various

        /// <summary>
        /// Builds the same guardian expression as the one the base constructor adds.
        /// </summary>
        internal static string Opiekun(OperatorHelper user)
        {
            return LogistykaOpisy.SqlOpiekun("CrK_OpiekunTyp", "CrK_OpiekunId", user.SqlCaseForOpeId("CrK_OpiekunId", ItemsToShow.All));
        }

        internal static string KontrahentNazwa
        {
            get
            {
                // Joins three name parts with single spaces after trimming their leading spaces.
                // Empty parts still get a space, so 'A', '' and 'C' give 'A  C'.
                return "LTRIM(Pod_Nazwa1) + SPACE(1) + LTRIM(Pod_Nazwa2) + SPACE(1) + LTRIM(Pod_Nazwa3)";
            }
        }

        internal static string KontrahentUlica
        {
            get
            {
                // The flat number is appended after a slash only when it is non-empty. For
                // example, street 'Long', house '5' and flat '2' give 'Long 5/2', and an empty
                // flat gives 'Long 5'.
                return "Pod_Ulica  + SPACE(1) + Pod_NrDomu  + CASE Len(Pod_NrLokalu) WHEN  0 THEN '' ELSE '/' + Pod_NrLokalu END";
            }
        }

        internal static string Telefon
        {
            get
            {
                // Separates the two phone numbers with three spaces.
                return "Pod_Telefon1 + SPACE(3) + Pod_Telefon2";
            }
        }

        internal static string CzasLaczny
        {
            get
            {
                // Total minutes of preparation, contact and processing time, each converted with
                // cdn.TotalMinutes.
                return "(cdn.TotalMinutes(CrK_CzasPrzygot) + cdn.TotalMinutes(CrK_CzasKontaktu) + cdn.TotalMinutes(CrK_CzasOpracow))";        
            }
        }

        internal static string CzasLacznyWyswietlany
        {
            get
            {
                // The same sum as CzasLaczny, passed to cdn.DisplayTimeFromMinutes for display.
                return "cdn.DisplayTimeFromMinutes(cdn.TotalMinutes(CrK_CzasPrzygot) + cdn.TotalMinutes(CrK_CzasKontaktu) + cdn.TotalMinutes(CrK_CzasOpracow))";
            }
        }

        internal static string Rodzaj
        {
            get
            {
                // CrK_Zadanie 1 gives the task marker and any other value gives the contact
                // marker.
                return string.Format("CASE CrK_Zadanie WHEN 1 THEN '{0}' ELSE '{1}' END", CrmResources.ZJakoOznaczenieZadania, CrmResources.KJakoOznaczenieKontaktu);
            }
        }

        internal static string Temat
        {
            get
            {
                // An empty topic falls back to the description converted to VARCHAR(255), which
                // keeps at most 255 characters.
                return "CASE CrK_Temat WHEN '' THEN CONVERT(VARCHAR(255),CrK_Opis) ELSE CrK_Temat END";
            }
        }

        internal static string EtapRealizacji
        {
            get
            {
                // Str pads the number to 10 characters with no decimals. For example, 50 gives '
                // 50 %'.
                return "Str(CrK_Wykonano, 10, 0) + SPACE(1) + '%'";
            }
        }

		#endregion

        #region Kolumna Termin od
        /// <summary>
        /// Uses the correlated-subquery variant, which works without the CrmKontaktyCykl join.
        /// </summary>
        public static string TerminOd
        {
            get { return CyklDateRangeColumnEpression("CrK_TerminOd"); }
        }

        public static string TerminDo
        {
            get { return CyklDateRangeColumnEpression("CrK_TerminDo"); }
        }

        /// <summary>
        /// Tasks (CrK_Zadanie = 1) show the formatted date, and contacts show a dash placeholder.
        /// </summary>
        private static string DateRangeColumnEpression(string columnName)
        {            
            return string.Format("CASE CrK_Zadanie WHEN 1 THEN {0} ELSE '----------' END"
                                 , SqlExpressions.SqlFormatDateAndTime(columnName)
                                 );
        }

        /// <summary>
        /// Same CASE as DateRangeColumnEpression, but the date comes from the cycle subquery.
        /// </summary>
        private static string CyklDateRangeColumnEpression(string columnName)
        {
            return string.Format("CASE CrK_Zadanie WHEN 1 THEN {0} ELSE '----------' END"
                                 , SqlExpressions.SqlFormatDateAndTime(DateRangeSubEpressionForCRM(columnName))
                                 );
        }

        #endregion

        #region Kolumna Termin od

        /// <summary>
        /// Backing store of Today, shared process-wide.
        /// </summary>
        static DateTime m_Today;
        public static DateTime Today
        {
            get { return m_Today; }
            set { m_Today = value; }
        }

        /// <summary>
        /// Substring(4) drops the four-character table prefix, so "CrK_TerminOd" becomes
        /// "TerminOd". Names shorter than four characters throw. Non-cyclic contacts (CrK_Cykl = 0)
        /// use their own column. Others take the value from the active, buffered cycle row with the
        /// earliest CRC_TerminOd, or fall back to the contact's own column when no such row exists.
        /// </summary>
        private static string DateRangeSubEpressionForCRM(string columnName)
        {
            var Ojakie = columnName.Substring(4);

            return string.Format("CASE CrK_Cykl WHEN 0 THEN CrK_{0} ELSE IsNull((SELECT TOP 1 cc.CRC_{0} FROM cdn.CrmKontaktyCykl cc " +
                                 "WHERE cc.CRC_CRKId = CRK_CRKId AND cc.CRC_Aktywny = 1 AND cc.CRC_Bufor = 1 ORDER BY cc.CRC_TerminOd), CrK_{0}) END ",
                Ojakie);
        }

        #endregion
        /// <summary>
        /// CrmTerminOd - sprawdza czy Crm kontakty posiadaja cykle, i jezeli tak to pobiera termin od z cyklu a nie z kontaktu
        /// </summary>
        public static string CrmTerminOd
        {
            get { return CrmDateRangeColumnEpression("TerminOd"); }
        }

        /// <summary>
        /// CrmTerminDo - sprawdza czy Crm kontakty posiadaja cykle, i jezeli tak to pobiera termin do z cyklu a nie z kontaktu
        /// </summary>
        public static string CrmTerminDo
        {
            get { return CrmDateRangeColumnEpression("TerminDo"); }
        }

        /// <summary>
        /// A null CrC_CrCId means no cycle row was joined, so the contact's own date is used.
        /// Otherwise the cycle's date is used. This requires the F join and the CrC_CrCId field to
        /// be present.
        /// </summary>
        private static string CrmDateRangeColumnEpression(string columnName)
        {
            return string.Format("CASE WHEN CrC_CrCId IS NULL THEN {0} ELSE {1} END", DateRangeColumnEpression("CrK_" + columnName), DateRangeColumnEpression("CrC_" + columnName));
        }

        public static string DataDok
        {
            // Formatted document date and time.
            get { return SqlExpressions.SqlFormatDateAndTime("CrK_DataDok"); }
        }

        public static string Priorytet
        {
            get
            {
                // Only tasks show a priority label, and contacts show an empty string.
                return string.Format("CASE CrK_Zadanie WHEN 1 THEN {0} ELSE '' END", LogistykaOpisy.SqlPriorytet("CrK_Priorytet"));
            }
        }

        public static string AutomatycznePrzypomnienia
        {
            get
            {
                // Shows 'Tak' when the contact's own flag is 1, or else when
                // CrK_AutomatycznePrzypomnieniaOpe is 1. Otherwise it shows 'Nie'.
                return "CASE CrK_AutomatycznePrzypomnienia \r\n                            WHEN 1 THEN 'Tak' \r\n                            ELSE \r\n                               CASE CrK_AutomatycznePrzypomnieniaOpe WHEN 1 THEN 'Tak' ELSE  'Nie' END \r\n                            END";
            }
        }
    }
}
