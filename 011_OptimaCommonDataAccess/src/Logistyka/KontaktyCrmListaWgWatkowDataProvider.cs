/*
 * Lists CRM contacts ordered by thread. CrmKontakty is self-joined as C on the same CRK_WatekId,
 * and contacts with a parent are indented. Because CRK_ columns exist in both A and C, the
 * aliasing overrides send filter columns to C and selected field columns to A.
 */
using System.Text;

namespace Optima.Common.DataAccess.Logistyka
{
    public class KontaktyCrmListaWgWatkowDataProvider : KontaktyCrmDataProviderBase
    {
        public KontaktyCrmListaWgWatkowDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            AddExpression(NumerPelny, "NumerPelny");
        }

        private string NumerPelny
        {
            get
            {
                // A contact with a non-zero parent id gets three leading spaces, so replies show
                // indented under their thread. A null parent id counts as 0.
                return "CASE IsNull(CRK_ParId,0) WHEN 0 THEN CRK_NumerPelny ELSE SPACE(3) + CRK_NumerPelny END";
            }
        }

        protected override string From
        {
            get
            {
                // Resets to the plain date expressions on every read, before the cycle check
                // below.
                AddTerminOdDoColumns(false);

                var from = new StringBuilder("CDN.CrmKontakty A")
                                .Append(" LEFT OUTER JOIN CDN.PodmiotyView B ON A.CRK_PodID=B.Pod_PodId AND A.CRK_PodmiotTyp=B.Pod_PodmiotTyp")
                                .Append(" LEFT OUTER JOIN CDN.CrmKontakty C ON A.CRK_WatekId= C.CRK_WatekId");
                if (NeedJoinCrmUczestnicy())
                {
                    from.Append(" LEFT OUTER JOIN CDN.CrmUczestnicy E ON E.CrU_CrKId = A.CrK_CrKId");
                }

                if (NeedJoinCrmKontaktyCykl())
                {
                    AddTerminOdDoColumns(true);
                    // The cycle join here does not restrict cycle rows by CRC_Bufor or
                    // CRC_Aktywny.
                    from.Append(" LEFT OUTER JOIN CDN.CrmKontaktyCykl F ON F.CrC_CrKId = A.CrK_CrKId");
                }

                return from.ToString();
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                // Keeps each thread's contacts together, ordered by contact id within the thread.
                return new[] { "CrK_WatekId", "CrK_CrKId" };
            }
        }


        protected override string ApplyFilterExpressionAliasing(string filterExpression)
        {
            // First strips any existing "C." in front of CRK_, then inserts "C." before every CRK_
            // (the lookahead matches zero width). For example, "CrK_Bufor = 1" becomes
            // "C.CrK_Bufor = 1", and "C.CRK_X" stays "C.CRK_X" instead of becoming "C.C.CRK_X".
            return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(filterExpression, "C.CRK_", "CRK_", System.Text.RegularExpressions.RegexOptions.IgnoreCase), "(?=CRK_)", "C.", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        }

        protected override string ApplyFieldsExpressionAliasing(string fieldsExpression)
        {
            // Runs after the base aliasing and rewrites every CRK_ to "A.CRK_" in upper case, so
            // "CrK_Opis" becomes "A.CRK_Opis".
            return System.Text.RegularExpressions.Regex.Replace(base.ApplyFieldsExpressionAliasing(fieldsExpression), "CRK_", "A.CRK_", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
