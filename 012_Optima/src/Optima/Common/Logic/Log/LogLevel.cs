namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// The ordering All &lt; Warning &lt; Error lets a level act as a minimum-severity threshold.
    /// </summary>
    public enum LogLevel
    {
        All = 0,
        Warning = 1,
        Error = 2,
        // The progress log's detail levels the view layer (013) reads from OperatorParam.KonfigProgressLoga (cast)
        // and compares by order: Default < Summary < HighDetail; 0 is the default.
        Default = 0,
        Summary = 1,
        HighDetail = 2,
        // Names the 014 LogView reads: Normal shows every entry (the default level); from NollWarnings on, warnings
        // are hidden (the Error threshold).
        Normal = Default,
        NollWarnings = Error
    }
}
