/*
 * Holds one settlement line for a document: buyer and payer codes, document number and date, its
 * full and unsettled values, an integer settle type, and the actual and expected payment dates.
 * The dates are non-nullable, so an unset date reads as DateTime.MinValue.
 */
using System;

namespace TorvoVel.Settlements.Implementation;

public class Settlement : ISettlement
{
    public string CustomerBuyerCode { get; set; }
    public string CustomerPayerCode { get; set; }
    public DateTime DocumentDate { get; set; }
    public string DocumentNumber { get; set; }
    public decimal ValueDocument { get; set; }
    public decimal ValueNoSettled { get; set; }
    public int SettleType { get; set; }
    public DateTime PaymentDate { get; set; }
    public DateTime PaymentDateExpected { get; set; }
}
