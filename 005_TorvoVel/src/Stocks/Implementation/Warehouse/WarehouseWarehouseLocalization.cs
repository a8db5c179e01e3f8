/*
 * Serializable link between a warehouse and a storage location, keeping both ids, an optional
 * region id and optional loaded objects; KnownType names the concrete classes those
 * interface-typed members may carry.
 */
using System;
using System.Runtime.Serialization;
using TorvoVel.Main.Implementation;
using TorvoVel.Stocks.Warehouse;

namespace TorvoVel.Stocks.Implementation.Warehouse
{
	[Serializable]
	[KnownType(typeof(Warehouse))]
	[KnownType(typeof(WarehouseLocalization))]
	public class WarehouseWarehouseLocalization: WelbelioBusinessObject, IWarehouseWarehouseLocalization
	{
		
		public int Id { get; set; }
		
        public int WarehouseId { get; set; }
		
        public int LocalizationId { get; set; }
		
        public int? RegionId { get; set; }
		
        public Stocks.Warehouse.IWarehouse Warehouse { get; set; }
		
        public IWarehouseLocalization WarehouseLocalization { get; set; }
	}
}
