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
        SmsTemplate = 1,

        /// <summary>
        /// The name the SMS template editor (014 SzablonSmsEdycjaView) opens its templates under: the SMS template.
        /// </summary>
        Targeted = SmsTemplate,

        /// <summary>
        /// The name 014 Wydruki/KonfiguracjaSzablonuMailView tests for the SMS templates (it then works under
        /// ProcedureId.KonfiguracjaSzablonuSMSView).
        /// </summary>
        Mobile = SmsTemplate
    }

    #endregion
}
