/*
 * Maps a courier service id to the name of the waybill setting that holds its insurance amount,
 * returning null for a missing or unlisted id.
 */
using TorvoVel.Context;
using System.Collections.Generic;

namespace TorvoVel.Shipment.Mapper;

public class CourierInsuranceAmountCodeMapper
{
    /// <summary>
    /// Values are nameof strings, so they follow renames of the setting members; several couriers
    /// share one name, but a repeated key would make the static initializer throw.
    /// </summary>
    private static readonly Dictionary<int, string> InsuranceAmountCodes = new Dictionary<int, string>
    {
        { ( int ) CourierServiceIds.DHL_EXPRESS, nameof( WaybillSettingsCode.InsuranceAmountDHL ) },
        { ( int ) CourierServiceIds.POCZTA_POLSKA_PRIORYTET, nameof( WaybillSettingsCode.DefaultInsurance ) },
        { ( int ) CourierServiceIds.DPD_POLAND, nameof( WaybillSettingsCode.DPDInsurance ) },
        { ( int ) CourierServiceIds.WELBELIO_ENDU, nameof( WaybillSettingsCode.DefaultInsurance ) },
        { ( int ) CourierServiceIds.FEDEX, nameof( WaybillSettingsCode.FedexInsurance ) },
        { ( int ) CourierServiceIds.DPD_GERMANY, nameof( WaybillSettingsCode.DPDDEInsurance ) },
        { ( int ) CourierServiceIds.FEDEX_WB, nameof( WaybillSettingsCode.FedexInsurance ) },
        { ( int ) CourierServiceIds.PELROTRA, nameof( WaybillSettingsCode.PelrotraInsurance ) }
    };

    public string Map( int? courierId )
    {
        if( !courierId.HasValue )
            return null;

        // Ids outside the eight listed entries give null rather than throwing.
        return InsuranceAmountCodes.TryGetValue( courierId.Value, out var insuranceAmountCode )
               ? insuranceAmountCode
               : null;
    }
}
