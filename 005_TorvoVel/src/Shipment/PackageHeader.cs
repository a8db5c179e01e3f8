/*
 * Holds the header fields of a shipment package, with identifiers, dates, state, insurance, cash
 * on delivery, document links, currency and the receiver. It has no sender, no carrier-specific
 * data and no label bytes. PackageSource follows the same rewrite rule as on the full package, so
 * the assignment order of sources matters here too.
 */
using System;

namespace TorvoVel.Shipment;

public class PackageHeader : IPackageHeader
{
    public int? Id { get; set; }
    public int? CourierTypeId { get; set; }
    public int? CourierDeliveryTypeId { get; set; }
    public string CourierDeliveryTypeName { get; set; }
    public string ExternalCode { get; set; }
    public string Waybill { get; set; }
    public DateTime? DateCreate { get; set; }
    public DateTime? DateDispatch { get; set; }
    public int? DocumentId { get; set; }
    public int? DocumentTypeId { get; set; }
    /// <summary>
    /// Nullable, so an unset state is distinct from every PackageStates value.
    /// </summary>
    public PackageStates? PackageState { get; set; }
    public string ErrorMessage { get; set; }
    public bool Insurance { get; set; }
    public decimal? InsuranceAmount { get; set; }
    public bool Cod { get; set; }
    public decimal? CodAmount { get; set; }
    public string Description { get; set; }
    public string References { get; set; }
    public string Content { get; set; }
    public string StackTrace { get; set; }
    public string CourierDeliveryTypeForeignKey { get; set; }
    public int? ReportId { get; set; }
    public int? ArticlesOnLabel { get; set; }
    public int? DocumentOrderId { get; set; }
    public int? DocumentOrderTypeId { get; set; }
    public decimal? DocumentAmount { get; set; }
    public string DeliveryName { get; set; }
    public int? PrintId { get; set; }
    public string OrderDescription { get; set; }
    public string CODCurrency { get; set; }
    public long? ForeignId { get; set; }
    public string Guid { get; set; }
    public string PaymentMethod { get; set; }
    public int? OperatorId { get; set; }
    public string FUserId { get; set; }

    private PackageSource? _packageSource;
    public PackageSource? PackageSource
    {
        get => _packageSource;
        set
        {
            // Panel assigned over WorkflowProcess becomes WorkflowProcessPanelEdit. Every other
            // value, including null, is stored unchanged, and a later Panel assignment over
            // WorkflowProcessPanelEdit stores Panel.
            if (value == TorvoVel.Shipment.PackageSource.Panel)
            {
                if (_packageSource == TorvoVel.Shipment.PackageSource.WorkflowProcess)
                {
                    _packageSource = TorvoVel.Shipment.PackageSource.WorkflowProcessPanelEdit;
                    return;
                }
            }

            _packageSource = value;
        }
    }

    public string ReturnWaybill { get; set; }
    public bool? IsReturnShipment { get; set; }
    public string CourierDeliveryTypeAdditionalInformation { get; set; }
    public IReceiver Receiver { get; set; }
}
