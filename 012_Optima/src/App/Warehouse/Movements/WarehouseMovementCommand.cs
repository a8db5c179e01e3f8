/*
 * Handles an AI assistant command that creates a warehouse transfer document for one product
 * between two warehouses. ExecuteCore needs the product name and both warehouse names, and the
 * quantity defaults to 1. It turns the product name into an ID, then in one session creates the
 * transfer, adds a single line and saves. The new document's NumerPelny is reported. Missing
 * arguments or an unknown product end with IsEnabled(false) before any session opens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using AiAssistantCommands;
using App.Warehouse.MovementArgs;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using Sales.Integration;
using SmartAssembly.Attributes;

namespace App.Warehouse.Movements
{
	[AiAssistantCommand(AiAssistantCommandType.AddWarehouseMovement)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class WarehouseMovementCommand : LicensedCommandBase<WarehouseMovementArgs>
	{
		[SpecialName]
		public override IReadOnlyCollection<ProcedureId> ProcedureIds()
		{
			return new ProcedureId[]
			{
				(ProcedureId)25034
			};
		}

		private static bool AICommandParameterExist(IDictionary<string, object> dict, string key)
		{
			return dict.ContainsKey(key) && dict[key] != null;
		}

		[SpecialName]
		public override IReadOnlyCollection<License> Licenses()
		{
			return new License[]
			{
				(License)4194304L,
				(License)8192L
			};
		}

		protected override void ExecuteCore(IDictionary<string, object> args, WarehouseMovementArgs input)
		{
			if (!WarehouseMovementCommand.AICommandParameterExist(args, "towar_nazwa"))
			{
				input.IsEnabled(false);
				return;
			}
			string ProductName = args["towar_nazwa"].ToString();
			// Used when ilosc is absent or null; a given value such as "2.5" parses with invariant
			// culture to 2.5, and non-numeric text throws.
			decimal Quantity = 1m;
			if (WarehouseMovementCommand.AICommandParameterExist(args, "ilosc"))
			{
				Quantity = Convert.ToDecimal(args["ilosc"], CultureInfo.InvariantCulture);
			}
			if (!WarehouseMovementCommand.AICommandParameterExist(args, "magazyn_zrodlowy"))
			{
				input.IsEnabled(false);
				return;
			}
			string WarehouseSource = args["magazyn_zrodlowy"].ToString();
			if (!WarehouseMovementCommand.AICommandParameterExist(args, "magazyn_docelowy"))
			{
				input.IsEnabled(false);
				return;
			}
			string WarehouseTarget = args["magazyn_docelowy"].ToString();
			SalesDataAccess builder = new SalesDataAccess(base.Context);
			// The code takes a result of 0 as product not found.
			int productId = builder.GetItemIdByName(ProductName);
		
			if (productId == 0)
			{
				input.IsEnabled(false);
				return;
			}
		
			using (CDNBase.AdoSessionClass session = base.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
			{
				CDNHlmn.IDokumentHaMag doc = builder.CreateWarehouseTransfer(session, WarehouseSource, WarehouseTarget);
		
				// The line is added before Save, so the header and its line are stored together.
				builder.AddDocumentLine(doc, productId, Quantity);
		
				session.Save();
		
				// Keeps the session reachable up to this point, after Save has run.
				GC.KeepAlive(session);
		
				input.SetDocumentNumber(doc.NumerPelny);
				input.IsEnabled(true);
			}
		}
	}
}
