/*
 * Handles an assistant command that fiscalizes an existing document given by its number. It looks
 * the number up through GetPaDocumentIdByNumber, then GetInvoiceIdByNumber. For the found id, it
 * reads TrN_Fiskalna and checks for lines with zero net and gross values. Only when neither check
 * blocks it does it hand the session login to Fiskalizacja_DOTNET and call raw_Fiskalizuj with the
 * id. Each blocking case disables the result and returns. ReceiptPrintResult carries the requested
 * document number to the success message.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using AiAssistantCommands;
using AiAssistantParameters;
using Sales.Integration;
using ReceiptPrintCommands;
using ReceiptPrintResults;
using System;
using Optima.Common.Logic.DrukarkaFiskalna;

namespace ReceiptPrintCommands
{
    [CommandAttributes.AiAssistantCommand(Optima.Common.Logic.AiAssistant.AiAssistantCommandType.PrintReceipt)]
    [SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotPrune]
    /// <summary>
    /// Obsługuje komendę fiskalizacji (wydruku paragonu) istniejącego dokumentu.
    /// </summary>
    internal class PrintReceiptHandler : LicensedCommandBase<ReceiptPrintResult>
    {
        /// <summary>
        /// Returns two procedures, PosRegisterSale and LogicFormless, where the other commands
        /// return one.
        /// </summary>
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new List<ProcedureId>
            {
                ProcedureId.PosRegisterSale,
                ProcedureId.LogicFormless
            };
        }

        private static bool VerifyParameters(IDictionary<string, object> dict, string prmName)
        {
            return dict.ContainsKey(prmName) && dict[prmName] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> inputParameters, ReceiptPrintResult returnParameters)
        {
            if (!VerifyParameters(inputParameters, "dokument_numer"))
            {
                returnParameters.IsEnabled(false);
                return;
            }
            string dokumentNumer = inputParameters["dokument_numer"].ToString();
            returnParameters.SetDocumentNumber(dokumentNumer);

            SalesDataAccess commonFunctions = new SalesDataAccess(Context);

            // The invoice lookup runs only when this yields 0, so a number found by both lookups
            // resolves to this first one.
            int idPar = commonFunctions.GetPaDocumentIdByNumber(dokumentNumer);
            if (idPar == 0)
                idPar = commonFunctions.GetInvoiceIdByNumber(dokumentNumer);

            if (idPar == 0)
            {
                returnParameters.IsEnabled(false);
                return;
            }

            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // Both queries run before either value is checked; each builds its SQL text by
                // appending the integer id.
                int fiskalna = Convert.ToInt32(Context.Data.SqlUtils.GetSqlScalar(
                    "select TrN_Fiskalna from cdn.TraNag where TrN_TrNId = " + idPar, false));
                // Yields 1 if any line of the document has net and gross both 0 and TrE_Kaucja
                // other than 2, else 0. A zero-value line whose TrE_Kaucja is 2 does not count.
                int zeroValues = Convert.ToInt32(Context.Data.SqlUtils.GetSqlScalar(
                    "if exists(select * from cdn.traelem where TrE_WartoscNetto = 0 and TrE_WartoscBrutto = 0 and TrE_Kaucja != 2 and TrE_TrNId ="
                    + idPar + ") select 1 else select 0", false));

                // Both checks give the same disabled result, so the caller cannot tell which one
                // stopped the command.
                if (zeroValues == 1)
                {
                    returnParameters.IsEnabled(false);
                    return;
                }
                if (fiskalna == 1)
                {
                    returnParameters.IsEnabled(false);
                    return;
                }

                CDNBase.ILogin login = session.Login;
                // put_Login hands over this session's login before raw_Fiskalizuj is called with
                // the document id.
                Fiskalizacja_DOTNET fisk = new Fiskalizacja_DOTNET();
                fisk.put_Login(login);
                fisk.raw_Fiskalizuj(idPar);
                // Keeps the session, whose Login was passed on, reachable until fiscalization has
                // returned.
                GC.KeepAlive(session);
                returnParameters.IsEnabled(true);
            }
        }
    }
}

namespace ReceiptPrintResults
{
    /// <summary>
    /// Holds only the document number, which is the caller's text rather than a value read back
    /// from the database.
    /// </summary>
    internal class ReceiptPrintResult : FormattedCommandResult
    {
        private string dokument_numer;

        public string GetDocumentNumber()
        {
            return dokument_numer;
        }

        public void SetDocumentNumber(string value)
        {
            dokument_numer = value;
        }

        protected override object[] SuccessArguments()
        {
            return new object[1] { GetDocumentNumber() };
        }
    }
}
