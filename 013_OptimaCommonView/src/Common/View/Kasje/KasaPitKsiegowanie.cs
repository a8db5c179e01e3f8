/*
 * Posts KasaPit cash entries as turnover documents. It reads each entry's number from its linked
 * VAT header or additional-register header. It narrows the user's selection so that parents drop
 * out when their children are also selected. It also narrows the base list of identifiers to
 * entries that have a parent.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Common.View.Kasje
{
    internal class KasaPitKsiegowanie : KsiegowanieDokumentowBase
    {
        public KasaPitKsiegowanie()
        {
            this.UstawTypDokumentu(KsiegujHelper.TypDokumentu.Obrot);
        }

        /// <summary>
        /// Uses the VAT header's document number when there is one, and otherwise the additional
        /// register's full number.
        /// </summary>
        protected override string SqlNumerDokumentu(int id)
        {
            // łączone wpłaty do KW powinny być handlowe wg VaN_Dokuemnt
            var query = string.Format(@"select IsNull(VaN_Dokument, EDN_NumerPelny) as NumerDokumentu from cdn.KasaPit left outer join cdn.vatnag on (KPt_VaNId = VaN_VaNID) left outer join cdn.EwidDodNag on (KPt_EdNId = EDN_EDNID) where KPt_KptId = {0}", id);
            return Optima.Common.Logic.OptimaContext.Instance.Data.SqlUtils.GetSqlString(query, false);
        }
        protected override bool MozliwoscKsieguj()
        {
            return true;
        }

        protected override void UstawZaznaczoneDokumenty(IList<int> kptIds)
        {
            string ids = string.Join(",", kptIds);
            // Drops any selected id that is the parent of another selected row; for example,
            // selecting parent 5 and its child 7 leaves only 7.
            string sql1 = "select KPt_KPtId from cdn.KasaPit where KPt_KPtId not in (select KPt_ParentId from cdn.KasaPit where KPt_ParentId is not null and KPt_KPtId in (" + ids + ")) and KPt_KPtId in (" + ids + ")";

            this.UstawDokumentyDoKsiegowania(OptimaContext.Instance.Data.SqlUtils.GetSqlList(sql1, false).Select(o => (int)o).ToList());
        }

        protected override IList<int> PobierzIdentyfikatoryDokumentow()
        {
            IList<int> result = base.PobierzIdentyfikatoryDokumentow();
            // Keeps only the base ids whose entry has a non-null parent, so top-level entries are
            // not returned.
            string sqlString = $"select KPt_KPtId from [CDN].[KasaPit] where KPt_ParentId is not null and Kpt_KPtId In({string.Join(",", result)})";
            return OptimaContext.Instance.Data.SqlUtils.GetSqlList(sqlString, false).Select(o => (int)o).ToList();
        }
    }
}
