/*
 * Creates a company bank account from a payload holding a symbol and an account number, under the
 * cash-bank licenses and the bank accounts procedure. ExecuteCore checks both values and opens an
 * Optima session. It then asks CzytajBank for an existing bank whose number matches the bank code
 * cut from the account number. Only when that bank exists is a new account added, linked to it,
 * saved and echoed back in the result; otherwise nothing is written and the result stays disabled.
 */
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using SmartAssembly.Attributes;
using CommandAttributes;
using AiAssistantCommands;
using CompanyCashAccountResults;
using KasaBankBnaReaders;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CompanyCashAccount
{
    /// <summary>
    /// Tworzenie rachunku bankowego
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddCompanyCashAccount)]
    [DoNotPrune]
    [DoNotPruneType]
    class AddCompanyCashAccountCommand : LicensedCommandBase<CashAccountResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { ProcedureId.BankAccounts };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new License[]{
                License.CashBankPlus, License.CashBank
            };
        }
        /// <summary>
        /// True when the key exists and its value is not null. An empty string still passes here
        /// and is rejected by the caller after ToString.
        /// </summary>
        private static bool HasValidIdentifier(IDictionary<string, object> payload, string name)
        {
            return payload.ContainsKey(name) && payload[name] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> payload, CashAccountResult result)
        {

            // The result is marked as failed up front, so every early return below reports failure
            // without further work.
            result.IsEnabled(false);

            if (!HasValidIdentifier(payload, "symbol_rachunku"))
            {
                return;
            }

            var symbolRachunku = payload["symbol_rachunku"].ToString();
            if (string.IsNullOrEmpty(symbolRachunku))
            {
                return;
            }

            if (!HasValidIdentifier(payload, "numer_rachunku"))
            {
                return;
            }

            var numerRachunku = payload["numer_rachunku"].ToString();
            if (string.IsNullOrEmpty(numerRachunku))
            {
                return;
            }
            
            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {

                var bank = CzytajBank(numerRachunku, session);
                // With no matching bank the method falls through: no account is created and the
                // result stays disabled.
                if (bank != null)
                {
                    var rachunek = ((CDNBase.ICollection)session.CreateObject("CDN.Rachunki", null)).AddNew(null) as OP_KASBOLib.IRachunek;
                    rachunek.Symbol = symbolRachunku;
                    // Acronym and name both copy the symbol, so all three fields carry the same
                    // text.
                    rachunek.Akronim = rachunek.Nazwa = rachunek.Symbol;
                    rachunek.Typ = 2;
                    rachunek.Bank = (CDNHeal.IBank)bank;
                    rachunek.RachunekNr = numerRachunku;

                    session.Save();

                    result.IsEnabled(true);
                    result.symbol_rachunku = rachunek.Symbol;
                    result.numer_rachunku = rachunek.RachunekNr;
                }
    
            }

        }
        /// <summary>
        /// Sprawdza czy istnieje już bank o wprowadzonym numerze NRB
        /// </summary>
        /// <param name="rachunekNr">Wprowadzony numer rachunku</param>
        /// <param name="session">Sesja do optimy</param>
        /// <returns>Zwraca null gdy bank nie istnieje i nie udało się go wyszukać</returns>
        private OP_KASBOLib.Bank CzytajBank(string rachunekNr, CDNBase.AdoSessionClass session)
        {
            // Dashes and spaces are stripped, so a number typed in groups is measured by its
            // remaining characters alone.
            var cleanAccountNumber = rachunekNr
                        .Replace("-", "")
                        .Replace(" ", "");

            string bankCode = "";

            // A 28-character number is cut with Sub(4, 8) and a 26-character one with Sub(2, 8),
            // which starts two characters further in for the longer form. Any other length leaves
            // bankCode empty.
            if (cleanAccountNumber.Length == 28)
            {
                bankCode = cleanAccountNumber.Sub(4, 8);
            }
            else if (cleanAccountNumber.Length == 26)
            {
                bankCode = cleanAccountNumber.Sub(2, 8);
            }

            var query = new KasaBankBnaDataReader(Context); 
            var dataReaderResult = query.Select("BNa_BNaId").FromDefaultSource().Where("BNa_Numer = @NRB");

            var result = dataReaderResult.GetSqlInt(new SqlParameter("@NRB", System.Data.SqlDbType.NVarChar)
            {
                Value = bankCode
            });

            // A positive id means a bank row exists. The object is then loaded by the same number,
            // with single quotes doubled because the filter is built as SQL text.
            if (result > 0)
            {
                return session.CreateObject("CDN.Banki", $"BNa_Numer = '{bankCode.Replace("'", "''")}'") as OP_KASBOLib.Bank;
            }
            else
            {
                return null;
            }
        }
    }

}
