/*
 * Handles an assistant command that marks an item as new in its e-shop settings. After resolving
 * the item id by name, it loads the item in a new Optima session. For each entry in
 * ParametryESklep whose Udostepnij is 1, it sets ESklepFlaga_Nowosc to 1, then updates the stamp
 * and saves. Entries with any other Udostepnij value are left unchanged. ItemNameResult carries
 * only the stored item name, which is set on success alone.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using AiAssistantCommands;
using AiAssistantParameters;
using Sales.Integration;
using ItemNewInEShopCommands;
using ItemNameResults;

namespace ItemNewInEShopCommands
{
    [CommandAttributes.AiAssistantCommand(Optima.Common.Logic.AiAssistant.AiAssistantCommandType.ItemSetAttributeNewInEShop)]
    [SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotPrune]
    /// <summary>
    /// Obsługuje komendę oznaczenia towaru jako nowość w E-sklepie.
    /// </summary>
    internal class SetItemNewInEShopHandler : LicensedCommandBase<ItemNameResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new List<ProcedureId> { ProcedureId.Towary };
        }

        /// <summary>
        /// Returns a new list naming two licenses, ESklep and Handel, for the base class; the
        /// contractor, discount and margin commands do not override this.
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
        /// Wykonuje komendę i ustawia flagę "Nowość" we wszystkich udostępnionych parametrach E-sklepu dla podanego towaru.
        /// </summary>
        protected override void ExecuteCore(IDictionary<string, object> inputParameters, ItemNameResult returnParameters)
        {
            if (!VerifyParameters(inputParameters, "towar_nazwa"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            // Unlike the other item commands, the requested name is not copied into the result
            // first, so a failed lookup leaves the result's name unset.
            string towarNazwa = inputParameters["towar_nazwa"].ToString();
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

                // An item with no entries, or with none whose Udostepnij is 1, is still saved and
                // reported as success.
                foreach (CDNTwrb1.TwrESklep parESklep in towar.ParametryESklep)
                {
                    if (parESklep.Udostepnij == 1)
                        parESklep.ESklepFlaga_Nowosc = 1;
                }

                ((CDNBase.IStempel)towar.Stempel).UpdateInfo();
                // Saves the flag changes from the loop together with the stamp update made just
                // above.
                session.Save();

                returnParameters.SetResultName(towar.Nazwa);
                returnParameters.IsEnabled(true);
            }
        }
    }
}

namespace ItemNameResults
{
    /// <summary>
    /// Holds a single item name, which is the only success argument.
    /// </summary>
    internal class ItemNameResult : FormattedCommandResult
    {
        private string towar_nazwa;

        public string GetResultName()
        {
            return towar_nazwa;
        }

        public void SetResultName(string value)
        {
            towar_nazwa = value;
        }

        protected override object[] SuccessArguments()
        {
            return new object[1] { GetResultName() };
        }
    }
}
