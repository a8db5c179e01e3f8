/*
 * Handles an assistant command that sets a limit on an item. It reads towar_nazwa and rabat,
 * rejects a rabat above 99.99 and resolves the item id through SalesDataAccess. It then opens an
 * Optima session, loads the item by id, sets TypMinimum to 2, writes rabat into MinCenaMarza and
 * saves. Each rejection disables the result and returns before any session is opened.
 * ItemMaxDiscountResult holds the item name and the percent, and its success arguments put the
 * percent before the name.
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
using ItemMaxDiscountCommands;
using ItemMaxDiscountResults;

namespace ItemMaxDiscountCommands
{
    [CommandAttributes.AiAssistantCommand(Optima.Common.Logic.AiAssistant.AiAssistantCommandType.ItemSetMaxDiscount)]
    [SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotPrune]
    /// <summary>
    /// Obsługuje komendę ustawienia maksymalnego rabatu dla towaru.
    /// </summary>
    internal class SetItemMaxDiscountHandler : LicensedCommandBase<ItemMaxDiscountResult>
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
        /// Wykonuje komendę i ustawia maksymalny rabat dla towaru wskazanego przez nazwę.
        /// </summary>
        /// <param name="inputParameters">Parametry akcji przekazane przez użytkownika.</param>
        /// <param name="returnParameters">Zwracany obiekt z wynikiem akcji.</param>
        protected override void ExecuteCore(IDictionary<string, object> inputParameters, ItemMaxDiscountResult returnParameters)
        {
            // The two required parameters are checked one after another; either one missing or
            // null disables the result without touching the database.
            if (!VerifyParameters(inputParameters, "towar_nazwa"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            if (!VerifyParameters(inputParameters, "rabat"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            string towarNazwa = inputParameters["towar_nazwa"].ToString();
            // Parsed with the invariant culture, so a dot is the decimal separator: "12.5" gives
            // 12.5 whatever the machine's locale. Text that is not a number makes Convert throw
            // here, before any lookup.
            decimal rabat = Convert.ToDecimal(inputParameters["rabat"], CultureInfo.InvariantCulture);

            // The requested values go into the result before validation, so a rejected command
            // still reports what was asked for.
            returnParameters.SetItemName(towarNazwa);
            returnParameters.SetDiscountPercent(rabat);

            // Only an upper bound is applied: 99.99 passes, while 100 disables the result.
            if( rabat > 99.99m )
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
                // The filter is built from the integer id resolved above, so the name itself never
                // enters this text.
                CDNTwrb1.ITowar towar = session.CreateObject("CDN.Towary", "Twr_TwrId=" + twrId) as CDNTwrb1.ITowar;

                // The minimum-margin command writes into the same MinCenaMarza field with
                // TypMinimum 1. This command uses 2, so whichever command ran last decides both
                // fields.
                towar.TypMinimum = 2;
                towar.MinCenaMarza = rabat;

                session.Save();

                // After saving, the reported name is the one stored on the item rather than the
                // caller's text.
                returnParameters.SetItemName(towar.Nazwa);
                returnParameters.SetDiscountPercent(rabat);
                returnParameters.IsEnabled(true);
            }
        }
    }
}

namespace ItemMaxDiscountResults
{
    internal class ItemMaxDiscountResult : FormattedCommandResult
    {
        private string towar_nazwa;
        private decimal rabat;

        /// <summary>Parametr: towar_nazwa</summary>
        public string GetItemName()
        {
            return towar_nazwa;
        }

        public void SetItemName(string value)
        {
            towar_nazwa = value;
        }

        /// <summary>Parametr: rabat</summary>
        public decimal GetDiscountPercent()
        {
            return rabat;
        }

        public void SetDiscountPercent(decimal value)
        {
            rabat = value;
        }

        /// <summary>
        /// Percent first, then item name; the success message receives its arguments in this order.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[2] { GetDiscountPercent(), GetItemName() };
        }
    }
}
