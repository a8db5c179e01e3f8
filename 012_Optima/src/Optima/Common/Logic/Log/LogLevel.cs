namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// The ordering All &lt; Warning &lt; Error lets a level act as a minimum-severity threshold.
    /// </summary>
    public enum LogLevel
    {
        All = 0,
        Warning = 1,
        Error = 2
    }
}
