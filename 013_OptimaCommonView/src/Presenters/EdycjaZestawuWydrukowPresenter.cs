/*
 * Edits one print set (ZestawWydrukow), which Init must supply along with the repository before
 * the form loads. OnLoad locks an already saved set for editing. A user who is not an admin gets
 * an error and the window is flagged closed. An admin may confirm a warning and retake the lock.
 * ZaladujZestawWydrukow loads the full data; in clone mode it records the source set and resets
 * the ID to 0. ZapiszZestawWydrukow then inserts the clone and copies every print of the source
 * into it. Cancel releases the lock, while the remaining methods pass through to Context services
 * or the repository.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Optima.Common.DataAccess.Common;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter edycji zestawu wydruków
    /// </summary>
    public class EdycjaZestawuWydrukowPresenter : KeyEditPresenter<IEdycjaZestawuWydrukowView>
    {
        /// <summary>
        /// Obiekt domenowy - zestaw wydruków
        /// </summary>
        private ZestawWydrukow _zestawWydrukow;

        /// <summary>
        /// Set only in clone mode by ZaladujZestawWydrukow; when it is not null,
        /// ZapiszZestawWydrukow copies the prints of the source set into the newly saved set.
        /// </summary>
        private ZestawWydrukow _zestawWydrukowPierwotne = null;
        private IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> _dynamiczneParametry;
        private IList<object> _zaznaczenia;
        /// <summary>
        /// Repository used to lock and release the set and to store its flags; OnLoad and Cancel
        /// dereference it, so Init must run first.
        /// </summary>
        private IRepozytoriumWydrukow _rw;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="view"></param>
        public EdycjaZestawuWydrukowPresenter(IEdycjaZestawuWydrukowView view)
            : base(view)
        { }

        /// <summary>
        /// Czy tryb podgladu wdrozenia jest wspierany w tej oknie formularza
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }

        }

        public void Init(IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, int procID, int kontID, ZestawWydrukow zw, IRepozytoriumWydrukow rw)
        {
            _dynamiczneParametry = zmienneDynamiczne;
            _zaznaczenia = zaznaczenia;
            _rw = rw;
            _zestawWydrukow = zw;
        }

        /// <summary>
        /// Maps each operator code to its ID, read over the config connection; Dictionary.Add
        /// throws ArgumentException if two rows share a code.
        /// </summary>
        public Dictionary<string, int> PobierzOperatorow()
        {
            var ret = new Dictionary<string, int>();
            using (var conn = Context.Data.CreateConfigConnection())
            {
                var cmd = conn.CreateCommand();
                cmd.CommandText = Context.Data.Query.Select("Ope_OpeID, Ope_Kod").From("CDN.Operatorzy").ToString();

                IDataReader r = cmd.ExecuteReader();
                while (r.Read())
                {
                    int ope_ope_id = Convert.ToInt32(r["Ope_OpeID"]);
                    string ope_kod = r["Ope_Kod"].ToString();
                    ret.Add(ope_kod, ope_ope_id);
                }
                conn.Close();
            }
            return ret; 

        }

        /// <summary>
        /// Po załadowaniu formularza
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();

            // ID 0 means the set has never been saved, so there is no stored record to lock.
            if (_zestawWydrukow.ID != 0)
            {
                string blad = "";
                // The first attempt passes false; the call is repeated with true only after an
                // admin accepts the warning built from blad.
                if (!_rw.ZablokujDoEdycjiZestawu(_zestawWydrukow, out blad, false))
                {
                    if (!Context.LoginData.IsAdmin)
                    {
                        View.BladBlokadaEdycji(blad);
                        // Flagging the window closed skips ladujDane below and stops Cancel from
                        // releasing a lock this window never got.
                        View.ZamknieteOkno = true;
                    }
                    else
                    {
                        // The result of the second lock call is not checked; the form loads either
                        // way.
                        if (View.OstrzezenieBlokadaEdycji(blad))
                        { _rw.ZablokujDoEdycjiZestawu(_zestawWydrukow, out blad, true); }
                        else
                        { View.ZamknieteOkno = true; }
                    }
                }
            }

            if (!View.ZamknieteOkno)
            { View.ladujDane(); }
        }

        public override bool Cancel()
        {
            // The lock is released only when the base cancel succeeds and the window was not
            // flagged closed during OnLoad.
            bool ret = base.Cancel();
            if (ret)
            {
                if (!View.ZamknieteOkno)
                {
                    string blad;
                    _rw.ZwolnijEdycjeZestawu(_zestawWydrukow, out blad);
                }
            }
            return ret;
        }

        /// <summary>
        /// Załadowanie zestawu wydruków na View, ewentualnie dodanie kopii
        /// </summary>
        public void ZaladujZestawWydrukow()
        {
            // Only a set that is already stored (ID > 0) has its complete data loaded; a new set
            // keeps what Init supplied.
            if (_zestawWydrukow.ID > 0)
            {
                _zestawWydrukow.LadujDaneKompletne(false);
            }
            if (this.View.Clone)
            {
                // Recreates the source from its Standardowy flag and ID before the ID is reset, so
                // the save path can still find the original prints.
                _zestawWydrukowPierwotne = new ZestawWydrukow(_zestawWydrukow.Standardowy, _zestawWydrukow.ID, _rw);
                // ID 0 sends ZapiszZestawWydrukow down the insert path and gives GetSessionItemKey
                // a key with ID 0.
                _zestawWydrukow.SetID(0);
                if (!Context.SupervisorMode)
                {
                    // Outside supervisor mode the clone becomes a user set. Checks are off only
                    // while Standardowy changes, and the earlier flag value is then restored.
                    bool nieSprawdzajUprawnien = _zestawWydrukow.NieSprawdzajUprawnien;
                    _zestawWydrukow.NieSprawdzajUprawnien = true;
                    _zestawWydrukow.Standardowy = false;
                    _zestawWydrukow.NieSprawdzajUprawnien = nieSprawdzajUprawnien;                    
                }
            }
        }



        /// <summary>
        /// Zapisanie zestawu wydruków
        /// </summary>
        public void ZapiszZestawWydrukow(int procId, int konId)
        {
            // An existing set is saved in place. A new set, including a clone, is saved and
            // attached to procId/konId.
            if (_zestawWydrukow.ID > 0)
            {
                _zestawWydrukow.Zapisz();
            }
            else
            {
                _zestawWydrukow.ZapiszIPodlacz(procId, konId);

                if (_zestawWydrukowPierwotne != null)
                {
                    // The source is rebuilt from its flag and ID with a new RepozytoriumWydrukow
                    // before its print attachments are enumerated.
                    _zestawWydrukowPierwotne = new ZestawWydrukow(_zestawWydrukowPierwotne.Standardowy, _zestawWydrukowPierwotne.ID, new RepozytoriumWydrukow());

                    foreach (PodlaczenieWydruku podlaczenieWydruku in _zestawWydrukowPierwotne.PodlaczeniaWydrukow)
                    {
                        Wydruk wydrukPierwotny = podlaczenieWydruku.Wydruk;

                        // Each source print is reloaded in full and given ID 0 so it saves as a
                        // new record; checks are off only while its name and Standardowy flag
                        // change.
                        Wydruk wydrukKopiaPierwotnego = new Wydruk(wydrukPierwotny.Standardowy, wydrukPierwotny.ID, _rw);
                        wydrukKopiaPierwotnego.LadujDaneKompletne(false);
                        wydrukKopiaPierwotnego.SetID(0);
                        wydrukKopiaPierwotnego.NieSprawdzajUprawnien = true;
                        wydrukKopiaPierwotnego.Nazwa = wydrukKopiaPierwotnego.Nazwa + " (" + Properties.Resources.Copy + ")";
                        wydrukKopiaPierwotnego.Standardowy = _zestawWydrukow.Standardowy;
                        wydrukKopiaPierwotnego.NieSprawdzajUprawnien = false;

                        // Attaches the copy to the new set. For example, a source with prints "A"
                        // and "B" yields "A (Copy)" and "B (Copy)", where the suffix text comes
                        // from the Copy resource.
                        wydrukKopiaPierwotnego.ZapiszIPodlacz(_zestawWydrukow);
                    }


                }
            }
        }

        /// <summary>
        /// Ustawienie flagi Kopia el. dla zestawu
        /// </summary>
        public void UstawFlageKopiaEl(int procId, int konId, bool kopiaEl, ArchiwumPlikuWynikowegoWydruku kopiaElGdzie)
        {
            // The flag is stored against this set's connection to the given procId/konId.
            var podlaczenieZestawuWydrukow = new PodlaczenieZestawuWydrukow(procId, konId, _zestawWydrukow, _rw, false);
            _rw.UstawFlageKopiiEl(podlaczenieZestawuWydrukow, kopiaEl, kopiaElGdzie, true);
        }

        /// <summary>
        /// Ustawienie flagi podpisu cyfrowego dla pdf
        /// </summary>
        public void UstawFlagePodpisCyfrowy(int procId, int konId, bool podpisPdf)
        {
            var podlaczenieZestawuWydrukow = new PodlaczenieZestawuWydrukow(procId, konId, _zestawWydrukow, _rw, false);
            _rw.UstawFlagePodpisPdf(podlaczenieZestawuWydrukow, podpisPdf, true);
        }


        public bool SupervisorMode()
        {
            return Context.SupervisorMode;
        }
        public bool SprawdzHaslo(string correctPassword, string correctPasswordChk, string testedPassword)
        {
            return Context.OptimaAccess.PasswordManager.VerifyPassword(correctPassword, correctPasswordChk, testedPassword);
        }
        public void ZapiszHaslo(string hasloDoWpisania)
        {
            string passwordChk = null;
            // An empty password clears both the hash and its check value. Otherwise EncodePassword
            // returns the encoded value and fills passwordChk by ref.
            if (hasloDoWpisania == "")
            {
                _zestawWydrukow.Haslo = "";
                _zestawWydrukow.Haslo_Chk = "";
            }
            else
            {
                _zestawWydrukow.Haslo = Context.OptimaAccess.PasswordManager.EncodePassword(hasloDoWpisania,
                    ref passwordChk);                
                _zestawWydrukow.Haslo_Chk = passwordChk;
            }            
        }

        protected override object GetSessionItemKey()
        {
            // The key pairs 1 or 0 for Standardowy with the ID, so standard set 15 gives (1, 15)
            // and user set 15 gives (0, 15).
            return new KluczPodstawowyAnaliz(_zestawWydrukow.Standardowy == true ? 1 : 0, _zestawWydrukow.ID);
        }

        protected override bool TrySave(bool requestClose)
        {
            return base.TrySave(requestClose);            
        }
    }
}
