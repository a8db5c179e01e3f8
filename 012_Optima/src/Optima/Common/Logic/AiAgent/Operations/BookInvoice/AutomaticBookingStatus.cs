namespace Optima.Common.Logic.AiAgent.Operations.BookInvoice
{
    /// <summary>
    /// Must match with AutomaticBookingStatus enum on ai-backend side !!!!!
    /// </summary>
    public enum AutomaticBookingStatus : byte
    {
        /// <summary>
        /// Stored as a byte and must match the backend enum by number; zero is the default for
        /// invoices not booked by AI.
        /// </summary>
        NotBookedByAi = 0,

        BookedByAi = 1,

        BookedByAiNeedsVerification = 2
    }
}
