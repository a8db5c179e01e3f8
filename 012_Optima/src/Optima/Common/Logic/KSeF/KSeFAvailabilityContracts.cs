// Contracts of Optima.Core's KSeF availability check (Optima.Core.KSeF.Availability), which are not in the first
// commit: what the work-mode code (KSeFAvailabilityGateway, KSeFWorkModeDecider, KSeFAvailabilityTestOverride) reads.
using System;

namespace Optima.Core.KSeF.Availability
{
    /// <summary>Stan KSeF ogloszony przez Ministerstwo Finansow (komunikaty "Latarni").</summary>
    public enum KSeFSystemWorkMode
    {
        Unknown = 0,
        Normal = 1,
        Offline = 2,
        Maintenance = 3,
        Failure = 4,
        TotalFailure = 5,
        VerificationMode = 6,

        /// <summary>Nazwy, ktorych uzywaja wywolujacy: "AVAILABLE" to stan Normal, stan nieustalony to Unknown.</summary>
        Available = Normal,
        Undetermined = Unknown
    }

    /// <summary>Srodowisko KSeF, ktorego stan sie sprawdza.</summary>
    public enum KSeFAvailabilityEnvironment
    {
        Production = 0,
        Test = 1,
        Demo = 2
    }

    /// <summary>Stan KSeF i okno niedostepnosci (od-do, koniec null - bez konca), z tytulem ostatniego komunikatu.</summary>
    public class KSeFAvailabilityInfo
    {
        public KSeFAvailabilityInfo(KSeFSystemWorkMode suggestedWorkMode, DateTimeOffset? outageFrom = null, DateTimeOffset? outageTo = null, string title = null)
        {
            SuggestedWorkMode = suggestedWorkMode;
            OutageFrom = outageFrom;
            OutageTo = outageTo;
            Title = title;
        }

        public KSeFSystemWorkMode SuggestedWorkMode { get; }
        public DateTimeOffset? OutageFrom { get; }
        public DateTimeOffset? OutageTo { get; }
        public string Title { get; }
    }
}
