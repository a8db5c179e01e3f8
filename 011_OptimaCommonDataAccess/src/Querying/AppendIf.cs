namespace Optima.Common.DataAccess.Querying
{
    /// <summary>
    /// Describes condition which has to be met to append a value to a list.
    /// </summary>
    public enum AppendIf
    {
        /// <summary>
        /// Value is appended if a given condition is met.
        /// </summary>
        IsTrue = 1,

        /// <summary>
        /// Value is appended if a given condition is not met.
        /// </summary>
        IsFalse = 2,

        /// <summary>
        /// Value is appended when it's not empty.
        /// </summary>
        NotEmpty = 3
    }
}
