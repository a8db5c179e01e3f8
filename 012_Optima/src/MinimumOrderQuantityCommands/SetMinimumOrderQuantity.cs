/*
 * Handles an assistant command that sets an item's minimum order quantity. It reads towar_nazwa
 * and ilosc and resolves the item id by name through SalesDataAccess. It then loads the item in a
 * new Optima session, writes ilosc as a double into IloscMin and saves. The result keeps the
 * quantity as the input's text, not the parsed number, and passes it before the item name to the
 * success message. Missing parameters or an unknown item disable the result before a session
 * opens.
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
using MinimumOrderQuantityCommands;
using MinimumOrderQuantityResults;

namespace MinimumOrderQuantityCommands
{
    [CommandAttributes.AiAssistantCommand(Optima.Common.Logic.AiAssistant.AiAssistantCommandType.SetMinimumOrderQuantity)]
    [SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotPrune]
    /// <summary>
    /// Obsługuje komendę ustawienia minimalnej ilości zamówienia dla towaru.
    /// </summary>
    internal class SetMinimumOrderQuantityHandler : LicensedCommandBase<MinimumOrderQuantityResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new List<ProcedureId> { ProcedureId.Towary };
        }

        /// <summary>
        /// Returns the same two licenses, ESklep and Handel, as the e-shop command.
        /// </summary>
        public override IReadOnlyCollection<License> Licenses()
        {
            List<License> licenses = new List<License>
            {
                License.ESklep,
                License.Handel
            };
            return licenses;
        }

        private static bool VerifyParameters(IDictionary<string, object> dict, string prmName)
        {
            return dict.ContainsKey(prmName) && dict[prmName] != null;
        }

        /// <summary>
        /// Wykonuje komendę i ustawia minimalną ilość zamówienia dla towaru wskazanego przez nazwę.
        /// </summary>
        /// <param name="inputParameters">Parametry akcji przekazane przez użytkownika.</param>
        /// <param name="returnParameters">Zwracany obiekt z wynikiem akcji.</param>
        protected override void ExecuteCore(IDictionary<string, object> inputParameters, MinimumOrderQuantityResult returnParameters)
        {
            if (!VerifyParameters(inputParameters, "towar_nazwa"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            // Only presence is checked; unlike the discount and margin commands, no numeric limit
            // is applied before saving.
            if (!VerifyParameters(inputParameters, "ilosc"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            string towarNazwa = inputParameters["towar_nazwa"].ToString();

            returnParameters.SetItemName(towarNazwa);
            // Kept as the input object's ToString text, not as the double later written to
            // IloscMin.
            returnParameters.SetQuantity(inputParameters["ilosc"].ToString());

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

                // The quantity is parsed only here, after the item is loaded. The invariant
                // culture reads "2.5" as 2.5, and text that is not a number throws before Save, so
                // nothing is written.
                towar.IloscMin = Convert.ToDouble(inputParameters["ilosc"], CultureInfo.InvariantCulture);

                session.Save();
                // Keeps the session reachable up to this point, after the save has completed.
                GC.KeepAlive(session);

                returnParameters.SetItemName(towar.Nazwa);
                // Set again from the same input text, so of the two values only the item name
                // changes from what was stored earlier.
                returnParameters.SetQuantity(inputParameters["ilosc"].ToString());
                returnParameters.IsEnabled(true);
            }
        }
    }
}

namespace MinimumOrderQuantityResults
{
    internal class MinimumOrderQuantityResult : FormattedCommandResult
    {
        private string towar_nazwa;
        private string ilosc;

        public string GetItemName()
        {
            return towar_nazwa;
        }

        public void SetItemName(string value)
        {
            towar_nazwa = value;
        }

        public string GetQuantity()
        {
            return ilosc;
        }

        public void SetQuantity(string value)
        {
            ilosc = value;
        }

        /// <summary>
        /// Quantity first, then item name, in the order the success message receives them.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[2] { GetQuantity(), GetItemName() };
        }
    }
}
