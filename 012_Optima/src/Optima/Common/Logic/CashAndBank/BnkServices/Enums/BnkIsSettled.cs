namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// BZd_Rozliczono of a payment: 1 is not settled (the code stored by the EUR payment settlement,
    /// SettleEurPaymentCommand's @NotSettled).
    /// </summary>
    public enum BnkIsSettled
    {
        NotSettled = 1
    }
}
