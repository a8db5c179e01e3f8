using System;
using System.Collections.Generic;
using JPK;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using OP_IMPEXPLib;

namespace Optima.Common.Logic.Iwd
{
    /// <summary>
    /// Export
    /// </summary>
    public class IwdExport : IwdExportImportBase
    {
        /// <summary>
        /// Zakres dat
        /// </summary>
        private int _wiithDate;

        /// <summary>
        /// The dates are copied into the config as given and are not checked here.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        private List<int> _expParamsSkladniki;

        /// <summary>
        /// Stworzenie nowego eksportu
        /// </summary>
        /// <param name="parentMode">Mod formatki nadrzednej</param>
        /// <param name="optimaContext">Kontekst optimy</param>
        /// <param name="logAction">Akcja logujaca</param>
        /// <param name="withDate">Z data</param>
        /// <param name="startDate">Data od</param>
        /// <param name="endDate">Data do</param>
        /// <param name="expParamsSkladniki">Lista skladnikow do eksportu</param>
        public IwdExport(IwdImportExportParentMode parentMode,
                            OptimaContext optimaContext,
                            Action<JobInProgressStateEnum, string> logAction,
                            int withDate,
                            DateTime startDate,
                            DateTime endDate,
                            List<int> expParamsSkladniki)
            : base(IwdImportExportMode.Export, parentMode, optimaContext, logAction)
        {
            // withDate is stored as an int and copied unchanged into ExpImpConfig.WithDate.
            _wiithDate = withDate;
            _startDate = startDate;
            _endDate = endDate;
            _expParamsSkladniki = expParamsSkladniki;
        }
        #region overriden methods
        /// <summary>
        /// Konfiguracja
        /// </summary>
        protected override void ConfigureInputData(ExpImpConfig expImpCfg)
        {
            // The base settings are applied first, so the date fields set here override any values
            // set there.
            base.ConfigureInputData(expImpCfg);
            expImpCfg.WithDate = _wiithDate;
            expImpCfg.StartDate = _startDate;
            expImpCfg.EndDate = _endDate;
        }

        /// <summary>
        /// Wybrane elementy
        /// </summary>
        protected override List<int> SelectedItemsKeys()
        {
            // Returns the caller's list itself, not a copy, so later changes to it reach the
            // export.
            return _expParamsSkladniki;
        }
        #endregion
    }
}
