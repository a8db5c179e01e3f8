/*
 * Presenter for the edit form of one WstawkaAnalizy. It follows the same lock-then-load pattern as
 * the analysis editor but creates its own RepozytoriumAnaliz in the constructor. Init stores the
 * object, and ZaladujWstawkeAnalizy loads complete data for a saved record and resets the ID to 0
 * for a clone. OnLoad calls ZablokujDoEdycjiWstawki for a nonzero ID and either loads the view or
 * marks it closed, and Cancel calls ZwolnijEdycjeWstawki unless the window was closed. Saving is a
 * single Zapisz call with no attach choice.
 */
using Optima.Common.DataAccess.Common;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.Properties;
using Optima.Base.Abstractions.License;

namespace Optima.Common.View.Presenters
{
    /// <summary> Prezenter dla podglądu wstawki analizy. </summary>
    public class EdycjaWstawkiAnalizyPresenter : KeyEditPresenter<IEdycjaWstawkiAnalizyView>
    {
        private WstawkaAnalizy _wstawkaAnalizy;

        /// <summary>
        /// A new instance per presenter, used by OnLoad for the lock and by Cancel for the release.
        /// </summary>
        private RepozytoriumAnaliz _repozytoriumAnaliz;

        public EdycjaWstawkiAnalizyPresenter(IEdycjaWstawkiAnalizyView view) : base(view)
        {
            _repozytoriumAnaliz = new RepozytoriumAnaliz();
        }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Obiekt wstawki analizy do edycji
        /// </summary>
        public WstawkaAnalizy WstawkaAnalizy
        {
            get { return _wstawkaAnalizy; }
        }

        /// <summary>
        /// Szybki dostép do właściwości
        /// </summary>
        public bool SupervisorMode
        {
            get { return Context.SupervisorMode; }
        }

        /// <summary>
        /// Must run before ZaladujWstawkeAnalizy, OnLoad and Cancel, which dereference the stored
        /// object without checks.
        /// </summary>
        public void Init(WstawkaAnalizy wstawkaAnalizy)
        {
            _wstawkaAnalizy = wstawkaAnalizy;    
        }

        public void ZaladujWstawkeAnalizy()
        {
            if (_wstawkaAnalizy.ID > 0)
            {
                _wstawkaAnalizy.LadujDaneKompletne();
            }
            // Unlike the analysis editor, a clone keeps its Standardowa flag; only the ID is reset
            // to 0, so OnLoad skips the lock for it.
            if (View.Clone)
            {
                _wstawkaAnalizy.SetID(0);               
            }
        }

        protected override void OnLoad()
        {
            base.OnLoad();

            if (_wstawkaAnalizy.ID != 0)
            {
                string msg = "";

                if (!_repozytoriumAnaliz.ZablokujDoEdycjiWstawki(_wstawkaAnalizy, out msg, false))
                {
                    // Jesli nie jestesmy administratorem lub nie przyjelismy odpowiedzi
                    // wymuszajacej edycje to zamykamy formularz bez rzucania bledem              
                    if (!Context.LoginData.IsAdmin)
                    {
                        View.BladBlokadaEdycji(msg);
                        View.ZamknieteOkno = true;
                    }
                    else if (View.OstrzezenieBlokadaEdycji(msg))
                    {
                        // The result of the call with true is not checked; the view is loaded
                        // after it anyway.
                        _repozytoriumAnaliz.ZablokujDoEdycjiWstawki(_wstawkaAnalizy, out msg, true);
                    }
                    else
                    {
                        View.ZamknieteOkno = true;
                    }
                }
            }

            if (!View.ZamknieteOkno)
            {
                View.ladujDane();
            }
        }
        
        public override bool Cancel()
        {
            bool res = base.Cancel();
            // The release runs only after a successful base cancel and only if OnLoad did not
            // close the window. Its message is discarded.
            if (res && !View.ZamknieteOkno)
            {
                string res2;
                _repozytoriumAnaliz.ZwolnijEdycjeWstawki(_wstawkaAnalizy, out res2);
            }
            return res;
        }

        public void ZapiszWstawkeAnalizy()
        {
            _wstawkaAnalizy.Zapisz();
        }

        protected override object GetSessionItemKey()
        {
            // Same key type as for analyses: 1 or 0 for the standard flag, plus the ID.
            return new KluczPodstawowyAnaliz(_wstawkaAnalizy.Standardowa ? 1 : 0, _wstawkaAnalizy.ID);
        }
    }
}
