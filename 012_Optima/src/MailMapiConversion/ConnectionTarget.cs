namespace MailMapiConversion
{
    /// <summary>
    /// Rodzaj odbiorcy wiadomosci MAPI; wartosci jak w MAPI i Outlooku (MAPI_ORIG, MAPI_TO, MAPI_CC, MAPI_BCC),
    /// bo Recipient.Type trafia do nich bez zmian.
    /// </summary>
    internal enum ConnectionTarget
    {
        Unknown = 0,
        To = 1,
        Cc = 2,
        Bcc = 3
    }
}
