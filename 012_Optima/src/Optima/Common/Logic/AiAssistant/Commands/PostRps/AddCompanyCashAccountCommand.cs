/*
 * Creates a company bank account record from two inputs, a symbol and an account number, but only
 * when the bank can be found from that number. ExecuteCore marks the result invalid first, and
 * then returns early if either input key is missing, null or renders as an empty string. It then
 * opens a session and asks GetBankByNRB for the bank. Only when a bank comes back does it add the
 * record, save it and mark the result valid. GetBankByNRB normalises the number, cuts out a
 * fixed-length part and looks up the bank id by that part through a parameterised query.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using Optima.Common;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.AiAssistant;
    using Optima.Common.Logic.DataReaders;
    using SmartAssembly.Attributes;
    using System.Collections.Generic;

    /// <summary>
    /// Komenda umożliwia dodawanie nowego rachunku bankowego
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddCompanyCashAccount)]
    [DoNotPruneType, DoNotPrune]
    class AddCompanyCashAccountCommand : PostRpsCommand<AddCompanyCashAccountResult> {
        public override IReadOnlyCollection<ProcedureId> AssociatedProcedureIds => new[] { ProcedureId.CompanyCashAccount };

        public override IReadOnlyCollection<Optima.Common.Licensing.License> AssociatedLicenses => new[] { Optima.Common.Licensing.License.FLEX_MODULE_WYPLATY, Optima.Common.Licensing.License.FLEX_MODULE_WYPLATY_PRO };

        private static bool parameterExists(IDictionary<string, object> data, string key) {
            return data.ContainsKey(key) && data[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> data, AddCompanyCashAccountResult result) {
            // Invalid is the default, so every early return below reports failure without further
            // work.
            result.SetValid(false);

            if (!parameterExists(data, "symbol_rachunku"))
                return;

            var symbolRachunku = data["symbol_rachunku"].ToString();
            if (string.IsNullOrEmpty(symbolRachunku))
                return;

            if (!parameterExists(data, "numer_rachunku"))
                return;

            var numerRachunku = data["numer_rachunku"].ToString();
            if (string.IsNullOrEmpty(numerRachunku))
                return;

            using (var session = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass) {

                var bnkService = GetBankByNRB(numerRachunku, session);
                if (bnkService != null) {

                    var piraf = (OP_KASBOLib.IRachunek)(((CDNBase.ICollection)session.CreateObject("CDN.Rachunki", null)).AddNew(null));

                    piraf.Symbol = symbolRachunku;
                    // Akronim and Nazwa both take the symbol, so all three fields hold the same
                    // text.
                    piraf.Akronim = piraf.Nazwa = piraf.Symbol;
                    piraf.Typ = 2;
                    piraf.Bank = (CDNHeal.IBank)bnkService;
                    piraf.RachunekNr = numerRachunku;

                    // The save comes before SetValid(true), so an exception while saving leaves
                    // the result invalid.
                    session.Save();

                    result.SetValid(true);
                    // The result echoes the values read back from the saved object rather than the
                    // raw inputs.
                    result.symbol_rachunku = piraf.Symbol;
                    result.numer_rachunku = piraf.RachunekNr;
                }
            }
        }

        private OP_KASBOLib.Bank GetBankByNRB(string numerRachunku, CDNBase.AdoSessionClass session) {
            // Dashes and spaces are stripped first, so "PL61 1090-1014" and "PL6110901014" yield
            // the same digits to cut from.
            var nrbnumer = numerRachunku.Replace("-", "").Replace(" ", "");
            string bnaNumer = "";
            // The 28-character form is cut at offset 4 and the 26-character form at offset 2, so
            // the two extra leading characters of the longer form are skipped. Any other length
            // leaves bnaNumer unchanged from its initial value.
            if (nrbnumer.Length == 28) {
                bnaNumer = nrbnumer.Sub(4, 8);
            } else if (nrbnumer.Length == 26) {
                bnaNumer = nrbnumer.Sub(2, 8);
            }

            var listaBanko = new BankListDataReader(this.Context);

            var secondParameter = new System.Data.SqlClient.SqlParameter("@NRB", System.Data.SqlDbType.NVarChar) { Value = bnaNumer };
            var val = ((IDataReaderQueryResult)listaBanko.Select("BNa_BNaId")
                 .FromDefaultSource()
                 .Where("BNa_Numer = @NRB")).GetSqlInt(secondParameter);

            // Only a positive id counts as a match. Otherwise the method returns null and no
            // account is created.
            if (val > 0) {
                return (OP_KASBOLib.Bank)session.CreateObject("CDN.Banki", string.Format("BNa_BNaId = {0}", val));
            }
            return null;
        }
    }
}
