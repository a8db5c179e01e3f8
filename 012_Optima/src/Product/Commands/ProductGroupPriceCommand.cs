/*
 * Sets the default price number on every product in a product group named by the assistant's
 * grupa_towarowa and cena arguments. ExecuteCore checks both arguments. It then resolves the price
 * name to a DfC_Lp number and the group code to a TWG_GIDNumer, both through partial LIKE matches.
 * Next it lists the products through CDN.TwrInSubTwG and saves each one in its own session. A
 * missing argument or a zero lookup result disables the result; otherwise the result is enabled
 * only if at least one product was saved.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.ApiIntegration;
using SmartAssembly.Attributes;
using Optima.Common.Logic.AiAssistant;
using AiAssistantCommands;
using CommandAttributes;
using CdnDefPricesReaders;
using ProductGroupModel;

namespace Product.Commands
{
    /// <summary>
    /// Ustawia cenę podstawową dla wszystkich towarów o wskazanej grupie (grupa towarowa i cena)
    /// </summary>
    [DoNotPrune, DoNotPruneType]
    [AiAssistantCommand(AiAssistantCommandType.ItemGroupSetDefaultPrice)]
    internal class ProductGroupPriceCommand : LicensedCommandBase<ProductGroupParameters>
    {
        /// <summary>
        /// Zwraca kody procedur wywoływanych przez procedure
        /// </summary>
        /// <returns>procedury wywoływane przez procedure</returns>
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => [ProcedureId.AiItemGroupSetDefaultPrice];

        /// <summary>
        /// True only when the key exists and its value is not null, so an empty string still passes
        /// and flows into the LIKE lookups below.
        /// </summary>
        private static bool CheckArgument(IDictionary<string, object> args, string name) => args.ContainsKey(name) && args[name] != null;

        protected override void ExecuteCore(IDictionary<string, object> args, ProductGroupParameters result)
        {
            if (CheckArgument(args, "grupa_towarowa") == false)
            {
                result.IsEnabled(false);
                return;
            }

            if (CheckArgument(args, "cena") == false)
            {
                result.IsEnabled(false);
                return;
            }

            string grupa = args["grupa_towarowa"].ToString();
            string cenaNazwa = args["cena"].ToString();

            // Group and price name are copied to the result before any lookup, so they are set
            // even when a later step disables it.
            result.Grupa = grupa;
            result.SetItemName(cenaNazwa);

            // A partial match on the name: a cena of 'hurt' matches any price definition whose
            // DFC_Nazwa contains 'hurt'.
            var ceny = new CdnDefPricesDataReader(Context)
                .Select("DfC_Lp")
                .FromDefaultSource()
                .Where("DFC_Nazwa LIKE '%'+ @Name +'%'")
                .GetSqlInt(new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = cenaNazwa });

            // A price number of 0 is treated as no matching price definition.
            if (ceny == 0)
            {
                result.IsEnabled(false);
                return;
            }

            // The group is also found by a partial LIKE on TWG_Kod, not by an exact code match.
            var grupaOgolna = new Optima.Common.Logic.DataReaders.Handel.TwGListaDataReader(Context)
                .Select("TWG_GIDNumer")
                .FromDefaultSource()
                .Where("TWG_Kod LIKE '%'+ @Name +'%'")
                .GetSqlInt(new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = grupa });

            if (grupaOgolna == 0)
            {
                result.IsEnabled(false);
                return;
            }

            // The group number is inserted into the SQL text as an int; only products with
            // Twr_GIDTyp 16 are joined.
            var towary = new Optima.Common.Logic.DataReaders.Handel.ZasListaDataReader(Context)
                .Select("Twr_TwrId")
                .FromDefaultSource()
                .Join($"(SELECT TwrID FROM CDN.TwrInSubTwG('{grupaOgolna}', 1)) As GR ON GR.TwrID = Twr_GidNumer AND Twr_GIDTyp = 16")
                .GetSqlDataTable();

            bool ok = false;
            foreach (System.Data.DataRow row in towary.Rows)
            {
                // Each product gets its own session and Save, so products saved before an
                // exception stay saved.
                using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
                {
                    var towar = (CDNTwrb1.ITowar)session.CreateObject("CDN.Towary", $"Twr_TwrId={row["Twr_TwrId"]}");
                    // Only NumerCeny is changed on the loaded product before it is saved.
                    towar.NumerCeny = ceny;
                    session.Save();
                    ok = true;
                }
            }

            // ok stays false when the group has no products, so an empty group disables the
            // result.
            result.IsEnabled(ok);
        }
    }
}
