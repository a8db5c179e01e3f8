namespace Optima.Common.Logic.AiAssistant
{
    /// <summary>
    /// Wynik przetwarzania komendy Asystenta AI.
    /// </summary>
    public class AiAssistantCommandHandlingResult
    {
        /// <summary>
        /// An immutable pair of the success flag and the final message text.
        /// </summary>
        private readonly bool success;
        private readonly string description;

        public AiAssistantCommandHandlingResult(bool success, string description)
        {
            this.success = success;
            this.description = description;
        }

        /// <summary>
        /// Determinuje, czy operacja została wykonana poprawnie.
        /// </summary>
        public bool Success { get { return success; } }

        /// <summary> 
        /// Opis wyniku wykonania operacji.
        /// </summary>
        public string Description { get { return description; } }
    }
}
