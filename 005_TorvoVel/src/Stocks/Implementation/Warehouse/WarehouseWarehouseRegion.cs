/*
 * Serializable link between a warehouse and a region by their ids, with optional loaded objects
 * whose concrete types KnownType declares for serialization.
 */
using System;
using System.Runtime.Serialization;
using TorvoVel.Main.Implementation;
using TorvoVel.Stocks.Warehouse;

namespace TorvoVel.Stocks.Implementation.Warehouse
{
	[Serializable]
	[KnownType(typeof(Warehouse))]
	[KnownType(typeof(WarehouseRegion))]
	public class WarehouseWarehouseRegion: WelbelioBusinessObject, IWarehouseWarehouseRegion
	{
		
		public int Id { get; set; }
		
		public int WarehouseId { get; set; }
		
		public int RegionId { get; set; }
		
		public Stocks.Warehouse.IWarehouse Warehouse { get; set; }
		
		public IWarehouseRegion WarehouseRegion { get; set; }
	}
}
