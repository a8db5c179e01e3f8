/*
 * Creates a warehouse document for the AI assistant's add-invoice command from a counterparty
 * name, an item name and an optional quantity. ExecuteCore checks that both names are present and
 * resolves each one to an id through SalesDataAccess. It stops with result.IsEnabled(false) at the
 * first missing parameter or zero id, so nothing is written. Only after both lookups succeed does
 * it open a session, build the document with one line and save it. It then copies the document's
 * full number and PodNazwa1 into the InvoiceResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AiAssistantCommands;
using CDNBase;
using InvoiceModels2;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Sales.Integration;

namespace InvoiceCommands
{
    [CommandAttributes.AiAssistantCommand(AiAssistantCommandType.AddInvoice)]
    [SmartAssembly.Attributes.DoNotPruneAttribute]
    [SmartAssembly.Attributes.DoNotPruneType]
    internal class AddInvoiceCommand : LicensedCommandBase<InvoiceResult>
    {
        /// <summary>
        /// Returns a one-element array holding the procedure id this command declares to
        /// LicensedCommandBase.
        /// </summary>
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25004 };
        }

        /// <summary>
        /// A key counts as present only if it exists and its value is non-null, so a key mapped to
        /// null is treated like a missing key.
        /// </summary>
        private static bool HasParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, InvoiceResult result)
        {
            if (!HasParam(parameters, "kontrahent_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }

            if (!HasParam(parameters, "towar_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }

            // The quantity defaults to one when the parameter is absent. A supplied value is
            // converted with the invariant culture, so "2.5" parses with a dot separator; a value
            // that cannot convert throws instead of disabling the result.
            decimal quantity = decimal.One;

            if (HasParam(parameters, "ilosc"))
            {
                quantity = Convert.ToDecimal(parameters["ilosc"], CultureInfo.InvariantCulture);
            }

            string kontrahentNazwa = parameters["kontrahent_nazwa"].ToString();
            string towarNazwa = parameters["towar_nazwa"].ToString();

            SalesDataAccess helper = new SalesDataAccess(Context);
            // The name is set before the lookups, so the result holds the requested name even if a
            // lookup below fails. On success it is overwritten with the document's PodNazwa1.
            result.SetName(kontrahentNazwa);

            TypAndId kontrahent = helper.FindEntityByName(kontrahentNazwa);

            if (kontrahent.Id == 0)
            {
                result.IsEnabled(false);
                return;
            }

            int towarId = helper.GetItemIdByName(towarNazwa);

            if (towarId == 0)
            {
                result.IsEnabled(false);
                return;
            }

            // The session is disposed when the using block ends. GC.KeepAlive below keeps it
            // reachable until the document's fields have been read into the result.
            using (AdoSessionClass session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                const int PurchaseInvoiceTypId = 302000;
                const int PurchaseInvoiceTypDef = 302;

                CDNHlmn.IDokumentHaMag doc = helper.CreateWarehouseDocument(PurchaseInvoiceTypId, PurchaseInvoiceTypDef, session, kontrahent);
                helper.AddDocumentLine(doc, towarId, quantity);
                session.Save();
                result.SetNumber(doc.NumerPelny);
                result.SetName(doc.PodNazwa1);

                GC.KeepAlive(session);
                result.IsEnabled(true);
            }
        }
    }
}
