/*
 * Presenter for the edit form of one Analiza. Init must run first, because the load, lock, save
 * and key methods all read the analysis and repository it stores. ZaladujAnalize prepares the
 * object: it loads complete data for a saved record and resets the ID to 0 for a clone. OnLoad
 * calls ZablokujDoEdycjiAnalizy for a nonzero ID and then either loads the view or marks the
 * window closed, and Cancel calls ZwolnijEdycjeAnalizy only if the window was not closed. TrySave
 * copies the blocked operators from the view and picks one of the ZapiszAnalize paths from the
 * view's IDs, turning three known message errors into a shown message and a false result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters
{
    /// <summary> Prezenter dla obiektu podgladu analizy. </summary>
    public class EdycjaAnalizyPresenter : KeyEditPresenter<IEdycjaAnalizyView>
    {
        /// <summary>
        /// Set by Init and dereferenced without a null check by ZaladujAnalize, OnLoad, Cancel, the
        /// save path and GetSessionItemKey.
        /// </summary>
        private Analiza _analiza;

        /// <summary>
        /// Passed unchanged to PrzygotujTest together with the selections below.
        /// </summary>
        private IDictionary<string, DynamicVariable> _zmienneDynamiczne;

        private IList<object> _zaznaczenia;

        /// <summary>
        /// Handed in through Init rather than created here, unlike EdycjaWstawkiAnalizyPresenter.
        /// OnLoad and Cancel use it for the lock and release calls.
        /// </summary>
        private IRepozytoriumAnaliz _repozytoriumAnaliz;

        public EdycjaAnalizyPresenter(IEdycjaAnalizyView view)
            : base(view)
        {
        }

        /// <summary>
        /// Returning false tells the base presenter that analysis preview mode is not supported for
        /// this form.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }
        
        /// <summary>
        /// Stores the arguments without any checks. A null analysis only shows up later as a
        /// NullReferenceException in ZaladujAnalize or OnLoad.
        /// </summary>
        public void Init(Analiza a, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, IRepozytoriumAnaliz ra)
        {
            _analiza = a;
            _zmienneDynamiczne = zmienneDynamiczne;
            _zaznaczenia = zaznaczenia;
            _repozytoriumAnaliz = ra;
        }

        ///<summary>
        ///Pobranie operatorów
        ///</summary>
        public Dictionary<string, int> PobierzOperatorow()
        {
            // Maps each Ope_Kod to its Ope_OpeID, read from CDN.Operatorzy over the config
            // connection. Dictionary.Add throws if two rows share the same code.
            Dictionary<string, int> tmp = new Dictionary<string, int>();
            using (IDbConnection conn = Context.Data.CreateConfigConnection())
            {
                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = Context.Data.Query.Select("Ope_OpeID, Ope_Kod").From("CDN.Operatorzy").ToString();
                IDataReader rep = cmd.ExecuteReader();
                while(rep.Read())
                {

                    var id = Convert.ToInt32(rep["Ope_OpeID"]);
                    var title = rep["Ope_Kod"].ToString();
                    tmp.Add(title, id);                    
                }
                conn.Close();
            }
            return tmp;
        }

        public void ZaladujAnalize()
        {
            // Only a saved analysis (ID > 0) loads complete data. A new one with ID 0 is left as
            // it was constructed.
            if (_analiza.ID > 0)
            {
                _analiza.LadujDaneKompletne();
            }
            // For a clone the loaded data is kept and only identity changes, so the later save
            // does not take the ID > 0 update branch.
            if (View.Clone)
            {
                // Rozszczepienie standardowej analizy następuje tutaj.
                if (!Context.SupervisorMode)
                {
                    // The Standardowa change is made with LadowanieDanych set to true, and the
                    // previous LadowanieDanych value is put back afterwards. In supervisor mode
                    // the clone keeps its Standardowa flag.
                    bool wczesniej_ladowalismy_dane = _analiza.LadowanieDanych;
                    _analiza.LadowanieDanych = true;
                    _analiza.Standardowa = false;
                    _analiza.LadowanieDanych = wczesniej_ladowalismy_dane;
                }
                // With ID 0, OnLoad skips the lock step, and ZapiszAnalize chooses among its
                // attach or plain save branches.
                _analiza.SetID(0);					
            }
        }

        protected override void OnLoad()
        {
            base.OnLoad();

            // New and cloned analyses (ID 0) go straight to loading the view without any lock
            // attempt.
            if (_analiza.ID != 0)
            {
                string msg = "";

                if (!_repozytoriumAnaliz.ZablokujDoEdycjiAnalizy(_analiza, out msg, false))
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
                        // The result of this second call, made with true, is not checked; the view
                        // is loaded after it regardless.
                        _repozytoriumAnaliz.ZablokujDoEdycjiAnalizy(_analiza, out msg, true);
                    }                    
                    else
                    {
                        View.ZamknieteOkno = true;
                    }
                }
            }
            
            // ZamknieteOkno is the only result of the lock step. When it is set, the view's data
            // is never loaded and Cancel skips the release.
            if (!View.ZamknieteOkno)
            {
                View.ladujDane();
            }
        }

        public override bool Cancel()
        {
            bool res = base.Cancel();
            // The release runs only after the base cancel succeeds and only if OnLoad did not
            // close the window. Its output message is discarded.
            if (res && !View.ZamknieteOkno)
            {
                string res2;
                _repozytoriumAnaliz.ZwolnijEdycjeAnalizy(_analiza, out res2);
            }
            return res;
        }

        public string PrzygotujTestAnalizy(Analiza analiza)
        {
            // The view's CallManager is attached before the test is prepared. The analysis
            // argument may be a different object from the edited _analiza.
            analiza.AttatchManager(View.CallManager);
            return analiza.PrzygotujTest(_zmienneDynamiczne, _zaznaczenia);            
        }

        public void ZapiszAnalize(int procID, int kontID, int nadAnlID)
        {
            // -1 means "no value". Order of checks: a saved analysis ignores all three IDs; then
            // procID and kontID are used together; then nadAnlID alone; otherwise a plain Zapisz.
            // Example: ID 0 with (5, -1, 7) skips the pair because kontID is -1 and attaches under
            // 7.
            if (_analiza.ID > 0)
            {
                _analiza.Zapisz();
            }
            else if (procID != -1 && kontID != -1)
            {
                _analiza.ZapiszIPodlacz(procID, kontID);
            }
            else if (nadAnlID != -1)
            {
                _analiza.ZapiszIPodlacz(nadAnlID);
            }
            else
            {
                _analiza.Zapisz();                
            }
        }

        public bool SupervisorMode()
        {
            return Context.SupervisorMode;
        }	

        public bool SprawdzHaslo(string correctPassword, string correctPasswordChk, string testedPassword)
        {
            // Compares testedPassword against the stored encoded value and its check value, the
            // pair that ZapiszHaslo writes.
            return Context.OptimaAccess.PasswordManager.VerifyPassword(correctPassword, correctPasswordChk,
                                                                       testedPassword);
        }

        public void ZapiszHaslo(string hasloDoWpisania)
        {			
            string hashCheck = null;
            // An empty string clears both stored values instead of encoding anything. A null
            // string is not caught by this test and goes on to EncodePassword.
            if (hasloDoWpisania == "")
            {
                _analiza.Haslo = "";
                _analiza.Haslo_Chk = "";
                return;
            }

            // EncodePassword fills hashCheck through the ref argument. Both values are kept so
            // that SprawdzHaslo can verify against them later.
            _analiza.Haslo = Context.OptimaAccess.PasswordManager.EncodePassword(hasloDoWpisania, ref hashCheck);
            _analiza.Haslo_Chk = hashCheck;			
        }    

        protected override bool TrySave(bool requestClose)
        {
            // Base validation runs first. A password-protected form then returns false without
            // saving anything.
            if (!base.TrySave(requestClose))
            {
                return false;
            }
            if (View.FormularzZabezpieczonyHaslem)
            {
                return false;
            }
            try
            {
                _analiza.ZablokowaniOperatorzy.Clear();        
                _analiza.ZablokowaniOperatorzy = View.ZablokowaniOperatorzy;
                // The view's IDs count as set when they are 0 or more. Procedure and context
                // together take precedence over the parent analysis ID, and -1 is passed for
                // whatever is unused.
                if (View.AnlProcId >= 0 && View.AnlKontId >= 0)
                {
                    ZapiszAnalize(View.AnlProcId, View.AnlKontId, -1);
                }
                else if (View.NadAnlId >= 0)
                {
                    ZapiszAnalize(-1, -1, View.NadAnlId);
                }
                else
                {
                    ZapiszAnalize(-1, -1, -1);
                }     
            }
            catch (OptimaMessageException exception)
            {
                // CanNotModifyStandardAnalysis, NazwaWykresuJestJuzUzyta and HaslaNieSaJednakowe
                // are shown as messages and end with false. Any other OptimaMessageId is rethrown
                // with its stack trace kept.
                if (exception.MessageId == OptimaMessageId.CanNotModifyStandardAnalysis)
                {
                    Context.MessageShower.ShowMessage(OptimaMessageId.CanNotModifyStandardAnalysis);
                    return false;
                }
                switch (exception.MessageId)
                {
                    case OptimaMessageId.NazwaWykresuJestJuzUzyta:
                        Context.MessageShower.ShowMessage(OptimaMessageId.NazwaWykresuJestJuzUzyta);
                        break;
                    case OptimaMessageId.HaslaNieSaJednakowe:
                        Context.MessageShower.ShowMessage(OptimaMessageId.HaslaNieSaJednakowe);
                        break;
                    default:
                        throw;
                }
                return false;
            }		 
            return true;
        }

        protected override object GetSessionItemKey()
        {
            // The standard flag becomes 1 or 0 in the key, so a standard and a non-standard
            // analysis with the same ID get different session keys.
            return new KluczPodstawowyAnaliz(_analiza.Standardowa ? 1 : 0, _analiza.ID);
        }
    }
}
