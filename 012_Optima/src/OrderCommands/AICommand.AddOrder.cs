/*
 * Creates a warehouse document for one item for the AI assistant, taking the counterparty from the
 * item rather than from a parameter. ExecuteCore requires the item name and resolves the item id
 * by that name. It then resolves the item's reference through GetItemVendorRef. A zero id at
 * either step disables the result before any session is opened. On success it builds the document
 * from the type constants below, adds a single line, saves, and returns the item name in
 * OrderInput.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AiAssistantCommands;
using CDNBase;
using CDNHlmn;
using OrderModels;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using Sales.Integration;

namespace OrderCommands
{
    [CommandAttributes.AiAssistantCommand(AiAssistantCommandType.AddOrder)]
    [SmartAssembly.Attributes.DoNotPruneAttribute]
    [SmartAssembly.Attributes.DoNotPruneType]
    internal class AddOrderCommand : LicensedCommandBase<OrderInput>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25042 };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { (License)4194304, (License)8192 };
        }

        private static bool HasParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, OrderInput result)
        {
            if (!HasParam(parameters, "towar_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }

            string nazwaTowaru = parameters["towar_nazwa"].ToString();

            // The quantity defaults to one. A supplied value is converted with the invariant
            // culture, and a value that cannot convert throws.
            decimal ilosc = decimal.One;
            if (HasParam(parameters, "ilosc"))
            {
                ilosc = Convert.ToDecimal(parameters["ilosc"], CultureInfo.InvariantCulture);
            }

            SalesDataAccess helper = new SalesDataAccess(Context);
            result.SetItemName(nazwaTowaru);

            int towarId = helper.GetItemIdByName(nazwaTowaru);

            if (towarId == 0)
            {
                result.IsEnabled(false);
                return;
            }

            // The counterparty is the reference returned for the item, so an item without one
            // cannot produce a document.
            TypAndId kontrahent = helper.GetItemVendorRef(towarId);

            if (kontrahent.Id == 0)
            {
                result.IsEnabled(false);
                return;
            }

            using (AdoSessionClass session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                const int SalesOrderTypId = 309000;
                const int SalesOrderTypDef = 309;

                IDokumentHaMag document = helper.CreateWarehouseDocument(SalesOrderTypId, SalesOrderTypDef, session, kontrahent);
                helper.AddDocumentLine(document, towarId, ilosc);
                session.Save();

                GC.KeepAlive(session);
                // Only the item name is returned; the new document's number is not copied into the
                // result.
                result.SetItemName(nazwaTowaru);
                result.IsEnabled(true);
            }
        }
    }
}
