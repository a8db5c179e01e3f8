/*
 * Keeps the link to an external BI integration component, which is loaded by reflection from a DLL
 * under the application path. Login creates the integration object with the operator's credentials
 * and then starts activation. Activation runs on a BackgroundWorker. It connects to the BI
 * database if it is not yet connected. If the configuration says operator synchronization is
 * needed, it calls Synchronize and clears that setting when the call succeeds. The class also
 * caches whether the logged-in operator has BI analyses turned off. Clear drops the object and
 * cached state, and ResetSyncState clears the cache and runs activation again.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;
using System.Dynamic;

namespace Optima.Common.Logic.AnalizyBI
{
    public class BiAnalyses
    {
        /// <summary>
        /// Null means not read yet. The HasCurrentOperatorDisabledAnalyses getter fills it, and
        /// Clear and ResetSyncState set it back to null.
        /// </summary>
        private bool? hasCurrentOperatorDisabledAnalyses;

        // A reference to the main BI assembly
        Assembly _BiApiAssembly = null;
        /// <summary>
        /// Typed as dynamic so that IsBiDatabaseConnected() and Synchronize() are bound at run
        /// time. It stays null until Login finds the DLL, and while it is null, connecting and
        /// synchronizing do nothing.
        /// </summary>
        dynamic _BiIntegrationObject = null;
        private readonly OptimaContext _context;
        private bool _isBiDatabaseConnected = false;
        /// <summary>
        /// Set by ActivateBi and cleared in ActivationCompleted, so only one worker is started at a
        /// time.
        /// </summary>
        private bool _activationInProgress;

        public BiAnalyses(OptimaContext context)
        {
            _context = context;
        }

        public object BiIntegrationObject
        {
            get
            {
                return _BiIntegrationObject;
            }
        }

        public bool HasCurrentOperatorDisabledAnalyses
        {
            get
            {
                if (hasCurrentOperatorDisabledAnalyses.HasValue)
                    return hasCurrentOperatorDisabledAnalyses.Value;

                // Returns false without caching it, so a later call tries the query again once the
                // context is ready.
                if (_context.OptimaAccess == null || _context.Data == null || _context.Data.SqlUtils == null)
                    return false;

                Int32? loggedOperatorId = _context.OptimaAccess.GetLoggedOperatorId();
                if (!loggedOperatorId.HasValue)
                    return false;

                string query = $"SELECT Ope_UzywaAnalizBI FROM CDN.Operatorzy WHERE Ope_OpeID = {loggedOperatorId.Value}";

                // A column value of 0 means analyses are off, so 0 gives true and 1 gives false.
                // The result is cached until Clear or ResetSyncState.
                hasCurrentOperatorDisabledAnalyses = Convert.ToInt32(_context.Data.SqlUtils.GetSql(query, true)) == 0;

                return hasCurrentOperatorDisabledAnalyses.Value;
            }
        }

        internal void ResetSyncState()
        {
            hasCurrentOperatorDisabledAnalyses = null;

            ActivateBi();
        }

        public bool IsBiDatabaseConnected
        {
            get
            {
                // The lock is needed because the worker thread writes this value in
                // ConnectToBiDatabase while other threads read it.
                lock (this)
                {
                    return _isBiDatabaseConnected;
                }
            }
            set
            {
                lock (this)
                {
                    _isBiDatabaseConnected = value;
                }
            }
        }

        private Assembly BiApiAssembly
        {
            get
            {
                // After a successful load the assembly is kept. While the file is missing the
                // result stays null, and each access checks the disk again.
                if (_BiApiAssembly == null && _context != null)
                {
                    string pathToBiApi = Path.Combine(_context.ApplicationInfo.ApplicationPath, @"Analizy BI\bin\reports book\Dalnerix.BI.IntegrationAPI.dll");
                    if (File.Exists(pathToBiApi))
                        _BiApiAssembly = Assembly.LoadFrom(pathToBiApi);
                }
                return _BiApiAssembly;
            }
        }

        /// <summary>
        /// If the DLL is absent nothing happens, and the previous integration object, if any, is
        /// kept.
        /// </summary>
        public void Login(string oper, string password)
        {
            if (BiApiAssembly != null)
            {
                _BiIntegrationObject = BiApiAssembly.CreateInstance(
                        // The fully qualified name of the type you want to instanciate.
                        "Dalnerix.BI.IntegrationAPI.OptimaIntegrationApi",
                        // Do not ignore case:
                        false,
                        BindingFlags.CreateInstance,
                        // The binder that uses the bindingAttr flags to determine which constructor should be invoked. If binder is null, the default binder is used.
                        null,
                        // The arguments to pass to the constructor.
                        new object[] { oper, password },
                        // Used to determine how to coerce argument types. If culture is null, the CultureInfo for the current thread is used.
                        CultureInfo.CurrentCulture,
                        // the activation attributes: none
                        null
                    );

                ActivateBi();
            }
        }

        public void Clear()
        {
            _BiIntegrationObject = null;
            hasCurrentOperatorDisabledAnalyses = null;
            IsBiDatabaseConnected = false;
        }

        private void ActivateBi()
        {
            // A request made while a run is still in progress is dropped, not queued.
            if (_activationInProgress)
                return;

            _activationInProgress = true;

            // The flag is read on the calling thread and passed to the worker as its argument.
            var needSynchronization = _context.ConfigService.WymaganaSynchronizacjaOperatorowBI;

            var synchronizeBiOperatorsWorker = new BackgroundWorker();
            synchronizeBiOperatorsWorker.DoWork += SynchronizeBiOperators;
            synchronizeBiOperatorsWorker.RunWorkerCompleted += ActivationCompleted;
            synchronizeBiOperatorsWorker.RunWorkerAsync(needSynchronization);
        }

        private void SynchronizeBiOperators(object sender, DoWorkEventArgs e)
        {
            if (!IsBiDatabaseConnected)
                ConnectToBiDatabase();

            // Synchronization happens only when it was requested and the connection check
            // succeeded. Otherwise the result is false and the configuration flag is left set.
            if ((bool)e.Argument && IsBiDatabaseConnected)
                e.Result = SynchronizeBi();
            else
                e.Result = false;
        }

        private void ActivationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because reading Result after DoWork threw an exception raises
            // an exception itself.
            if (e.Error == null && (bool)e.Result)
                _context.ConfigService.WymaganaSynchronizacjaOperatorowBI = false;

            // Reset even on failure, so the next Login or ResetSyncState can start a new run.
            _activationInProgress = false;
        }

        private void ConnectToBiDatabase()
        {
            if (!ReferenceEquals(_BiIntegrationObject, null))
                IsBiDatabaseConnected = (bool)_BiIntegrationObject.IsBiDatabaseConnected();
        }

        /// <summary>
        /// Returns true whenever the object exists and Synchronize did not throw. That true value
        /// is what lets ActivationCompleted clear the configuration flag.
        /// </summary>
        private bool SynchronizeBi()
        {
            if (!ReferenceEquals(_BiIntegrationObject, null))
            {
                _BiIntegrationObject.Synchronize();
                return true;
            }

            return false;
        }
    }
}
