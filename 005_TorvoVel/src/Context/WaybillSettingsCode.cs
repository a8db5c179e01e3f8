namespace TorvoVel.Context
{
    /// <summary>
    /// Names of the waybill settings; a setting is stored under its member name.
    /// </summary>
    public enum WaybillSettingsCode
    {
        DefaultInsurance,
        InsuranceAmountDHL,
        DPDInsurance,
        DPDDEInsurance,
        FedexInsurance,
        PelrotraInsurance
    }
}
