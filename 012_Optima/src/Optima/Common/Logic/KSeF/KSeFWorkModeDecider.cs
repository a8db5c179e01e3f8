using System;
using Optima.Core.KSeF.Availability;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Statyczne mapowanie <see cref="KSeFSystemWorkMode"/> (publikowany przez serwer KSeF) na wartości
    /// konfiguracyjne klienta (kolumna <c>KSeF_WorkMode</c> w TraDaneKsef). Nie wykonuje żadnych operacji
    /// UI ani I/O.
    /// </summary>
    public static class KSeFWorkModeDecider
    {
        // Wartości kolumny KSeF_WorkMode: 1 = online, 2 = Offline24, 3 = niedostępność KSeF,
        // 4 = awaria, 5 = awaria całkowita.
        public const int Online = 1;
        public const int Offline24 = 2;
        public const int Unavailability = 3;
        public const int Failure = 4;
        public const int TotalFailure = 5;

        /// <summary>
        /// Decyduje, jak automatyczny health-check powinien zmienić (lub nie) tryb pracy z KSeF, porównując
        /// aktualny, faktycznie używany tryb (<paramref name="currentEffectiveMode"/>) z trybem zasugerowanym
        /// przez serwer (<paramref name="availability"/>). Przy sugestii online tryb Offline24 (<see cref="Offline24"/>)
        /// nie jest zmieniany — zostaje <see cref="KSeFWorkModeDecisionKind.NoChange"/>. Nieznany tryb sugerowany
        /// (np. Unknown) także skutkuje brakiem zmiany.
        /// </summary>
        public static KSeFWorkModeDecision Decide(
            int currentEffectiveMode,
            string currentPrevious,
            KSeFAvailabilityInfo availability)
        {
            // Unknown, or any server mode with no column value, maps to null, so nothing changes
            // and no outage window is written; a suggested Offline24 is the client's own mode and
            // changes nothing either.
            int? suggested = ToConfigWorkMode(availability.SuggestedWorkMode);
            if (suggested == null || suggested.Value == Offline24)
            {
                // Unknown/nieznane — nie wiemy, co proponować; nie ruszamy trybu (i nie zapisujemy okna).
                return KSeFWorkModeDecision.NoChange();
            }

            if (suggested.Value == Online)
            {
                // Wracamy na online tylko spod awarii; z Offline24 nie ruszamy.
                if (IsEmergency(currentEffectiveMode))
                {
                    // Previous holds the string form of the column value, so "2" restores
                    // Offline24 and any other value, including empty, restores Online.
                    int restored = currentPrevious == Offline24.ToString()
                        ? Offline24
                        : Online;
                    // Leaving an emergency clears Previous to empty and writes no outage window,
                    // so a later entry starts fresh.
                    return KSeFWorkModeDecision.For(
                        KSeFWorkModeDecisionKind.RestoreOnline,
                        restored,
                        String.Empty,
                        null,
                        null);
                }
                // A current Offline24 or Online stays as it is when the server suggests online.
                // Offline24 is left only through an emergency and its later exit.
                return KSeFWorkModeDecision.NoChange();
            }

            // Sugerowana awaria (niedostępność/awaria/awaria całkowita) zastępuje również tryb Offline24.
            if (!IsEmergency(currentEffectiveMode))
            {
                // Wejście w awarię: currentPrevious = Offline24, by wyjście go przywróciło.
                string entryPrevious = currentEffectiveMode == Offline24 ? Offline24.ToString() : String.Empty;
                // Entry from Offline24 stores "2" as Previous, so the later RestoreOnline returns
                // to Offline24 and not to Online.
                return KSeFWorkModeDecision.For(
                    KSeFWorkModeDecisionKind.EnterEmergency,
                    suggested.Value,
                    entryPrevious,
                    availability.OutageFrom,
                    availability.OutageTo);
            }

            // Już awaria — zmiana podtypu ustawia nowy tryb z nowym oknem przerwy, zachowując informację Previous.
            if (suggested.Value != currentEffectiveMode)
            {
                // Moving between emergency subtypes keeps the Previous stored at entry, so the
                // mode from before the first emergency survives the chain, e.g. 2 then 3 then 4
                // then back to 2.
                return KSeFWorkModeDecision.For(
                    KSeFWorkModeDecisionKind.ChangeEmergency,
                    suggested.Value,
                    currentPrevious,
                    availability.OutageFrom,
                    availability.OutageTo);
            }

            // Ten sam podtyp awarii. Awaria całkowita nie zapisuje okna; pozostałe podtypy odświeżają okno przerwy.
            if (currentEffectiveMode == TotalFailure)
            {
                // TotalFailure with the same suggestion returns NoChange, so its outage window is
                // never refreshed.
                return KSeFWorkModeDecision.NoChange();
            }

            // For the same subtype 3 or 4, only the outage window is rewritten from the latest
            // server data, and mode and Previous stay as they are.
            return KSeFWorkModeDecision.For(
                KSeFWorkModeDecisionKind.UpdateOutageWindow,
                currentEffectiveMode,
                currentPrevious,
                availability.OutageFrom,
                availability.OutageTo);
        }

        /// <summary>
        /// Lokalizowany opis stanu serwera KSeF do komunikatu.
        /// </summary>
        public static string DescribeStatus(KSeFSystemWorkMode suggestedMode)
        {
            switch (suggestedMode)
            {
                case KSeFSystemWorkMode.Normal:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Stan_Dostepny;
                case KSeFSystemWorkMode.Maintenance:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Stan_PraceSerwisowe;
                case KSeFSystemWorkMode.Failure:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Stan_Awaria;
                case KSeFSystemWorkMode.TotalFailure:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Stan_AwariaCalkowita;
                default:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Stan_Nieustalony;
            }
        }

        /// <summary>
        /// Statyczny opis wartości kolumny <c>KSeF_WorkMode</c> dla komunikatu.
        /// </summary>
        public static string DescribeMode(int mode)
        {
            switch (mode)
            {
                case Online:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Tryb_Online;
                case Offline24:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Tryb_Offline24;
                case Unavailability:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Tryb_Niedostepnosc;
                case Failure:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Tryb_AwariaKSeF;
                case TotalFailure:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Tryb_AwariaCalkowita;
                default:
                    return Optima.Common.Logic.Properties.Resources.KSeF_Tryb_Nieznany;
            }
        }

        /// <summary>
        /// Czy tryb jest jednym z trybów awaryjnych (3/4/5).
        /// </summary>
        private static bool IsEmergency(int mode)
        {
            return mode == Unavailability || mode == Failure || mode == TotalFailure;
        }

        /// <summary>
        /// Projekcja wartości config WorkMode na stan serwera; Unknown dla nieznanych wartości.
        /// </summary>
        public static KSeFSystemWorkMode ToSuggestedWorkMode(int configWorkMode)
        {
            // Not the exact inverse of ToConfigWorkMode for every input: unmapped integers give
            // Unknown here, and Unknown gives null there.
            switch (configWorkMode)
            {
                case Online:
                    return KSeFSystemWorkMode.Normal;
                case Offline24:
                    return KSeFSystemWorkMode.Offline;
                case Unavailability:
                    return KSeFSystemWorkMode.Maintenance;
                case Failure:
                    return KSeFSystemWorkMode.Failure;
                case TotalFailure:
                    return KSeFSystemWorkMode.TotalFailure;
                default:
                    return KSeFSystemWorkMode.Unknown;
            }
        }

        /// <summary>
        /// Odwrotna projekcja stanu serwera na wartość config WorkMode, null dla Unknown.
        /// </summary>
        public static int? ToConfigWorkMode(KSeFSystemWorkMode mode)
        {
            // Offline maps to 2, which Decide leaves as no change.
            switch (mode)
            {
                case KSeFSystemWorkMode.Normal:
                    return Online;
                case KSeFSystemWorkMode.Offline:
                    return Offline24;
                case KSeFSystemWorkMode.Maintenance:
                    return Unavailability;
                case KSeFSystemWorkMode.Failure:
                    return Failure;
                case KSeFSystemWorkMode.TotalFailure:
                    return TotalFailure;
                default:
                    return null;
            }
        }
    }
}
