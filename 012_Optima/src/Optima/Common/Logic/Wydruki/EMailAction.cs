namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Values 0-4 are requests, and 5 and 6 are results reported back. The numbers are explicit and
    /// must stay fixed.
    /// </summary>
    public enum EMailAction
    {
        Cancel = 0,
        SetParametersOnly = 1,
        Save = 2,
        Send = 3,
        SaveOrSend = 4,
        Saved = 5,
        Sent = 6,
        // SMS actions 014's SmsFromContext sets and reads (named with no number: in order after Sent).
        WyslijDoPodmiotu = 7,
        WyslijIArchiwizuj = 8,
        WyslijDoKlienta = 9,
        WyslijDoSiebie = 10,
        Archiwum = 11
    }
}
