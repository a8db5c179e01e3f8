/*
 * Accepts every document id that the sales data access returns for a date range. Both dates are
 * required in yyyy-MM-dd form. Each document is opened in its own session, and a document whose
 * Bufor value is not negative gets Bufor set to 0 and is then verified and saved. Exceptions for
 * single documents are swallowed so the loop goes on. The result is enabled only if at least one
 * document was saved.
 */
using System;
using System.Collections.Generic;
using CDNBase;
using CDNHlmn;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using Optima.Common;
using PeriodAcceptanceParams;
using AiAssistantCommands;
using CommandAttributes;

namespace PeriodDocumentAcceptance
{
    [AiAssistantCommand(AiAssistantCommandType.AcceptDocuments)]
    internal class AcceptDocumentsCommand : LicensedCommandBase<AcceptDocumentsArgs>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25004 };
        }

        private static bool HasValue(IDictionary<string, object> dict, string key)
        {
            return dict.ContainsKey(key) && dict[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, AcceptDocumentsArgs result)
        {
            if (!HasValue(parameters, "okres_od"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(parameters, "okres_do"))
            {
                result.IsEnabled(false);
                return;
            }
            // Raw strings are stored before parsing; ParseExact below throws on any other format
            // such as "01.03.2024", and the (string) cast throws if a value is not a string,
            // although ToString here accepts any type.
            result.OkresOd = parameters["okres_od"].ToString();
            result.OkresDo = parameters["okres_do"].ToString();
            var dataOd = DateTime.ParseExact((string)parameters["okres_od"], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            var dataDo = DateTime.ParseExact((string)parameters["okres_do"], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            var someDocSaved = false;
            var masterDb = new Sales.Integration.SalesDataAccess(Context);
            var ids = masterDb.GetPostedDocumentIdsInPeriod(dataOd, dataDo);
            foreach (var id in ids)
            {
                // Any exception for one id, from loading, Verify or Save, is caught and ignored,
                // and the loop moves to the next id.
                try
                {
                    // Each document is saved in its own session, so a failure on one document
                    // leaves the saves of the others in place.
                    using (AdoSessionClass session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
                    {
                        var dokument = (CDNHlmn.IDokumentHaMag)session.CreateObject("CDN.DokumentyHaMag", $"TrN_TrNID={id}");
                        if (dokument.Bufor < 0)
                        {
                            // Continue inside the using block still disposes the session; skipped
                            // documents do not count as saved.
                            continue;
                        }
                        dokument.Bufor = 0;
                        dokument.Verify();
                        session.Save();
                        someDocSaved = true;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Three ids, one with a negative Bufor and one that throws, still enable the result
            // because one save succeeded; no ids, or no saves, leave it disabled.
            result.IsEnabled(someDocSaved);
        }
    }
}
