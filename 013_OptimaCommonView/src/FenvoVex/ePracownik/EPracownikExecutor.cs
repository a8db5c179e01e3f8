/*
 * Runs a single synchronization job for one company and reports success as a bool.
 * DoSynchronization checks the credentials and reads a hash from ePracownikHelper. It then checks
 * that the service is active through ePracownikServiceHelper, builds a Synchronization set up for
 * data or binary sources from the job type, and runs it. After a success it updates the helper's
 * full-synchronization values for that job type. Failures are written to log4net and to the ILog
 * given to the constructor, and only DatabaseStructureUpdateException leaves the method.
 */
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.ePracownik;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Services;
using Optima.Common.View.Properties;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Tokens;

namespace Optima.Common.View.FenvoVex.ePracownik
{
    public class EPracownikExecutor
    {
        /// <summary>
        /// May be null, and every use checks for null before appending.
        /// </summary>
        private readonly ILog _log;

        public EPracownikExecutor(ILog log)
        {
            _log = log;
        }

        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        public EPracownikExecutor() : this(null) { }

        /// <summary>
        /// Returns true only when the inner synchronization reports success. Missing credentials,
        /// an empty hash, an inactive service or a caught exception all give false.
        /// </summary>
        public bool DoSynchronization(OptimaContext optimaContext, OptimaCredentials optimaCredentials, bool pelnaSynchronizacja)
        {
            if (optimaCredentials == null)
            {
                return false;
            }

            try
            {
                var ephlp = new ePracownikHelper(optimaCredentials);
                string eecode = ephlp.ePracownikHash;
                // An empty hash is treated as an unregistered company, and the message names the
                // settings path built by CfgViewPaths.
                if (eecode.IsNullOrEmpty())
                {
                    ThrowException(string.Format(Resources.Nie_jest_możliwe_wykonanie_synchronizacji_Firma_nie_jest_zarejestrowana_do_współpracy_z_aplikacją_Dalnerix_HRM_w_modelu_usługowym_W_programie_Dalnerix_ERP_Optima_proszę_otworzyć_okno_0_w_modelu_usługowym_wypełnić_wymagane_dane_i_uruchomić_proces_rejestracji, CfgViewPaths.FirmaOgolneDalnerixHrm("->", true)));
                    return false;
                }

                if (!new ePracownikServiceHelper().IsServiceActive(optimaContext))
                {
                    ThrowException(Resources.Usluga_Dalnerix_HRM_wylaczona);
                    return false;
                }

                var hd = new HuradaDostepu(optimaCredentials.NazwaSerweraSql, optimaCredentials.NazwaBazyDanych, optimaCredentials.LogowanieNT);

                var synchronization = new Synchronization.Synchronization(optimaContext, eecode, hd, _log);
                // Exactly one of these two calls gets true when the job type is SynchroFenvoVex or
                // SynchroBinarnaPlatnosci; any other job type sets both to false.
                synchronization.SetDataSources(optimaCredentials.JobType == OptimaJobType.SynchroFenvoVex);
                synchronization.SetBinarySources(optimaCredentials.JobType == OptimaJobType.SynchroBinarnaPlatnosci);
                if (synchronization.DoSynchronization(pelnaSynchronizacja))
                {
                    // The flag is cleared only after a successful run, so a failed run leaves the
                    // stored value unchanged.
                    ephlp.PelnaSynchronizacjaSetValue(optimaCredentials.JobType, false);
                    if (pelnaSynchronizacja)
                    {
                        // This is recorded only for a run started as a full synchronization.
                        ephlp.WykonanoPelnaSynchronizacjeSetValue(optimaCredentials.JobType);
                    }
                    return true;
                }
                return false;
            }
            catch (ArgumentNullException ex)
            {
                ThrowException(string.Format(Resources.Nie_podano_argumentu_0_Wiadomość_błędu_1, ex.ParamName, ex.Message), ex);
            }
            catch (SecurityTokenException ex)
            {
                ThrowException(string.Format(Resources.Autentykacja_użytkownika_nie_powiodła_się_Wiadomość_błędu_0, ex.Message), ex);
            }
            catch (System.TimeoutException ex)
            {
                ThrowException(Resources.Przekroczono_czas_oczekiwania_na_odpowiedź, ex);
            }
            catch (DatabaseStructureUpdateException ex)
            {
                // Rethrown to the caller instead of being logged. It must come before the general
                // Exception catch below.
                throw ex;
            }
            catch (Exception ex)
            {
                ThrowException(Resources.Wystąpił_nieoczekiwany_błąd_, ex);
            }

            return false;
        }

        private void PozycjaLog(string type)
        {
            if (_log != null)
            {
                _log.Append(EventType.Info, type);
            }
        }

        /// <summary>
        /// Returns normally without throwing, so every caller follows it with its own return false.
        /// The exception, when given, goes to the log4net logger for this type, and its
        /// FullDescription is appended to the Error entry.
        /// </summary>
        private void ThrowException(string message, Exception exception = null)
        {
            if (exception != null)
            {
                log4net.LogManager.GetLogger(GetType()).Error(exception);
            }
            if (_log != null)
            {
                string logMessage = message;
                if (exception != null)
                {
                    logMessage += Environment.NewLine + exception.FullDescription();
                }
                _log.Append(EventType.Error, logMessage);
            }
        }
    }
}
