/*
 * Starts the HR synchronization either in a progress window or silently. With a parent view,
 * DoSynchronization opens a progress log whose worker runs on a new thread and performs the data
 * job and then the binary job, both through one EPracownikExecutor writing into that log. In that
 * case it returns 1 whatever the outcome. Without a view it runs one job on the calling thread and
 * returns the executor's result converted with ToInt. Every run builds OptimaCredentials from the
 * context's login data.
 */
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Services;
using Optima.Common.View.Properties;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Optima.Common.View.FenvoVex.ePracownik
{
    public class EPracownikSynchro
    {
        private readonly OptimaContext _context;
        private readonly IView _parentView;
        private readonly log4net.ILog _log;

        public EPracownikSynchro(OptimaContext context, IView parentView)
        {
            _context = context;
            _parentView = parentView;
            _log = log4net.LogManager.GetLogger(typeof(EPracownikSynchro));
        }

        /// <summary>
        /// jobType picks the job and fullSynchro applies to it. For example, SynchroFenvoVex with
        /// true calls OpenProgress(true, true, false, true), so the binary job is skipped even
        /// though its full flag is true.
        /// </summary>
        public int DoSynchronization(OptimaJobType jobType, bool fullSynchro)
        {
            if (_parentView != null)
            {
                OpenProgress(jobType == OptimaJobType.SynchroFenvoVex, fullSynchro, jobType == OptimaJobType.SynchroBinarnaPlatnosci, fullSynchro);
                return 1;
            }

            var ep = new EPracownikExecutor();
            var cr = LoginCredentials();
            // LoginCredentials leaves JobType unset, and the executor uses it to choose sources
            // and the flags it updates.
            cr.JobType = jobType;
            return ep.DoSynchronization(_context, cr, fullSynchro).ToInt();
        }

        private OptimaCredentials LoginCredentials()
        {
            return new OptimaCredentials
            {
                NazwaSerweraSql = _context.LoginData.ServerName,
                NazwaBazyDanych = _context.LoginData.Login.Firm.Database,
                LogowanieNT = _context.LoginData.Login.Firm.Trusted_Connection.Condition(),
            };
        }

        private void OpenProgress(bool dataSynchro, bool dataFullSynchro, bool binarySynchro, bool binaryFullSynchro)
        {
            // The using block disposes the appender once OpenProgress returns, which detaches the
            // file log named by CreateLogFilePath.
            using (var log4NetAppender = new Log4NetAppender())
            {
                string logName = "ePracownik";
                string logFilePath = CreateLogFilePath(logName);
                log4NetAppender.Attach(logName, logFilePath);

                _log.Info("Synchronizacja danych z aplikacją Dalnerix HRM w modelu usługowym");
                ILog log = _context.LogManager.Start("Synchronizacja danych z aplikacją Dalnerix HRM w modelu usługowym");
                // An exception from the worker is appended as an error, its open levels are closed
                // back to the parent, and it is marked handled.
                log.AdviseException += (s, args) =>
                {
                    ILog l = (ILog)s;
                    l.Append(EventType.Error, args.Exception.Message);
                    l.CloseLevels(LogCloseLevelType.Parent);

                    args.Handled = true;
                };
                log.AllowStop = false;
                // The worker receives this same log, so its levels and entries appear in the
                // progress window.
                log.Advise(l => Synchronization(dataSynchro, dataFullSynchro, binarySynchro, binaryFullSynchro, l), LogAdviseThreading.RunInNewThread);
                log.CloseLevels(LogCloseLevelType.Parent);

                _context.LogManager.OpenProgress(log, _parentView, OpenProgressOptions.Stop | OpenProgressOptions.ChangeCheckInterval);
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        void Synchronization(bool dataSynchro, bool dataFullSynchro, bool binarySynchro, bool binaryFullSynchro, ILog log)
        {
            var executor = new EPracownikExecutor(log);
            var cr = new OptimaCredentials
            {
                NazwaSerweraSql = _context.LoginData.ServerName,
                NazwaBazyDanych = _context.LoginData.Login.Firm.Database,
                LogowanieNT = _context.LoginData.Login.Firm.Trusted_Connection.Condition(),
            };
            bool dataResult = false;
            bool binaryResult = false;
            if (dataSynchro)
            {
                string fullOrDifferentialSynchroType = dataFullSynchro
                    ? Resources.EPracownikSynchro_Pelna
                    : Resources.EPracownikSynchro_Roznicowa;
                string synchroType = string.Format(Resources.EPracownikSynchro_0_synchronizacja_danych_kadrowo_placowych, fullOrDifferentialSynchroType);
                _log.Info(synchroType);
                log.OpenLevel(synchroType);
                cr.JobType = OptimaJobType.SynchroFenvoVex;
                dataResult = executor.DoSynchronization(_context, cr, dataFullSynchro);
                log.CloseLevel();

                if (dataResult)
                {
                    log.Append(EventType.Info, Resources.EPracownikSynchro_Wykonano_synchronizacje_danych_kadrowo_placowych);
                }
            }

            // A stop request is checked only here, between the two jobs.
            if (log.StopRequested)
            {
                return;
            }

            if (binarySynchro)
            {
                string fullOrDifferentialSynchroType = binaryFullSynchro
                    ? Resources.EPracownikSynchro_Pelna
                    : Resources.EPracownikSynchro_Roznicowa;
                string synchroType = string.Format(Resources.EPracownikSynchro_0_synchronizacja_danych_binarnych, fullOrDifferentialSynchroType);
                _log.Info(synchroType);
                log.OpenLevel(synchroType);
                cr.JobType = OptimaJobType.SynchroBinarnaPlatnosci;
                binaryResult = executor.DoSynchronization(_context, cr, binaryFullSynchro);
                log.CloseLevel();

                if (binaryResult)
                {
                    log.Append(EventType.Info, Resources.EPracownikSynchro_Wykonano_synchronizacje_danych_binarnych);
                }
            }

            // The closing message is written when at least one job succeeded.
            if (dataResult || binaryResult)
            {
                log.Append(EventType.Info, Resources.EPracownikSynchro_Zakonczono_synchronizacje_danych);
            }
        }

        /// <summary>
        /// Joins the company name, a fixed middle part and the operator's acronym, read after
        /// casting OperatorParam to CDNBase.IParametryOperatora.
        /// </summary>
        private string CreateLogFilePath(string logName)
        {
            return _context.OptimaAccess.LoginInfo.Firm.Name + "_Dalnerix_HRM_" + ((CDNBase.IParametryOperatora)_context.OptimaAccess.LoginInfo.OperatorParam).Akronim;
        }

        /// <summary>
        /// Reads the ZainstalowanyEPracownik flag from a new ConfigService over the context.
        /// </summary>
        public bool IsActive()
        {
            return new ConfigService(_context).ZainstalowanyEPracownik;
        }
    }
}
