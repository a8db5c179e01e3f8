/*
 * Accepts a single document named by its number. The document is opened in a session, and a
 * document whose Bufor value is not negative gets Bufor set to 0 and is then verified and saved.
 * The full document number is reported in both cases, but only the saved case enables the result.
 */
using System.Collections.Generic;
using CDNBase;
using CDNHlmn;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using Optima.Common;
using DocumentAcceptanceResult;
using AiAssistantCommands;
using CommandAttributes;

namespace DocumentAcceptance
{
    [AiAssistantCommand(AiAssistantCommandType.AcceptDocument)]
    internal class AcceptDocumentCommand : LicensedCommandBase<AcceptDocumentResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25004 };
        }

        private static bool HasValue(IDictionary<string, object> dict, string key)
        {
            return dict.ContainsKey(key) && dict[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, AcceptDocumentResult result)
        {
            // A missing or null number disables the result; an empty string still goes on to the
            // lookup.
            if (!HasValue(parameters, "dokument_numer"))
            {
                result.IsEnabled(false);
                return;
            }
            var numerDokumentu = parameters["dokument_numer"].ToString();
            var masterDb = new Sales.Integration.SalesDataAccess(Context);
            using (var session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                // The session is passed in so the document is loaded in the same session that
                // later saves it.
                var dokument = masterDb.OpenDocumentByNumber(numerDokumentu, session);
                // A negative Bufor is left untouched; the full number is still set so the reply
                // can name the document, but the result is disabled.
                if (dokument.Bufor < 0)
                {
                    result.SetFullNumber(dokument.NumerPelny);
                    result.IsEnabled(false);
                    return;
                }
                // If Verify or Save throws, the exception leaves the method and IsEnabled(true) is
                // never reached.
                dokument.Bufor = 0;
                dokument.Verify();
                session.Save();
                result.SetFullNumber(dokument.NumerPelny);
                result.IsEnabled(true);
            }
        }
    }
}
