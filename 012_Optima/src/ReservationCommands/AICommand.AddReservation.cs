/*
 * Records a reservation document for the AI assistant that links a named counterparty and a named
 * item, with a quantity of one. ExecuteCore requires both names and stores them in the result up
 * front. It resolves the counterparty through FindEntityByName and the item through
 * GetItemIdByName. If either id is zero, it disables the result and returns before any session is
 * opened. With both ids found, it creates the document from the type constants, adds one line,
 * saves and marks the result enabled.
 */
using System;
using System.Collections.Generic;
using AiAssistantCommands;
using CDNBase;
using CDNHlmn;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using ReservationModels;
using Sales.Integration;

namespace ReservationCommands
{
    [CommandAttributes.AiAssistantCommand(AiAssistantCommandType.AddReservation)]
    [SmartAssembly.Attributes.DoNotPruneAttribute]
    [SmartAssembly.Attributes.DoNotPruneType]
    internal class AddReservationCommand : LicensedCommandBase<ReservationInput>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25039 };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { (License)4194304, (License)8192 };
        }

        private static bool HasParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, ReservationInput result)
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

            string kontrahentNazwa = parameters["kontrahent_nazwa"].ToString();
            string towarNazwa = parameters["towar_nazwa"].ToString();

            // Both names are set before the lookups, so the result holds the requested values on
            // every early return.
            result.SetCustomerName(kontrahentNazwa);
            result.SetItemName(towarNazwa);

            SalesDataAccess helper = new SalesDataAccess(Context);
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

            // The session is disposed when the block ends. GC.KeepAlive keeps it reachable until
            // the result has been filled.
            using (AdoSessionClass session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                const int ReservationTypId = 308000;
                const int ReservationTypDef = 308;

                IDokumentHaMag document = helper.CreateWarehouseDocument(ReservationTypId, ReservationTypDef, session, kontrahent);
                // No quantity parameter is read, so each reservation line is created for exactly
                // one unit.
                helper.AddDocumentLine(document, towarId, decimal.One);
                session.Save();

                GC.KeepAlive(session);
                result.SetCustomerName(kontrahentNazwa);
                result.SetItemName(towarNazwa);
                result.IsEnabled(true);
            }
        }
    }
}
