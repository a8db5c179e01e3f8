/*
 * Registers a licensed command for the AddPurchaseOrderReceiptToPurchaseOrder assistant type under
 * one procedure id. It is typed to PurchaseOrderReceiptInput and carries the same null-aware
 * HasParam helper as the other commands.
 */
using System.Collections.Generic;
using AiAssistantCommands;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using ReceiptModels;

namespace ReceiptCommands
{
    [CommandAttributes.AiAssistantCommand(AiAssistantCommandType.AddPurchaseOrderReceiptToPurchaseOrder)]
    [SmartAssembly.Attributes.DoNotPruneAttribute]
    [SmartAssembly.Attributes.DoNotPruneType]
    internal class AddPurchaseOrderReceiptCommand : LicensedCommandBase<PurchaseOrderReceiptInput>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25024 };
        }

        /// <summary>
        /// Treats a key mapped to null the same as an absent key.
        /// </summary>
        private static bool HasParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }
    }
}
