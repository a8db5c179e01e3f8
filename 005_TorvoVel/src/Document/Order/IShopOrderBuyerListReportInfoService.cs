/*
 * Looks up buyer list report info for a given request id.
 */
using TorvoVel.Context;
using System.Data.SqlClient;

namespace TorvoVel.Document.Order;

public interface IShopOrderBuyerListReportInfoService
{
    OrderBuyerListReportInfo GetOrderBuyerListReportInfo( string requestId );
}
