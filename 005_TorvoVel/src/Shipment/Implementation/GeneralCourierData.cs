/*
 * Plain courier data bag: optional insurance and cash-on-delivery amounts, COD currency, content
 * and order description.
 */
namespace TorvoVel.Shipment.Implementation;

public class GeneralCourierData
{
    public decimal? InsuranceAmount { get; set; }

    public decimal? CodAmount { get; set; }

    public string CodCurrency { get; set; }

    public string Content { get; set; }

    public string OrderDescription { get; set; }
}
