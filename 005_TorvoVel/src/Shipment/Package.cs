/*
 * Holds a full shipment package. It carries the sender, the receiver, one data slot per supported
 * carrier, a generic CourierData slot, and header fields for documents, cash on delivery,
 * insurance, labels and errors. Most members are plain properties. PackageSource is the exception:
 * its setter rewrites one transition, so the order in which sources are assigned changes the
 * stored result.
 */
using System;
using TorvoVel.Sender;

namespace TorvoVel.Shipment;

public class Package : IPackage
{
    /// <summary>
    /// Each carrier has its own nullable slot. This class does not tie any slot to CourierTypeId or
    /// check that only one is filled; callers choose which one to read.
    /// </summary>
    public ISender Sender { get; set; }
    public ICourierDataPaczkaWRuchu CourierDataPaczkaWRuchu { get; set; }
    public ICourierDataKex CourierDataKex { get; set; }
    public ICourierDataGoGlobal CourierDataGoGlobal { get; set; }
    public ICourierDataGLS_CZ CourierDataGLS_CZ { get; set; }
    public ICourierDataGLS_HU CourierDataGLS_HU { get; set; }
    public ICourierDataGLS_SK CourierDataGLS_SK { get; set; }
    public ICourierDataGLS_RO CourierDataGLS_RO { get; set; }
    public ICourierDataSwiatPrzesylek CourierDataSwiatPrzesylek { get; set; }
    public ICourierDataGLS_PL CourierDataGLS_PL { get; set; }
    public ICourierDataInpostPaczkomaty CourierDataInpostPaczkomaty { get; set; }
    public ICourierDataAllegroOne CourierDataAllegroOne { get; set; }
    public ICourierDataWysylamZAllegro CourierDataWysylamZAllegro { get; set; }
    public ICourierDataDPD CourierDataDPD { get; set; }
    public ICourierDataPocztaPolska CourierDataPocztaPolska { get; set; }
    public ICourierDataDHL CourierDataDHL { get; set; }
    public ICourierDataOmnisell CourierDataOmnisell { get; set; }
    public ICourierDataOlza CourierDataOlza { get; set; }
    public ICourierDataFedex CourierDataFedex { get; set; }
    public ICourierDataEuropaczka CourierDataEuropaczka { get; set; }
    public ICourierDataMeest CourierDataMeest { get; set; }
    public ICourierDataUps CourierDataUPS { get; set; }
    public ICourierDataDPD_DE CourierDataDPD_DE { get; set; }
    public ICourierDataFedexInternational CourierDataFedexInternational { get; set; }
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
    /// Nullable, so a package whose state was never set is distinct from any defined PackageStates
    /// value.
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
    public string PaymentMethod { get; set; }
    public string DeliveryName { get; set; }
    public string Currency { get; set; }
    public string StackTrace { get; set; }
    public int? ReportId { get; set; }
    public int? ArticlesOnLabel { get; set; }
    public int? DocumentOrderId { get; set; }
    public int? DocumentOrderTypeId { get; set; }
    public decimal? DocumentAmount { get; set; }
    public int? PrintId { get; set; }
    /// <summary>
    /// Label bytes are kept together with LabelFileExtension, which records what format the bytes
    /// are in.
    /// </summary>
    public byte[] LabelData { get; set; }
    public string LabelFileExtension { get; set; }
    public string OrderDescription { get; set; }
    public string CODCurrency { get; set; }
    public long? ForeignId { get; set; }
    public string Guid { get; set; }
    public string CourierDeliveryTypeForeignKey { get; set; }
    public int? OperatorId { get; set; }

    /// <summary>
    /// A carrier-neutral slot beside the carrier-specific ones; nothing here keeps it in step with
    /// them.
    /// </summary>
    public ICourierData CourierData { get; set; }

    /// <summary>
    /// The backing field is needed because the setter below can store a different value than the
    /// one assigned.
    /// </summary>
    private PackageSource? _packageSource;
    public PackageSource? PackageSource
    {
        get => _packageSource;
        set
        {
            // The enum is qualified with its namespace because the property shares its name.
            if (value == TorvoVel.Shipment.PackageSource.Panel)
            {
                // Assigning Panel while the source is WorkflowProcess stores
                // WorkflowProcessPanelEdit instead, keeping the record that the package came from
                // a workflow. Example: WorkflowProcess then Panel gives WorkflowProcessPanelEdit.
                // Assigning Panel again then stores Panel, since the current value is no longer
                // WorkflowProcess. Panel then WorkflowProcess gives WorkflowProcess.
                if (_packageSource == TorvoVel.Shipment.PackageSource.WorkflowProcess)
                {
                    _packageSource = TorvoVel.Shipment.PackageSource.WorkflowProcessPanelEdit;
                    return;
                }
            }

            // Every other assignment, including null, is stored as given.
            _packageSource = value;
        }
    }

    public string FUserId { get; set; }
    public string ReturnWaybill { get; set; }
    public bool? IsReturnShipment { get; set; }
    public string CourierDeliveryTypeAdditionalInformation { get; set; }
    public ICourierDataPelrotra CourierDataPelrotra { get; set; }
    public IReceiver Receiver { get; set; }
}
