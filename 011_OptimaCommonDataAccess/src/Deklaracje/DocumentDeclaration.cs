namespace Optima.Common.Enums
{
    /// <summary>
    /// Declaration kinds (DkN_TypDeklar) of the declaration lists. The first commit gives no numbers
    /// for them: they follow TypDeklaracji's codes in order (after 503).
    /// </summary>
    public enum DocumentDeclaration
    {
        CIT10Z = 504,
        CIT8E = 505
    }
}
