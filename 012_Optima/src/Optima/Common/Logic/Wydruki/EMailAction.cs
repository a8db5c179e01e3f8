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
        Sent = 6
    }
}
