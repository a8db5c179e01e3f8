namespace TorvoVel.Context
{
    /// <summary>
    /// Courier services the platform ships with; CourierInsuranceAmountCodeMapper keys its settings by these ids.
    /// </summary>
    public enum CourierServiceIds
    {
        DHL_EXPRESS = 1,
        POCZTA_POLSKA_PRIORYTET,
        DPD_POLAND,
        WELBELIO_ENDU,
        FEDEX,
        DPD_GERMANY,
        FEDEX_WB,
        PELROTRA
    }
}
