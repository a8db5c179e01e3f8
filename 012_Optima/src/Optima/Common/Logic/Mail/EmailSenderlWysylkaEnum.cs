namespace Optima.Common.Logic.Mail
{
    /// <summary>
    /// Immediate send is 0, so it is the default value. The other members save drafts or send in
    /// the background.
    /// </summary>
    public enum EmailSenderlWysylkaEnum
    {
        WysylkaNatychmiast = 0, 
        ZapisKopieRobocze = 1,
        WysylkaWTle = 2,
        /// <summary>Name EmailSender uses for the immediate send (save, then send).</summary>
        ZapisWyslij = WysylkaNatychmiast
    };
}
