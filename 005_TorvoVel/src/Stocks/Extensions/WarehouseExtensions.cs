/*
 * Extension helpers on IWarehouse: one builds a two-line text from code and description, the other
 * tests whether a warehouse is a given warehouse or a virtual child of it.
 */
using System;
using System.Text;
using TorvoVel.Stocks.Warehouse;
using TorvoVel.Stocks.Implementation.Warehouse;

namespace TorvoVel.Stocks.Extensions
{
    public static class WarehouseExtensions
    {
        public static string ToLongString(this IWarehouse warehouse)
        {
            var sb = new StringBuilder();
            if (!String.IsNullOrWhiteSpace(warehouse.Code))
            {
                // The builder is still empty here, so only the description branch ever inserts a
                // line break; a blank code leaves the description alone on the first line.
                if (sb.Length > 0) sb.AppendLine();

                sb.AppendFormat("Kod: {0}", warehouse.Code);
            }

            if (!String.IsNullOrWhiteSpace(warehouse.Description))
            {
                if (sb.Length > 0) sb.AppendLine();

                sb.AppendFormat("Opis: {0}", warehouse.Description);
            }
            return sb.ToString();
        }

        public static bool IsPartOf(this IWarehouse warehouse, IWarehouse mainWarehouse)
        {
            // A null on either side returns false, and a non-virtual warehouse with a matching
            // ParentWarehouseId also returns false.
            if (warehouse != null && mainWarehouse != null && warehouse.Id == mainWarehouse.Id)
            {
                return true;
            }

            if (warehouse != null && mainWarehouse != null && warehouse.IsVirtual && warehouse.ParentWarehouseId == mainWarehouse.Id)
            {
                return true;
            }


            return false;
        }

    }
}
