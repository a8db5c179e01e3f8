namespace Optima.Common.Logic.Messages
{
    /// <summary>
    /// The members have no explicit values, so their numbers follow declaration order from Abort =
    /// 0. Reordering changes any stored or COM-passed value.
    /// </summary>
    public enum ViewResult
    {
        Abort,    // We've aborted.
        Cancel,   // Cancel
        Ignore,   // Screw it, we'll do it later.
        No,       // No to this prompt.
        None,     // Nothing.
        OK,       // OK to this prompt.
        Retry,    // Try the operation again.
        Yes,      // Why yes we want that prompted action to be taken.
        /// <summary>The message's button that opens the configuration window (014 IWDUIHelper compares with it).</summary>
        OpenConfigurationWindow,
        /// <summary>The message's "all" answer (014 ApfinoOptimaFlow compares with it).</summary>
        All
    }
}
