/*
 * Drives an edit form over a COM-backed item. It wraps a BasicEditPresenter, which holds the
 * session, saving strategy and registered sub-views, and adds verification, state tracking, and
 * analysis and printout hooks around it. Save raises the view's OnSaving, verifies the item, runs
 * the inner save, and then calls OnSaved, which refreshes the key and commits tracked state. The
 * state manager is only created in AfterLoad, so Cancel and OnSaved only use it after loading.
 * Saves started for analyses or printouts set CurrentSaveMode first, which sends errors to a
 * single operation message; the mode is reset afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;
using Optima.Common.Exceptions;
using Optima.Common.Extensions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Resources;
using Optima.Common.View.BibliotekaDokumentow;
using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;
using Optima.Common.View.Presenters.Analizy;
using Optima.Common.View.Presenters.Helpers;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.View.Presenters.Wydruki;
using IVerifiable = CALREBEXBase.IVerifiable;

namespace Optima.Common.View.Presenters
{
    public abstract class ComEditPresenter<T> : ComplexPresenter<T>, IEditPresenter
        where T : IEditByKeyView, IEditCollectionItemView
    {
        /// <summary>
        /// Any mode other than Normal makes OnSavingError show the operation message from
        /// HelperUiSaveMode instead of the view's own error handling.
        /// </summary>
        protected enum SaveMode
        {
            Normal = 0,
            Analysis=1,
            Printouts=2,            
        }
	    /// <summary>
	    /// Stays null unless AfterLoad finds an IStateable item on a view that tracks state; while
	    /// it is null, Cancel and OnSaved skip state handling.
	    /// </summary>
	    private StateManager _stateManager;	    
	    /// <summary>
	    /// Key column for the analysis and printout filter; set by the keyed CreateComLoader
	    /// overloads, otherwise looked up lazily in GetFilterField.
	    /// </summary>
	    protected string keyField = null;
        SaveMode _saveMode=SaveMode.Normal;
        private readonly BasicEditPresenter<T> _basicEditPresenter;
        private AdoSessionSavingStrategy _sessionSavingStrategy;
	    
		protected ComEditPresenter(T view)
			: base(view)
		{
			_basicEditPresenter = new BasicEditPresenter<T>(view, false);
            view.Shown += (a, b) => OnShown();            
		}

        protected override ActionMode GetCurrentActionMode()
        {
            return View.GetActionMode();
        }

        protected virtual void OnShown() {}

        #region Properties

        IEditView IEditPresenter.EditView
        { get { return View; } }

        #endregion Properties

        #region Methods

        public void RegisterSubEditView(IChangeableSessionView sessionView)
        {
            _basicEditPresenter.RegisterSubEditView(sessionView);
        }

        public bool Save()
        {
            return Save(true);
        }

        /// <summary>
        /// The view's OnSaving event can cancel only when there is something to save. COM and
        /// Optima message errors are shown through OnSavingError and give false; other exceptions
        /// propagate to the caller.
        /// </summary>
        public bool Save(bool requestClose)
        {
            if (ShouldSave)
            {
                var args = new CancelEventArgs();
                View.OnSaving(args);
                if (args.Cancel)
                    return false;
            }

            try
            {
                if(Verify())
                {
                    if (ShouldSave && !TrySave(requestClose))
                        return false;
                    // Runs even when ShouldSave is false, so the view is still told the edit has
                    // finished.
                    OnSaved(requestClose);
                    return true;
                }
            }
            catch (COMException ex)
            {
                OnSavingError(ex);
            }
            catch (OptimaMessageException ex)
            {
                OnSavingError(ex);
            }

            return false;
        }

        protected virtual bool ShouldSave
        {
            get { return _basicEditPresenter.ShouldSave; }
        }

        protected virtual void OnSaved(bool requestClose)
        {
            View.ItemKey = GetSessionItemKey();

            // True only when a state manager exists and the view tracks state; the current state
            // is accepted and then saved.
            if (Helper_ShouldntUseStateManager(false))
            {
                _stateManager.AcceptState();
                _stateManager.SaveState();
            }
            View.OnSaved(requestClose);
        }

        /// <summary>
        /// Because || binds tighter than ?:, this is (manager exists || dummy) ? TrackState test :
        /// false; passing true skips the existence check, which Helper_UseStateManager needs
        /// because the manager is not created yet.
        /// </summary>
        bool Helper_ShouldntUseStateManager(bool dummy)
        {
            return _stateManager != null || dummy ? View.ManageSessionObjectState == ManageSessionObjectStateMode.TrackState : false;
        }

        protected virtual object GetSessionItemKey()
        {
            // Items without IIdentity fall back to the key the view already holds.
            var stateableItem = View.Item as IIdentity; // edytowany element
            if (stateableItem == null)
                return View.ItemKey;
            return stateableItem.ID;
        }

        /// <summary>
        /// Failures surface as exceptions from IVerifiable.Verify, which reach Save's catch blocks;
        /// the method itself always returns true.
        /// </summary>
        protected virtual bool Verify()
        {
            var verifiable = View.Item as IVerifiable;
            if (verifiable != null)
                verifiable.Verify();
            return true;
        }

        protected virtual bool TrySave(bool requestClose)
        {
            return _basicEditPresenter.Save(requestClose);
        }

        public virtual bool Cancel()
        {
            // When cancelling succeeds, a tracked item is restored to its first recorded state
            // before the view is notified.
            var cancelled = _basicEditPresenter.Cancel();
            if (cancelled)
            {
                if (Helper_ShouldntUseStateManager(false))
                {
                    _stateManager.RestoreFirstState();
                }

                View.OnCancelled();
                return cancelled;
            }
            View.OnNotCancelled();
            return cancelled;
        }

        protected ViewMode ViewMode
        { get { return View.ViewMode; } }

        /// <summary>
        /// Example: Change means editing, Preview means neither, and any other mode counts as
        /// adding.
        /// </summary>
        public bool IsAdding { get { return !IsEditing && View.EditMode != EditMode.Preview; } }

        public bool IsEditing { get { return View.EditMode == EditMode.Change; } }

        protected virtual IAdoSession Session
        {
            get { return SessionCore; }
        }

        protected internal override IAdoSession SessionCore
        {
            get { return _basicEditPresenter.SessionCore; }
        }

        public AdoSessionSavingStrategy SessionSavingStrategy
        {
            get { return _sessionSavingStrategy; }
            // Keeps the inner presenter on the same strategy, since TrySave and SessionCore both
            // go through it.
            set
            {
                _sessionSavingStrategy = value;
                _basicEditPresenter.SavingStrategy = value;
            }
        }

        protected override void OnInitialize()
        {
            // Set before base initialization so that a saving strategy is in place when the base
            // runs.
            SessionSavingStrategy = new AdoSessionSavingStrategy(View);
            base.OnInitialize();
        }

        protected virtual void ChangeSession()
        {
            // The key must be captured before Item is cleared, because GetSessionItemKey reads the
            // item's ID.
            View.ItemKey = GetSessionItemKey();
            View.Item = null;
            View.Collection = null;
            View.Session = null;
            var newSession = SessionCore;
            // Only initialized sub-views that implement ISessionView receive the new session.
            View.InitializationList.Where(o => o is ISessionView).Cast<ISessionView>().ForEach(o => o.Session = newSession);
        }

        public virtual void OnSavingError(COMException exception)
        {
			switch(CurrentSaveMode)
			{
			case SaveMode.Normal:
				View.OnComError(exception);
				break;
			default:
				HelperUiSaveMode(exception);
				break;
			}
        }

        public virtual void OnSavingError(OptimaMessageException optimaMessageException)
        {
			switch(CurrentSaveMode)
			{
			case SaveMode.Normal:
				View.OnSavingError(optimaMessageException);
				break;
			default:
				HelperUiSaveMode(optimaMessageException);
				break;
			}
        }

        protected void InitSublist(IComSublistView sublistView, IComListPresenter presenter, object dataSource)
        {
            sublistView.AttachPresenter(presenter);
            sublistView.DataSource = dataSource;
        }

        [Localizable(false)]
        protected OptimaComLoader CreateComLoader(string collectionId)
        {
            return new OptimaComLoader(Session, View.Collection, collectionId, View.Item);
        }

        [Localizable(false)]
        protected OptimaComLoader CreateComLoader()
        {
            // Requests a clone only when the view asks for one and that clone has not been handled
            // yet.
            return new OptimaComLoader(Session, View.Collection, View.Item, View.Clone && !View.CloneHandled);
        }

        [Localizable(false)]
        protected OptimaComLoader CreateComLoader(string collectionId, string keyField)
        {
            var key = View.ItemKey;
            var loader = new OptimaComLoader(Session, View.Collection, collectionId, View.Item, keyField, key, View.Clone && !View.CloneHandled);
            // Unlike the parameterless overloads, writes the loader's item and collection back
            // into the view and remembers the key field for GetElementFilter.
            View.Item = loader.CurrentItem;
            View.Collection = loader.Collection;
            this.keyField = keyField;
            return loader;
        }

        [Localizable(false)]
        protected OptimaComLoader CreateComLoader(string collectionId, string keyField, object item, bool clone)
        {
            var key = View.ItemKey;
            // No collection is passed, so the loader works from the given item and clone flag
            // instead of the view's collection.
            var loader = new OptimaComLoader(Session, null, collectionId, item, keyField, key, clone);
            View.Item = loader.CurrentItem;
            View.Collection = loader.Collection;
            this.keyField = keyField;
            return loader;
        }

        protected override System.Collections.Generic.IList<IDynamicVariablesSource> CreateDynamicVariablesSources()
        {
            // One item can add both sources when it implements both IInitializeRS and IIdentity.
            var presenters = base.CreateDynamicVariablesSources();
            if (View.Item != null)
            {
                if (View.Item is IInitializeRS)
                {
                    presenters.Add(new IInitializeRSDynamicVariableSource((IInitializeRS) View.Item));
                }

                if (View.Item is IIdentity)
                {
                    presenters.Add(new CurrentItemDynamicVariablesSource((IIdentity) View.Item));
                }
            }

            return presenters;
        }

        protected override void SaveDataBeforeAnalysis(CancelEventArgs args)
        {
            SaveData(SaveMode.Analysis, args);
        }

        protected override void SaveDataBeforePrintout(CancelEventArgs args)
        {
            SaveData(SaveMode.Printouts, args);
        }

        protected override void ReloadDataAfterPrintout(Wydruk printout)
        {
            // Resyncs only when a collection and an item exist and the saving strategy allows
            // resync after saving.
            if (AllowResyncAfterPrintout)
            {
                View.Collection.Resync(View.Item);
            }
            base.ReloadDataAfterPrintout(printout);
        }

        protected virtual bool AllowResyncAfterPrintout
        {
            get { return View.Collection != null && View.Item != null && SessionSavingStrategy.AllowResyncAfterSave; }
        }

        /// <summary>
        /// If the input is invalid, the operation is cancelled and the message is shown with empty
        /// error text; a failed save also cancels it. The finally block restores Normal mode so
        /// that later ordinary saves report errors as usual.
        /// </summary>
        private void SaveData(SaveMode saveMode, CancelEventArgs args)
        {
            try
            {
                CurrentSaveMode = saveMode;
                if (View.ValidateInput(ValidationOptions.WhenShouldSave | ValidationOptions.ShowInvalid))
                {
                    // |= keeps a cancellation that other handlers already set; Save(false) saves
                    // without asking the view to close.
                    args.Cancel |= ShouldSave && !Save(false);
                }
                else
                {
                    HelperUiSaveMode(null);
                    args.Cancel = true;
                }
            }
            finally
            {
                CurrentSaveMode = SaveMode.Normal;
            }
        }

        void HelperUiSaveMode(Exception ex)
        {
            // Printouts mode picks the printout message and every other mode picks the analysis
            // message; the exception text goes into the "blad" parameter.
            Context.MessageShower.ShowMessage(CurrentSaveMode == SaveMode.Printouts ? OptimaMessageId.OperOperacjaWydruk : OptimaMessageId.OperOperacjaAnaliza,
                                                new MessageParameter("blad", ex == null ? string.Empty : ex.Message));
        }

        protected override void SetAnalysesParameters(SetAnalysesParametersEventArgs args)
        {
            base.SetAnalysesParameters(args);
            var filter = GetElementFilter();
            args.Manager.UstawZmiennaDynamiczna(new DynamicVariable("FiltrApp", filter, DynamicVariableValueType.String, DynamicVariableValueRange.GlobalApp));
        }

        protected override void SetPrintoutsParameters(SetPrintoutsParametersEventArgs args)
        {
            base.SetPrintoutsParameters(args);
            var filtr = GetElementFilter();
            args.Manager.FiltrAplikacji = filtr;
            // This variable carries the same key that the filter above uses.
            AddDynamicVariable(args.Manager, "Identyfikator", GetSessionItemKey(), DynamicVariableValueType.Id, DynamicVariableValueRange.GlobalApp);

            args.Manager.TypOkna = WydrukTypOkna.Formularz;
            // Preview, which is neither adding nor editing, maps to Brak.
            args.Manager.TrybEdycji = IsAdding ? WydrukTrybEdycji.Dodawanie : (IsEditing ? WydrukTrybEdycji.Edycja : WydrukTrybEdycji.Brak);

            args.Manager.GenRapReportType = 2;
            args.Manager.GenRapContextAttribute = ProcedureId.ToString();
        }

        protected override void OnBeforePrintoutExcecution(PrintoutEventArgs args)
        {
            base.OnBeforePrintoutExcecution(args);

            // Null when the item lacks IOptimaObjectTypeInfo; it is passed on anyway, and OOTI is
            // checked afterwards.
            var item = View.Item as IOptimaObjectTypeInfo;

            args.Manager.SavePrintoutCopyManager.PrintoutCopyItem.SetFromOptimaObjectTypeInfo(item);

            var oozo = args.Manager.SavePrintoutCopyManager.PrintoutCopyItem.OOTI;

            if (oozo != null)
            {
                HelperFillDynamicVariable(args.Manager, oozo);
            }
        }
     
        protected override void OnAfterPrintoutExcecution(PrintoutEventArgs args)
        {
            base.OnAfterPrintoutExcecution(args);
            // Copy documents reload only after a real printout that set ZapisanoKopieEl; CRM
            // documents reload after every execution.
            if (args.Context == PrintoutContext.Printout && args.Printout.ZapisanoKopieEl)
            {
                ReloadPrintoutCopyDocuments();
            }

            ReloadCrmDocuments();
        }

        protected void ReloadCrmDocuments()
        {
            if (View is IBibliotekaDokumentowAddToView)
            {
                ((IBibliotekaDokumentowAddToView)View).DokumentyCRMSublistApplayData();
            }
        }

        protected void ReloadPrintoutCopyDocuments()
        {
            if (View is IBibliotekaDokumentowAddToView)
            {
                ((IBibliotekaDokumentowAddToView)View).BibliotekaDokumentowSublistApplayData();
            }
        }

        protected virtual string GetElementFilter()
        {
            var filterField = GetFilterField();
            // Example: key field "ID" with key 42 gives "ID = 42"; with no key field the filter is
            // an empty string.
            return filterField != null ? string.Format("{0} = {1}", filterField, GetSessionItemKey()) : string.Empty;
        }

        string GetFilterField()
        {
            // Cached after the first lookup. Without an ADO collection it stays null, and a later
            // call tries the lookup again.
            if (keyField == null)
            {
                if (View.Collection != null)
                {
                    if (View.Collection is IAdoCollection)
                    {
                        keyField = ((IAdoCollection)View.Collection).Recordset.GetKeyField();
                    }
                }
            }

            return keyField;
        }

        protected override void InitializeScriptRunner(IScriptRunner scriptRunner)
        {
            base.InitializeScriptRunner(scriptRunner);
            scriptRunner.AddObject("CurrentObject", View.Item);
        }

        internal override void AfterLoad()
        {
            base.AfterLoad();
            // Tracking is set up first, and copying from the previous item happens after it.
            Helper_UseStateManager();

            if (Helper_PerformCopyFromPreviousItem())
            {
                try
                {
                    CopyFromPreviousItem(View.PreviousItem);
                }
                catch (COMException ex)
                {
                    // A COM error while copying is shown by the view and does not stop loading.
                    View.OnComError(ex);
                }
            }
        }

        bool Helper_PerformCopyFromPreviousItem()
        {
            // Copies only when adding serially in the default edit mode, with both the current
            // item and the previous item present.
            return View.EditMode == default(EditMode) && View.Item != null && View.AddingSerial && View.PreviousItem != null;
        }

        protected virtual void CopyFromPreviousItem(object previousItem)
        {
            
        }

        protected virtual SearchStatePropertyMode SearchStatePropertyInAllInterfaces => SearchStatePropertyMode.Default;

        void Helper_UseStateManager()
        {
            var stateable = View.Item as IStateable;
            if(stateable != null)
            {
                if(Helper_ShouldntUseStateManager(true))
                {
                    // Records the first and last states, so Cancel can restore the first one;
                    // subclasses choose the property search mode through
                    // SearchStatePropertyInAllInterfaces.
                    _stateManager = new StateManager(stateable, StateManager.SaveStateMethod.FirstAndLastState, true, SearchStatePropertyInAllInterfaces);
                }
            }
        }

        protected SaveMode CurrentSaveMode
		{
			set{_saveMode=value;}
			get{return _saveMode;}
		}

		#endregion Methods

		/// <summary>
		/// Each employee variable is set only when its value is present: a non-empty PESEL or
		/// password, and a birth date with a year after 1900.
		/// </summary>
		void HelperFillDynamicVariable (ManagerWydrukow manager, IOptimaObjectTypeInfo ooti)
		{
			if (ooti.Pesel != string.Empty) {
				manager.UstawZmiennaDynamiczna (new DynamicVariable ("PeselPracownika", ooti.Pesel, DynamicVariableValueType.String, DynamicVariableValueRange.GlobalApp));
			}

			if (ooti.BirthDate.Year > 1900) {
				manager.UstawZmiennaDynamiczna (new DynamicVariable ("DataUrodzeniaPracownika", ooti.BirthDate, DynamicVariableValueType.Date, DynamicVariableValueRange.GlobalApp));
			}
			if (ooti.PasswordForPrintout!= string.Empty) {
				manager.UstawZmiennaDynamiczna (new DynamicVariable ("HasloPracownika", ooti.PasswordForPrintout, DynamicVariableValueType.String, DynamicVariableValueRange.GlobalApp));
			}


		}
    }
}
