/*
 * Builds the list of CDN.BnkRozKwoty rows that have a non-zero system exchange-rate difference,
 * left-joined to CDN.Zaklady for Zak_Symbol. The constructor sets the key, the default sort and
 * the columns. It also splices the current license and operator settings into two
 * cdn.NumerDokumentuRozliczenia expressions, so those values are read once per provider instance.
 * The From, MandatoryFilter, DefaultSorting and UpdateRequiredFields overrides supply the table
 * source, the filter, the order and the fields that must always be loaded.
 */
using System.Collections.Generic;
using CDNBase;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.ProviderResources;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.Licensing;

namespace Optima.Common.DataAccess.KasaBank
{
    public class RozKursListaDataProvider : ListDataProviderBase
    {
        
        private readonly string[] _defaultSorting;

        public RozKursListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // BRK_BRKID follows the full number, so rows that share a number still sort in a
            // stable order.
            _defaultSorting = new[] { "BRK_NumerPelny", "BRK_BRKID" };

            KeyField = "BRK_BRKID";

            // te pola są używane do budowania wyświetlania
            AddFields(new[]
                      {
                              "BRK_NumerPelny", "BRK_NumerString", "BRK_NumerNr", "BRK_LNumer","BRK_PNumer","BRK_DataDok","BRK_RoznicaKursowaSys","BRK_DekID",
                              "BRK_KPRID", "BRK_RycID", "BRK_LBRaID", "BRK_PBRaID", "BRK_LPodTyp", "BRK_PPodTyp","BRK_LDokTyp","BRK_LDokID","BRK_PDokTyp","BRK_PDokID",
                              "BRK_LWynagrodzenie", "BRK_PWynagrodzenie", "BRK_PreDekId", "Zak_Symbol"
                      });

            // The license flag becomes 0 or 1. Together with the operator's block settings and
            // operator ID, it is written as a literal into the SQL below.
            var zpi = Context.LicenseManager.HasLicense(License.CDNHeal) ? 1 : 0;
            var bp = Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaPlac;
            // When BlokadaPlac is 0, the BlokadaDanychPlacowych setting is used instead; a
            // non-zero BlokadaPlac takes precedence.
            if (bp==0)
                bp = Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowych;
            var tow = Context.OptimaAccess.LoginInfo.OperatorParam.BlokadaTylkoWynagrodzen;
            var oper = Context.LoginData.Login.OperatorID;
            // Both columns call the same function and differ only in the last argument: 1 gives
            // DokumentRozliczany and 2 gives DokumentRozliczajacy.
            AddExpression("cdn.NumerDokumentuRozliczenia(" + zpi + ", " + bp + ", " + tow + ", " + oper + ", " + "BRK_BRKID" + ", 1)", "DokumentRozliczany");
            AddExpression("cdn.NumerDokumentuRozliczenia(" + zpi + ", " + bp + ", " + tow + ", " + oper + ", " + "BRK_BRKID" + ", 2)", "DokumentRozliczajacy");

            // BRK_PRED is an empty string when BRK_PreDekId is NULL, and otherwise the yesU
            // resource text rendered as an SQL literal.
            AddExpression("CASE WHEN BRK_PreDekId IS NULL THEN '' ELSE " + ProviderResources.AllItemDataProviderResources.yesU.ToSql() + " END", "BRK_PRED");

        }

        protected override string From
        {
            // The left join keeps rows whose BRK_ZakID has no matching Zak_ZakID; for those rows
            // Zak_Symbol is NULL.
            get { return "CDN.BnkRozKwoty A LEFT OUTER JOIN CDN.Zaklady B ON A.BRK_ZakID = B.Zak_ZakID "; }
        }


        protected override string MandatoryFilter
        {
				get
				{
						// Rows whose BRK_RoznicaKursowaSys is exactly 0 never appear in the list.
						return "BRK_RoznicaKursowaSys<>0";
				}
        }

        protected override string[] DefaultSorting => _defaultSorting;


        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // These fields are added on top of the base requirements, whether or not the caller
            // requested them.
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("BRK_DekID");
            fields.AddIfNotContains("BRK_NumerPelny");
            fields.AddIfNotContains("BRK_NumerString");
            fields.AddIfNotContains("BRK_LNumer");
            fields.AddIfNotContains("BRK_PNumer");
            fields.AddIfNotContains("BRK_KPRID");
            fields.AddIfNotContains("BRK_LBRaID");
            fields.AddIfNotContains("BRK_PBRaID");
            fields.AddIfNotContains("BRK_LPodTyp");
            fields.AddIfNotContains("BRK_PPodTyp");
            fields.AddIfNotContains("BRK_LDokTyp");
            fields.AddIfNotContains("BRK_LDokID");
            fields.AddIfNotContains("BRK_PDokTyp");
            fields.AddIfNotContains("BRK_PDokID");
            fields.AddIfNotContains("BRK_LWynagrodzenie");
            fields.AddIfNotContains("BRK_PWynagrodzenie");
            fields.AddIfNotContains("BRK_DekID");
            fields.AddIfNotContains("BRK_KPRID");
            fields.AddIfNotContains("BRK_PreDekId");
            fields.AddIfNotContains("BRK_RycID");
        }
    }


}
