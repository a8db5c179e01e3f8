using System.Collections.Generic;
using System.Drawing.Printing;
using Optima.Common.DataAccess.Common;
using Optima.Common.Logic.eTeczki;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter edycji wydruku (014 EdycjaWydrukuView); blokada edycji, kopia i zapis jak w
    /// EdycjaZestawuWydrukowPresenter.
    /// </summary>
    public class EdycjaWydrukuPresenter : KeyEditPresenter<IEdycjaWydrukuView>
    {
        private Wydruk _wydruk;
        private ZestawWydrukow _zestawWydrukow;
        private IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> _zmienneDynamiczne;
        private IList<object> _zaznaczenia;
        private IRepozytoriumWydrukow _rw;
        private int _procId;
        private int _konId;

        public EdycjaWydrukuPresenter(IEdycjaWydrukuView view)
            : base(view)
        { }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        public void Init(Wydruk w, ZestawWydrukow zw, IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, IRepozytoriumWydrukow rw, int procId, int konId)
        {
            _wydruk = w;
            _zestawWydrukow = zw;
            _zmienneDynamiczne = zmienneDynamiczne;
            _zaznaczenia = zaznaczenia;
            _rw = rw;
            _procId = procId;
            _konId = konId;
        }

        protected override void OnLoad()
        {
            base.OnLoad();

            // Only a printout already in the database is locked; a non-admin cannot take over
            // another operator's lock, an admin may after the warning.
            if (_wydruk.ID != 0)
            {
                string blad;
                if (!_rw.ZablokujDoEdycjiWydruku(_wydruk, out blad, false))
                {
                    if (!Context.LoginData.IsAdmin)
                    {
                        View.BladBlokadaEdycji(blad);
                        View.ZamknieteOkno = true;
                    }
                    else if (View.OstrzezenieBlokadaEdycji(blad))
                        _rw.ZablokujDoEdycjiWydruku(_wydruk, out blad, true);
                    else
                        View.ZamknieteOkno = true;
                }
            }

            if (!View.ZamknieteOkno)
                View.ladujDane();
        }

        public override bool Cancel()
        {
            bool ret = base.Cancel();
            // A window closed by a refused lock must not free another operator's lock.
            if (ret && !View.ZamknieteOkno)
            {
                string blad;
                _rw.ZwolnijEdycjeWydruku(_wydruk, out blad);
            }
            return ret;
        }

        /// <summary>
        /// Ładuje pełne dane wydruku; przy kopii zeruje ID (zapis doda nowy wydruk), a poza trybem
        /// serwisowym kopia nie jest standardowa.
        /// </summary>
        public void ZaladujWydruk()
        {
            if (_wydruk.ID > 0)
                _wydruk.LadujDaneKompletne(false);

            if (View.Clone)
            {
                _wydruk.SetID(0);
                if (!Context.SupervisorMode)
                {
                    bool nieSprawdzajUprawnien = _wydruk.NieSprawdzajUprawnien;
                    _wydruk.NieSprawdzajUprawnien = true;
                    _wydruk.Standardowy = false;
                    _wydruk.NieSprawdzajUprawnien = nieSprawdzajUprawnien;
                }
            }
        }

        /// <summary>
        /// Zapis wydruku; nowy wydruk jest podłączany do zestawu, z którego go dodano.
        /// </summary>
        public void ZapiszWydruk()
        {
            if (_wydruk.ID > 0 || _zestawWydrukow == null)
                _wydruk.Zapisz();
            else
                _wydruk.ZapiszIPodlacz(_zestawWydrukow);
        }

        /// <summary>
        /// Drukarki do wyboru jako domyślna wydruku; pusta pozycja = brak drukarki domyślnej.
        /// </summary>
        public List<string> ListaDrukarek()
        {
            var ret = new List<string> { string.Empty };
            foreach (string drukarka in PrinterSettings.InstalledPrinters)
                ret.Add(drukarka);
            return ret;
        }

        /// <summary>
        /// Części eTeczki do wyboru, gdy zapis do eTeczki jest zaznaczony.
        /// </summary>
        public Dictionary<int, string> eTeczkiCzesci(bool eTeczka)
        {
            return eTeczka ? eTeczkiNarzedzia.Czesci : new Dictionary<int, string>();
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
            if (hasloDoWpisania == "")
            {
                _wydruk.Haslo = "";
                _wydruk.Haslo_Chk = "";
            }
            else
            {
                _wydruk.Haslo = Context.OptimaAccess.PasswordManager.EncodePassword(hasloDoWpisania, ref passwordChk);
                _wydruk.Haslo_Chk = passwordChk;
            }
        }

        protected override object GetSessionItemKey()
        {
            // Standard and user printouts can share an ID.
            return new KluczPodstawowyAnaliz(_wydruk.Standardowy ? 1 : 0, _wydruk.ID);
        }
    }
}
