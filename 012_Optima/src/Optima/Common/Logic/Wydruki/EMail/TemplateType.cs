namespace Optima.Common.Logic.Wydruki.EMail
{
    #region TemplateType

    /// <summary>
    /// Określa rodzaj szablonu wysyłki.
    /// </summary>
    public enum TemplateType
    {
        /// <summary>
        /// Szablon EMail.
        /// </summary>
        EmailTemplate = 0,

        /// <summary>
        /// Szablon SMS.
        /// </summary>
        SmsTemplate = 1
    }

    #endregion
}
