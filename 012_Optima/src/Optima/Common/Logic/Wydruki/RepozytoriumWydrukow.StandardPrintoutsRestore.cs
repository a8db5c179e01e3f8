/*
 * Restores the standard printout definitions for the company database through the context's
 * configuration object, running the restore as a logged task that reports progress.
 */
using CDNBase;
using Optima.Common.Logic.Log;

namespace Optima.Common.Logic.Wydruki
{
    public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
    {
        /// <summary>
        /// Przywraca definicje wydrukow standardowych dla firmowej bazy danych.
        /// </summary>
        public void PrzywrocWydrukiStandardowe()
        {
            IConfiguration Configuration = OptimaContext.Instance.Configuration;
            Task2Log.FormatInfoToUser("Rozpoczęcie auto-modyfikacji wydruków.");

            // A missing configuration ends the run after logging an error, so nothing is restored.
            if (Configuration == null)
            {
                Task2Log.FormatError("Auto-modyfikacja wydruków przerwana. Nie udało się pobrać dostępu do repozytorium wydruków.");
                return;
            }

            // The progress sink is attached before the restore and detached in finally, so it is
            // released even when RestoreStdPrintouts throws.
            Task2Log.Task((IProgressEvents p) => {
                Configuration.AdviseProgress(p);
                try
                {
                    Configuration.RestoreStdPrintouts();
                }
                finally
                {
                    Configuration.UnAdviseProgress();
                }
            }, "PrzywrocStandardoweWydruki", logExceptionAsError: Task2Log.ShowErrors.No);

        }
    }
}
