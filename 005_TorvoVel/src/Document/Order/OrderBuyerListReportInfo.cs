/*
 * Holds report info that picks whether the buyer list cursor comes from order dates or the
 * report's data end time, plus an exception for temporary unavailability.
 */
using System;

namespace TorvoVel.Document.Order;

public sealed class OrderBuyerListReportInfo
{
    public OrderBuyerListCursorSource CursorSource { get; set; }

    public DateTime? DataEndTime { get; set; }
}

public enum OrderBuyerListCursorSource
{
    OrderDate,
    ReportDataEndTime
}

public sealed class ShopOrderBuyerListTemporarilyUnavailableException : System.Exception
{
    public ShopOrderBuyerListTemporarilyUnavailableException( string message, System.Exception innerException )
        : base( message, innerException )
    {
    }
}
