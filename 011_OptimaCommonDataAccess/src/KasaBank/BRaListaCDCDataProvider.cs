/*
 * Lists active bank accounts from CDN.BnkRachunki joined to their bank in CDN.BnkNazwy. An account
 * is kept only when the bank's format or split-payment format has CDC variant CDCPLIv55. The
 * constructor registers the listed columns plus two computed columns, exprTyp and exprWaluta. The
 * From, MandatoryFilter and sorting overrides then shape the query around them.
 */
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Helper;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.KasaBank
{
    public class BRaListaCDCDataProvider : ListDataProviderBase
    {
        private readonly string[] sortByFields;

        public BRaListaCDCDataProvider(IDataContext dataContext) : base(dataContext)
        {

            sortByFields = new string[] { "BRa_Akronim" };
            KeyField = "BRa_BRaID";
            AddFields("BRa_Akronim", "BRa_Symbol", "BRa_Nazwa", "BRa_RachunekNr", "BRa_Typ", "BRa_Nieaktywny", "BRa_Waluta", "BRa_MagazynWalut");

            // The CASE maps the three TypRachunkuKB integer values to their ToName text, quoted
            // with ToSql. It has no ELSE branch, so any other BRa_Typ value yields NULL.
            AddExpression("CASE BRa_Typ " +
                                    string.Concat("WHEN ", (int)TypRachunkuKB.Bankowy, " THEN ", TypRachunkuKB.Bankowy.ToName().ToSql(), " ") +
                                    string.Concat("WHEN ", (int)TypRachunkuKB.OszczednoscioweKP, " THEN ", TypRachunkuKB.OszczednoscioweKP.ToName().ToSql(), " ") +
                                    string.Concat("WHEN ", (int)TypRachunkuKB.OszczednoscioweKW, " THEN ", TypRachunkuKB.OszczednoscioweKW.ToName().ToSql(), " ") +
                                    "END", "exprTyp");
            // An empty BRa_Waluta falls back to the system currency symbol. That symbol is read
            // here in the constructor and embedded as a literal.
            AddExpression("CASE WHEN BRa_Waluta<>'' THEN BRa_Waluta ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "exprWaluta");
        }
        #region Protected properties - Właściwości zabezpieczone

        protected override string From
        {
            get
            {
                // The INNER JOIN drops accounts whose BRa_BNaID matches no bank. The alias B is
                // what the mandatory filter's subqueries refer to.
                return "CDN.BnkRachunki A INNER JOIN cdn.BnkNazwy B ON B.BNa_BNaID = A.BRa_BNaID";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // Each scalar subquery looks up BFN_CDCWariant for one of the bank's two format
                // ids. The closing parenthesis comes at the end of the second string, so
                // BRa_Nieaktywny = 0 applies to both alternatives. A subquery that finds no row
                // yields NULL and fails its comparison.
                return string.Format("BRa_Nieaktywny = 0 AND ((SELECT BFN_CDCWariant FROM cdn.BnkFormatyNag WHERE BFN_BFNId = B.BNa_Format) = {0} ", (int)CDCVariant.CDCPLIv55)
                    + string.Format("OR (SELECT BFN_CDCWariant FROM cdn.BnkFormatyNag WHERE BFN_BFNId = B.BNa_FormatSplitPay) = {0})", (int)CDCVariant.CDCPLIv55);
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("BRa_Symbol");
            fields.AddIfNotContains("BRa_MagazynWalut");
            fields.AddIfNotContains("BRa_Nieaktywny");
        }

        protected override string[] DefaultSorting
        {
            get { return sortByFields; }
        }
        #endregion
    }
}
