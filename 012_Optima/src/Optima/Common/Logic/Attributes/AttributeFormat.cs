namespace Optima.Common.Logic.Attributes
{
    /// <summary>
    /// Format atrybutu.
    /// </summary>
    public enum AttributeFormat
    {
        /// <summary>
        /// Zero means no format; keep the numbers stable because they are stored as integers.
        /// </summary>
        None = 0,
        Text = 1,
        Number = 2,
        List = 3,
        Date = 4,
        Binary = 5,
        /// <summary>
        /// Long text: lists show its formatted field (as Binary) and it is not edited in place.
        /// </summary>
        Memo = 6
    }
}
