namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// The values 2 and 3 are disjoint filters, not steps of severity. Do not compare them as
    /// thresholds.
    /// </summary>
    public enum OverviewLevel
    {
            All = 0,
            OnlyWarningsAndErrors = 1,
            OnlyWarnings = 2,
            OnlyErrors = 3,
            // The level the view layer (013 LogOverviewPresenter) sets for an operator who asked for a detailed
            // progress log: every event is shown.
            DetailLevel = All,
        // Names the 014 LogOverviewView filters by; its radio items carry 0 (all), 2 (warnings), 3 (errors).
        Full = All,
        Warnings = OnlyWarnings,
        Errors = OnlyErrors
    }
}
