namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Stan wiadomosci SMS zapisany w rekordzie Optimy (IOptimaSms.Status, kolumna SMS_Status). Lista SMS
    /// (SmsListaDataProvider) traktuje 0 jako wiadomosc jeszcze niewyslana; SmsSendingService oznacza przyjeta przez
    /// serwis jako wyslana do serwera.
    /// </summary>
    public enum OptimaMsgStatus
    {
        NIEWYSLANY = 0,
        WYSLANY_DO_SERWERA = 1
    }
}
