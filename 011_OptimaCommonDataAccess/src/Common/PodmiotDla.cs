namespace Optima.Common.DataAccess.Common
{
    /// <summary>
    /// Przeznaczenie podmiotu.
    /// </summary>
    public enum PodmiotDla
    {
        /// <summary>
        /// eMail.
        /// </summary>
        eMail = 0,
        EMail = eMail,

        /// <summary>
        /// SMS.
        /// </summary>
        Sms = 1
    }
}
