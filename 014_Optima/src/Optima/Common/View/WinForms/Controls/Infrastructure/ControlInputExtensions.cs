namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Input text helpers of the editors' DoParseEditValue overrides (OpTextAreaRepositoryItem,
    /// OpButtonEditRepositoryItem, OpDropDownRepositoryItem, OpDateEdit).
    /// </summary>
    internal static class ControlInputExtensions
    {
        /// <summary>
        /// Cuts the white characters at the right end of the entered text.
        /// </summary>
        public static string TrimEndControlInput(this string text)
        {
            return text.TrimEnd();
        }
    }
}
