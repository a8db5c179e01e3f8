using System.Collections.Generic;
using EmploymentHistory;
using SickLeave;

namespace EmploymentTermination
{
    /// <summary>
    /// Dane pracownika wysylane do agenta AI rekomendujacego dane rozwiazania umowy (TerminationDataRepository.BuildRequest).
    /// </summary>
    public class EmploymentTerminationData
    {
        public string TerminationReason { get; set; }
        public string BirthDate { get; set; }
        public string EmploymentStartDate { get; set; }
        public List<EmploymentHistoryEntry> EmploymentHistory { get; set; }
        public SickLeaveLimits BenefitLimits { get; set; }
    }
}

namespace EmploymentHistory
{
    /// <summary>Zdarzenie z historii zatrudnienia (np. nieobecnosc nieusprawiedliwiona).</summary>
    public class EmploymentHistoryEntry
    {
        public string Date { get; set; }
        public string EventType { get; set; }
        public string Description { get; set; }
    }
}

namespace SickLeave
{
    /// <summary>Wykorzystanie i limit dni zasilku chorobowego.</summary>
    public class SickLeaveLimits
    {
        public int SickLeaveDaysUsed { get; set; }
        public int SickLeaveDaysLimit { get; set; }
    }
}
