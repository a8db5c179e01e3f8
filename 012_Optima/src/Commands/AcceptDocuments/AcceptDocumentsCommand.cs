/*
 * Sets Bufor to 0 on each document whose id BusinessDataService.GetPostedDocumentIdsInPeriod
 * returns for the okres_od to okres_do range. Documents whose Bufor is already negative are
 * skipped. Both dates are required. Each document is loaded, verified and saved in a session of
 * its own, and an exception on one document is swallowed so the loop moves on to the next. The
 * result echoes both date strings and is enabled only if at least one document was saved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using AiAssistant.Attributes;

namespace Commands.AcceptDocuments
{
	[AiCommand(AiAssistantCommandType.AcceptDocuments)]
	internal class AcceptDocumentsCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<kLFSSbJWgrm6RWHO5qJ6.DocumentsCommandResult>
	{
		public override IReadOnlyCollection<ProcedureId> GetProcedureIds()
		{
			return new ProcedureId[] { (ProcedureId)25004 };
		}

        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, kLFSSbJWgrm6RWHO5qJ6.DocumentsCommandResult result)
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
            result.OkresOd = parameters["okres_od"].ToString();
            result.OkresDo = parameters["okres_do"].ToString();
            // ParseExact runs outside the try, so text not in exactly yyyy-MM-dd form, such as a
            // one-digit month or an added time, throws out of ExecuteCore after OkresOd and
            // OkresDo were already set.
            DateTime dateTime = DateTime.ParseExact((string)parameters["okres_od"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime dateTime2 = DateTime.ParseExact((string)parameters["okres_do"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            bool flag = false;
            Nl7RGcJZWJ2GmrNrdEDt.BusinessDataService businessDataService = new Nl7RGcJZWJ2GmrNrdEDt.BusinessDataService(Context);
            foreach (int num in businessDataService.GetPostedDocumentIdsInPeriod(dateTime, dateTime2))
            {
                try
                {
                    using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
                    {
                        CDNHlmn.IDokumentHaMag dokumentHaMag = (CDNHlmn.IDokumentHaMag)session.CreateObject("CDN.DokumentyHaMag", "TrN_TrNID=" + num.ToString());
                        if (dokumentHaMag.Bufor < 0)
                        {
                            // Calling continue inside the using block still disposes this session
                            // before the next id is processed.
                            continue;
                        }
                        dokumentHaMag.Bufor = 0;
                        dokumentHaMag.Verify();
                        session.Save();
                        flag = true;
                    }
                }
                catch (Exception)
                {
                }
            }
            result.IsEnabled(flag);
        }
	}
}
