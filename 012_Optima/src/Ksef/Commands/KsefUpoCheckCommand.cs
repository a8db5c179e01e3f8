/*
 * Reports through the command result whether an UPO can be obtained for invoices that have KSeF
 * status 1 and a session reference number. ExecuteCore reads the ids of those invoices and marks
 * the result enabled at once when the list is empty. Otherwise GetAdditionalData asks the KSeF
 * export service, inside a new service scope, for the UPOs of all the ids. The result is enabled
 * as soon as one returned element carries a non-empty document.
 */
using System.Collections.Generic;
using System.Linq;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.ApiIntegration;
using SmartAssembly.Attributes;
using Optima.Common.Logic.AiAssistant;
using AiAssistantCommands;
using CommandAttributes;
using Ksef.Commands.Support;

namespace Ksef.Commands
{
    /// <summary>
    /// Sprawdza, czy dla faktur przetwarzanych w KSeF istnieje UPO.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.GetKSeFUPO)]
    [DoNotPrune, DoNotPruneType]
    internal class KsefUpoCheckCommand : LicensedCommandBase<CommandContext>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => [ProcedureId.AiGetKSeFUPO];

        public override IReadOnlyCollection<License> Licenses() => [License.WAplGieldaKSeFPrzychodzacEFakt, License.APLKsefWPlatnFormachAi];
        protected override void ExecuteCore(IDictionary<string, object> args, CommandContext result)
        {
            // Only the invoice ids are read, and only for rows with TrN_KSeFStatusId = 1 and a
            // session reference number set.
            var faktury = new Optima.Common.Logic.DataReaders.Handel.FaListaDataReader(Context)
                .Select("Trn_TrnId")
                .FromDefaultSource()
                .Where("TrN_KSeFStatusId = 1 AND TrN_KSeFSessionReferenceNumber IS NOT NULL")
                .GetSqlList()
                ?.ToArray();

            // An empty, non-null list means no invoice is waiting for an UPO, so the result is
            // enabled without calling the service.
            if (faktury != null && faktury.Length == 0)
            {
                result.IsEnabled(true);
                return;
            }

            result.IsEnabled(GetAdditionalData(faktury));
        }

        private bool GetAdditionalData(object[] faktury)
        {
            using (var scope = Context.Services.CreateScope())
            {
                // GetUpo is awaited synchronously. Cast<int> needs every object from the reader to
                // be a boxed int.
                var upo = scope.KSeFExportService.GetUpo([.. faktury.Cast<int>()]).GetAwaiter().GetResult();

                foreach (var upoElement in upo)
                {
                    // Elements with a null Result are skipped, and the loop stops at the first
                    // non-empty Dokument.
                    if (upoElement.Result != null && upoElement.Result.Dokument.Length > 0)
                        return true;
                }
            }
            return false;
        }
    }
}
