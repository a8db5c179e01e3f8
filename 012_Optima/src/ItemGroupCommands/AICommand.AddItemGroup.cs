/*
 * Creates a product group for the AI assistant from a required code and name. ExecuteCore disables
 * the result when either parameter is missing or null. It also disables it when
 * GetProductGroupIdByCode returns a non-zero id, so an existing code stops the command before any
 * write. Otherwise it adds a new entry to the CDN.TwrGrupy collection in a fresh session, saves
 * it, and returns the code and name in ItemGroupResult.
 */
using System;
using System.Collections.Generic;
using AiAssistantCommands;
using CDNBase;
using CDNTwrb1;
using ItemGroupModels;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Sales.Integration;

namespace ItemGroupCommands
{
    [CommandAttributes.AiAssistantCommand(AiAssistantCommandType.AddItemGroup)]
    [SmartAssembly.Attributes.DoNotPruneAttribute]
    [SmartAssembly.Attributes.DoNotPruneType]
    internal class AddItemGroupCommand : LicensedCommandBase<ItemGroupResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25086 };
        }

        private static bool HasParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, ItemGroupResult result)
        {
            if (!HasParam(parameters, "kod_grupa"))
            {
                result.IsEnabled(false);
                return;
            }

            if (!HasParam(parameters, "nazwa_grupa"))
            {
                result.IsEnabled(false);
                return;
            }

            string kod = parameters["kod_grupa"].ToString();
            string nazwa = parameters["nazwa_grupa"].ToString();

            SalesDataAccess helper = new SalesDataAccess(Context);
            int grupaId = helper.GetProductGroupIdByCode(kod);

            if (grupaId != 0)
            {
                result.IsEnabled(false);
                return;
            }

            using (AdoSessionClass session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                ITwrGrupa grupa = (ITwrGrupa)((CDNBase.ICollection)session.CreateObject("CDN.TwrGrupy", null)).AddNew(null);
                // The new group gets GRONumer zero. AddItemCommand, by contrast, sets GRONumer to
                // an existing group's id when linking an item.
                grupa.GRONumer = 0;
                grupa.Kod = kod;
                grupa.Nazwa = nazwa;
                session.Save();

                GC.KeepAlive(session);
                result.IsEnabled(true);
                // Code and name are read back from the group object after Save, not taken from the
                // parameters.
                result.SetCode(grupa.Kod);
                result.SetName(grupa.Nazwa);
            }
        }
    }
}
