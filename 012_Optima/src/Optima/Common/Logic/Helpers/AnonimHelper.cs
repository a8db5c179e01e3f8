/*
 * For sets of selected record ids from several modules, reports whether any linked contractor has
 * a nonzero anonymization number. Each method builds a query that left-joins CDN.Kontrahenci once
 * per party column, sums Knt_LpAnonimizacji with NULL counted as 0, runs it through
 * context.Data.SqlUtils.GetSqlInt and returns true when the sum is positive. The object-array
 * variant first inspects its ids to decide whether to query at all.
 */
using Optima.Common.Helpers;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;

namespace Optima.Common.Logic.Helpers
{
    [Localizable(false)]
    public class AnonimHelper
    {
        /// <summary>
        /// Set once by the constructor; every check runs its query through this context's SqlUtils.
        /// </summary>
        private readonly OptimaContext context;

        public AnonimHelper(OptimaContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Funkcja służy do sprawdzenia czy na zaznaczonch dokumentachMAG występują zanonimizowane kontrahenci
        /// Tylko wtedy dezaktywny jest przycisk kopiowania do schowka
        /// </summary>
        public bool AnonimNaDokumentachHaMag(int[] ids)
        {
            // Joins the three party columns of each document (entity, second entity, payer). One
            // anonymized party on any selected document is enough: for ids {5,7}, if document 7's
            // payer has Lp 3, the sum is 3 and the result is true. Parties with no matching
            // contractor give NULL, which IsNull turns into 0.
            string query = $@"SELECT (SUM(IsNull(A.Knt_LpAnonimizacji, 0)) + SUM(IsNull(B.Knt_LpAnonimizacji, 0)) + SUM(IsNull(C.Knt_LpAnonimizacji, 0))) AS JestAnonim 
                    FROM CDN.TraNag
                    LEFT OUTER JOIN CDN.Kontrahenci A ON TrN_PodID = A.Knt_KntId AND TrN_PodmiotTyp = A.Knt_PodmiotTyp
                    LEFT OUTER JOIN CDN.Kontrahenci B ON TrN_PodZalId = B.Knt_KntID AND TrN_PodmiotZalTyp = B.Knt_PodmiotTyp
                    LEFT OUTER JOIN CDN.Kontrahenci C ON TrN_PlatnikID = C.Knt_KntID AND TrN_PlatnikTyp = C.Knt_PodmiotTyp
                    WHERE TrN_TrNID IN ({string.Join(",", ids)})";
            int sum = context.Data.SqlUtils.GetSqlInt(query, false, Array.Empty<SqlParameter>());
            return sum > 0;
        }

        /// <summary>
        /// Funkcja służy do sprawdzenia czy na zaznaczonych zadaniach CRM występują zanonimizowane kontrahenci
        /// Tylko wtedy dezaktywny jest przycisk kopiowania do schowka
        /// </summary>
        public bool AnonimNaZadaniachCrm(int[] ids)
        {
            // Only the contact's single party is joined, so the sum covers one contractor per CRM
            // row.
            string query = $@"SELECT (SUM(IsNull(A.Knt_LpAnonimizacji, 0))) As JestAnonim 
                    FROM cdn.CrmKontakty 
                    LEFT OUTER JOIN CDN.Kontrahenci A ON CrK_PodmiotTyp =  A.Knt_PodmiotTyp AND CrK_PodId = A.Knt_KntId
                    WHERE CrK_CrKID IN ({string.Join(",", ids)})";

            int sum = context.Data.SqlUtils.GetSqlInt(query, false, Array.Empty<SqlParameter>());
            return sum > 0;
        }

        /// <summary>
        /// Funkcja służy do sprawdzenia czy na zaznaczonych zleceniach serwisowych występują zanonimizowane kontrahenci
        /// Tylko wtedy dezaktywny jest przycisk kopiowania do schowka
        /// </summary>
        public bool AnonimNaZleceniachSrs(int[] ids)
        {
            // Checks both the order's entity and its recipient (Odbiorca) columns.
            string query = $@"SELECT (SUM(IsNull(A.Knt_LpAnonimizacji, 0)) + SUM(IsNull(B.Knt_LpAnonimizacji, 0)) ) As JestAnonim 
                    FROM cdn.SrsZlecenia 
                    LEFT OUTER JOIN CDN.Kontrahenci A ON SrZ_PodmiotTyp = A.Knt_PodmiotTyp AND SrZ_PodmiotId = A.Knt_KntId
                    LEFT OUTER JOIN CDN.Kontrahenci B ON SrZ_OdbiorcaTyp = B.Knt_PodmiotTyp AND SrZ_OdbId = B.Knt_KntId
                    WHERE SrZ_SrZID IN ({string.Join(",", ids)})";

            int sum = context.Data.SqlUtils.GetSqlInt(query, false, Array.Empty<SqlParameter>());
            return sum > 0;
        }

        /// <summary>
        /// Funkcja służy do sprawdzenia czy na zaznaczonych wzorcach zleceń serwisowych występują zanonimizowane kontrahenci
        /// Tylko wtedy dezaktywny jest przycisk kopiowania do schowka
        /// </summary>
        public bool AnonimNaWzorcuZleceniaSrs(int[] ids)
        {
            // Same two-party pattern as service orders, applied to the template header table.
            string query = $@"SELECT (SUM(IsNull(A.Knt_LpAnonimizacji, 0)) + SUM(IsNull(B.Knt_LpAnonimizacji, 0)) ) As JestAnonim 
                    FROM cdn.SrsCyklNag 
                    LEFT OUTER JOIN CDN.Kontrahenci A ON SrW_PodmiotTyp = A.Knt_PodmiotTyp AND SrW_PodmiotId = A.Knt_KntId
                    LEFT OUTER JOIN CDN.Kontrahenci B ON SrW_OdbiorcaTyp = B.Knt_PodmiotTyp AND SrW_OdbId = B.Knt_KntId
                    WHERE SrW_SrWID IN ({string.Join(",", ids)})";
            int sum = context.Data.SqlUtils.GetSqlInt(query, false, Array.Empty<SqlParameter>());
            return sum > 0;
        }

        /// <summary>
        /// Accepts ids as TypAndId or TypAndIdAndAtrID objects; returns false for null or empty
        /// input without querying.
        /// </summary>
        public bool AnonimNaDokumentachObd(object[] ids)
        {
            if (ids == null)
                return false;

            if (ids.Length == 0)
                return false;

            // If the first element is neither known type, idsList stays empty and the check below
            // returns false.
            bool ksiegiRachunkowe = false;
            string idsList = string.Empty;
            var idObj = ids[0];

            // Only the first element decides both the type flag and which conversion is used for
            // the whole array.
            if (idObj is TypAndId)
            {
                // A Typ of 2 sets ksiegiRachunkowe, which makes the method return false before any
                // query is built.
                ksiegiRachunkowe = (idObj as TypAndId).Typ == 2;
                idsList = ids.ToListOfId<string, TypAndId>();
            }

            if (idObj is TypAndIdAndAtrID)
            {
                ksiegiRachunkowe = (idObj as TypAndIdAndAtrID).Typ == 2;
                idsList = ids.ToListOfId<string, TypAndIdAndAtrID>();
            }

            if (ksiegiRachunkowe)
                return false;

            // Guards against an empty conversion result so no query with an empty IN list is run.
            if (idsList.IsNullOrEmpty())
                return false;

            // Parties come from the DokPodmioty link table, filtered by its document id column
            // DoP_DoNID.
            string query = $@"SELECT ( SUM(IsNull(A.Knt_LpAnonimizacji, 0)) ) As JestAnonim 
                    FROM cdn.DokPodmioty
                    LEFT OUTER JOIN CDN.Kontrahenci A ON DoP_PodmiotTyp = A.Knt_PodmiotTyp AND DoP_PodmiotID = A.Knt_KntId
                    WHERE DoP_DoNID IN ({idsList})";
            return context.Data.SqlUtils.GetSqlInt(query, ksiegiRachunkowe, Array.Empty<SqlParameter>()) > 0;
        }
    }
}
