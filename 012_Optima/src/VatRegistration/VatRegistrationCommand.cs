/*
 * Handles a VAT posting command under the accounting and financial licenses. ExecuteCore first
 * runs IsValid, which stores the document number and schema name in private properties. PreAndPost
 * then reads those properties, so the two must run in that order on the same instance. PreAndPost
 * loads the VAT register entry matching the document number and TypeVAT, saves the session and
 * fills the result.
 */
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;
using CommandAttributes;
using AiAssistantCommands;
using VatRegistrationResults;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace VatRegistration
{
    [AiAssistantCommand(AiAssistantCommandType.PrePostDocumentVAT)]
    [DoNotPrune]
    [DoNotPruneType]
    class VatRegistrationCommand : LicensedCommandBase<VatRegistrationResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { ProcedureId.VatRegisters };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new License[]{
                License.AccountingPackage, License.FinancialManagement
            };
        }

        private static bool HasValidIdentifier(IDictionary<string, object> payload, string name)
        {
            return payload.ContainsKey(name) && payload[name] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> payload, VatRegistrationResult result)
        {
            bool isValid = IsValid(payload);
            // The result is enabled or disabled from validation alone, before any database work.
            result.IsEnabled(isValid);
            if (!isValid)
            {
                return;
            }            

            PreAndPost(result);
        }

        private string DocumentNumber { get; set; }
        private string NameSchema { get; set; }
        private int TypeVAT { get; set; }
        private bool IsValid(IDictionary<string, object> payload)
        {
            // Only presence and non-null are checked here, so an empty document number or schema
            // name passes.
            if (!HasValidIdentifier(payload, "numer_dokumentu"))
                return false;

            if (!HasValidIdentifier(payload, "nazwa_schematu"))
                return false;

            DocumentNumber = payload["numer_dokumentu"].ToString();
            NameSchema = payload["nazwa_schematu"].ToString();

            return true;
        }

        private void PreAndPost(VatRegistrationResult result)
        {
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // The document number goes into the filter text with single quotes doubled, and
                // TypeVAT goes in as a number.
                session.CreateObject("CDN.RejestryVAT", string.Format("VaN_Dokument='{0}' and VaN_Typ={1}", DocumentNumber.Replace("'", "''"), TypeVAT));
                session.Save();

                // Keeps the session referenced until after Save.
                GC.KeepAlive(session);

                result.DocumentNumber = DocumentNumber;
                // The schema name is only passed on to the result, for its message.
                result.SetSchemeName(NameSchema);
                result.IsEnabled(true);
            }
        }
    }
}
