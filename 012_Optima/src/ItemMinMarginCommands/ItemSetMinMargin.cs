/*
 * Handles an assistant command that sets a minimum margin for an item. It reads towar_nazwa and
 * marża, rejects a margin above 99999.99 and resolves the item id through SalesDataAccess. It then
 * loads the item in a new Optima session, sets TypMinimum to 1, writes the margin into
 * MinCenaMarza and saves. Each rejection disables the result and returns before a session opens.
 * ItemMinMarginResult holds the name and the margin and passes the margin first to the success
 * message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using AiAssistantCommands;
using AiAssistantParameters;
using Sales.Integration;
using ItemMinMarginCommands;
using ItemMinMarginResults;

namespace ItemMinMarginCommands
{
    [CommandAttributes.AiAssistantCommand(Optima.Common.Logic.AiAssistant.AiAssistantCommandType.ItemSetMinMargin)]
    [SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotPrune]
    /// <summary>
    /// Obsługuje komendę ustawienia minimalnej marży dla towaru.
    /// </summary>
    internal class SetItemMinMarginHandler : LicensedCommandBase<ItemMinMarginResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new List<ProcedureId> { ProcedureId.Towary };
        }

        private static bool VerifyParameters(IDictionary<string, object> dict, string prmName)
        {
            return dict.ContainsKey(prmName) && dict[prmName] != null;
        }

        /// <summary>
        /// Wykonuje komendę i ustawia minimalną marżę dla towaru wskazanego przez nazwę.
        /// </summary>
        /// <param name="inputParameters">Parametry akcji przekazane przez użytkownika.</param>
        /// <param name="returnParameters">Zwracany obiekt z wynikiem akcji.</param>
        protected override void ExecuteCore(IDictionary<string, object> inputParameters, ItemMinMarginResult returnParameters)
        {
            if (!VerifyParameters(inputParameters, "towar_nazwa"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            // The key contains the letter ż, so the caller must send exactly "marża"; "marza"
            // fails this check.
            if (!VerifyParameters(inputParameters, "marża"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            string towarNazwa = inputParameters["towar_nazwa"].ToString();
            // The invariant culture makes "15.75" read as 15.75 on any locale; text that is not a
            // number throws here, before any lookup.
            decimal marza = Convert.ToDecimal(inputParameters["marża"], CultureInfo.InvariantCulture);

            // Stored before validation so a rejected command still reports the requested item and
            // margin.
            returnParameters.SetItemName(towarNazwa);
            returnParameters.SetMinMargin(marza);

            // Only an upper bound is applied: 99999.99 passes and 100000 disables the result. This
            // bound is far wider than the 99.99 used for a maximum discount.
            if( marza > 99999.99m )
            {
                returnParameters.IsEnabled(false);
                return;
            }

            SalesDataAccess commonFunctions = new SalesDataAccess(Context);
            int twrId = commonFunctions.GetItemIdByName(towarNazwa);

            // An id of 0 is taken to mean that no item with that name was found.
            if( twrId == 0 ) 
            {
                returnParameters.IsEnabled(false);
                return;
            }

            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                CDNTwrb1.ITowar towar = session.CreateObject("CDN.Towary", "Twr_TwrId=" + twrId) as CDNTwrb1.ITowar;

                // TypMinimum is 1 here and 2 in the maximum-discount command. Both write
                // MinCenaMarza, so the last one run decides both fields.
                towar.TypMinimum = 1;
                towar.MinCenaMarza = marza;

                session.Save();

                // The name reported on success comes from the saved item, not from the input.
                returnParameters.SetItemName(towar.Nazwa);
                returnParameters.SetMinMargin(marza);
                returnParameters.IsEnabled(true);
            }
        }
    }
}

namespace ItemMinMarginResults
{
    internal class ItemMinMarginResult : FormattedCommandResult
    {
        private string towar_nazwa;
        private decimal marza;

        /// <summary>Parametr: towar_nazwa</summary>
        public string GetItemName()
        {
            return towar_nazwa;
        }

        public void SetItemName(string value)
        {
            towar_nazwa = value;
        }

        /// <summary>Parametr: marża</summary>
        public decimal GetMinMargin()
        {
            return marza;
        }

        public void SetMinMargin(decimal value)
        {
            marza = value;
        }

        /// <summary>
        /// Margin first, then item name, matching the order the success message receives.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[2] { GetMinMargin(), GetItemName() };
        }
    }
}
