/*
 * Serializable warehouse region with code, name and description, holding both a single WarehouseId
 * and a collection of warehouse ids.
 */
using System;
using System.Collections.Generic;
using TorvoVel.Main.Implementation;
using TorvoVel.Stocks.Warehouse;

namespace TorvoVel.Stocks.Implementation.Warehouse
{
    [Serializable]
    public class WarehouseRegion: WelbelioBusinessObject, IWarehouseRegion
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public int? ForeignId { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

 		public int WarehouseId { get; set; }

        /// <summary>
        /// Nothing here keeps this collection in step with WarehouseId.
        /// </summary>
        public ICollection<int> WarehouseIds { get; set; }
    }
}
