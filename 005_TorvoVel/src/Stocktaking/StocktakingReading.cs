/*
 * Serializable single stocktaking reading: a counted quantity of one article at one location, tied
 * to a sheet and a state.
 */
using System;

namespace TorvoVel.Stocktaking
{
	[Serializable]
	public class StocktakingReading : IStocktakingReading
	{
		public string ArticleCode { get; set; }

		public int ArticleId { get; set; }

		public decimal Quantity { get; set; }

		public int StocktakingSheetId { get; set; }

		public int WarehouseLocalizationId { get; set; }

		public int StocktakingStateId { get; set; }
	}
}
