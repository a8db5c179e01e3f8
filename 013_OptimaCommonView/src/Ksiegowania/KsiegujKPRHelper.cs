using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CDNKPRR;
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.View.Common;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Ksiegowania
{
    /// <summary>
    /// Helper odpowiedzialny za ksiegowanie dokumentow przez serwis KPR lub ryczaltu.
    /// </summary>
    internal class KsiegujKPRHelper
    {
        #region Pola

        /// <summary>
        /// HRESULT for an aborted operation; a COM call that fails with it is treated as the user
        /// cancelling, not as an error.
        /// </summary>
        private const int E_ABORT = unchecked((int)0x80004004);

        /// <summary>
        /// Ids logged by ShowMessageBoxNotSelected; the base class never fills the list, so
        /// subclasses must.
        /// </summary>
        private IList<int> _ksiegowaneDokumenty;
        private KsiegowanieKonfiguracja _konfiguracja;
        private SerwisCsrs _csrsService;
        private KsiegujHelper.TypDokumentu _typDok;
        private KsiegujHelper.DokumentIDINazwa[] _listaDok;
        private IKsiegujButton _ksiegujButton;

        #endregion

        #region Propercje

        /// <summary>
        /// Ksiegowane dokumenty.
        /// </summary>
        protected IList<int> KsiegowaneDokumenty
        {
            get
            {
                return _ksiegowaneDokumenty;
            }
            set
            {
                _ksiegowaneDokumenty = value;
            }
        }

        /// <summary>
        /// Konfiguracja ksiegowania.
        /// </summary>
        private KsiegowanieKonfiguracja Konfiguracja
        {
            get
            {
                return _konfiguracja;
            }
            set
            {
                _konfiguracja = value;
            }
        }

        /// <summary>
        /// Serwis CSRS.
        /// </summary>
        public SerwisCsrs CsrsService
        {
            get
            {
                return _csrsService;
            }
            set
            {
                _csrsService = value;
            }
        }

        /// <summary>
        /// Typ ksiegowanego dokumentu.
        /// </summary>
        public KsiegujHelper.TypDokumentu TypDokumentu
        {
            get
            {
                return _typDok;
            }
            set
            {
                _typDok = value;
            }
        }

        /// <summary>
        /// Tablica ksiegowanych dokumentow.
        /// </summary>
        public KsiegujHelper.DokumentIDINazwa[] DokumentyDoKsiegowania
        {
            get
            {
                return _listaDok;
            }
            set
            {
                _listaDok = value;
            }
        }

        /// <summary>
        /// Przycisk ksiegowania.
        /// </summary>
        public IKsiegujButton KsiegujButton
        {
            get
            {
                return _ksiegujButton;
            }
            set
            {
                _ksiegujButton = value;
            }
        }

        #endregion

        public KsiegujKPRHelper()
        {
            _ksiegowaneDokumenty = new List<int>();
            Konfiguracja = new KsiegowanieKonfiguracja();
        }

        #region Metody

        #region Create

        /// <summary>
        /// Kreuje obiekt do ksiegowania.
        /// </summary>
        /// <param name="typDokumentu">Typ dokumentu.</param>
        /// <param name="serwisKPR">CSRS.</param>
        /// <param name="listaDokumentow">Lista ksiegowanych dokumentow.</param>
        /// <param name="przyciskKsieguj">Przycisk ksiegowania.</param>
        /// <returns>Obiekt do ksiegowania.</returns>
        public static KsiegujKPRHelper Create(KsiegujHelper.TypDokumentu typDokumentu, ISerwisKPR serwisKPR,
            KsiegujHelper.DokumentIDINazwa[] listaDokumentow, IKsiegujButton przyciskKsieguj)
        {
            // Only dispatch specifications are supported; any other type returns null and the
            // caller does nothing.
            KsiegujKPRHelper _helper = null;
            if (typDokumentu == KsiegujHelper.TypDokumentu.SpecyfikacjaDyspozycji)
                _helper = new KsiegujSpecyfikacjeHelper();
            if (_helper != null)
            {
                _helper.CsrsService = new SerwisCsrs(serwisKPR);
                _helper.DokumentyDoKsiegowania = listaDokumentow;
                _helper.KsiegujButton = przyciskKsieguj;
            }
            return _helper;
        }

        /// <summary>
        /// Kreuje obiekt do ksiegowania.
        /// </summary>
        /// <param name="typDokumentu">Typ dokumentu.</param>
        /// <param name="iserwisRyc">CSRS.</param>
        /// <param name="listaDokumentow">Lista ksiegowanych dokumentow.</param>
        /// <param name="przyciskKsieguj">Przycisk ksiegowania.</param>
        /// <returns>Obiekt do ksiegowania.</returns>
        public static KsiegujKPRHelper Create(KsiegujHelper.TypDokumentu typDokumentu, ISerwisRyc iserwisRyc, KsiegujHelper.DokumentIDINazwa[] listaDokumentow, IKsiegujButton przyciskKsieguj)
        {
            KsiegujKPRHelper _helper = null;
            if (typDokumentu == KsiegujHelper.TypDokumentu.SpecyfikacjaDyspozycji)
                _helper = new KsiegujSpecyfikacjeHelper();
            if (_helper != null)
            {
                _helper.CsrsService = new SerwisCsrs(iserwisRyc);
                _helper.DokumentyDoKsiegowania = listaDokumentow;
                _helper.KsiegujButton = przyciskKsieguj;
            }
            return _helper;
        }

        #endregion

        #region Ksieguj

        /// <summary>
        /// Kreuje obiekt do ksiegowania i ksieguje.
        /// </summary>
        /// <param name="typDokumentu">Typ dokumentu.</param>
        /// <param name="serwisKPR">Serwis CSRS.</param>
        /// <param name="listaDokumentow">Lista ksiegowanych dokumentow.</param>
        /// <param name="przyciskKsieguj">Przycisk ksiegowania.</param>
        public static void Ksieguj(KsiegujHelper.TypDokumentu typDokumentu, ISerwisKPR serwisKPR,
            KsiegujHelper.DokumentIDINazwa[] listaDokumentow, IKsiegujButton przyciskKsieguj)
        {
            // An empty or null selection never opens the progress window.
            if (listaDokumentow == null || listaDokumentow.Count() == 0)
                return;
            KsiegujKPRHelper _helper = Create(typDokumentu, serwisKPR, listaDokumentow, przyciskKsieguj);
            if (_helper != null)
                _helper.Ksieguj();
        }

        /// <summary>
        /// Kreuje obiekt do ksiegowania i ksieguje.
        /// </summary>
        /// <param name="typDokumentu">Typ dokumentu.</param>
        /// <param name="serwisRyc">iserwisRyc CSRS.</param>
        /// <param name="listaDokumentow">Lista ksiegowanych dokumentow.</param>
        /// <param name="przyciskKsieguj">Przycisk ksiegowania.</param>
        public static void Ksieguj(KsiegujHelper.TypDokumentu typDokumentu, ISerwisRyc serwisRyc, KsiegujHelper.DokumentIDINazwa[] listaDokumentow, IKsiegujButton przyciskKsieguj)
        {
            if (listaDokumentow == null || listaDokumentow.Count() == 0)
                return;
            KsiegujKPRHelper _helper = Create(typDokumentu, serwisRyc, listaDokumentow, przyciskKsieguj);
            if (_helper != null)
                _helper.Ksieguj();
        }

        #endregion

        #region PorzedKsiegowaniem

        /// <summary>
        /// Czy wykonac ksiegowanie.
        /// </summary>
        protected virtual bool ShowConfirmDialog()
        {
            return true;
        }

        #endregion

        #region Ksieguj

        /// <summary>
        /// Ksieguje seryjnie dokumenty i odznacza zaksiegowane na liscie.
        /// </summary>
        /// <param name="ids">Identyfikatory dokumentow oddzielone przecinkami.</param>
        public virtual void KsiegujSeryjnie(string ids)
        {
            // Ids in the returned list that do not parse are skipped; only parsed ids are
            // deselected.
            foreach (string id in CsrsService.KsiegujDokumentySeryjnie(TypDokumentu, ids).Split(new char[] { ',' }))
            {
                int dokId;
                if (int.TryParse(id, out dokId))
                    KsiegujButton.DeselectItem(dokId);
            }
        }

        /// <summary>
        /// Ksieguje dokument i odznacza go na liscie jezeli zostal zaksiegowany.
        /// </summary>
        /// <param name="dokId">Id dokumentu.</param>
        public virtual void KsiegujDokument(int dokId)
        {
            // A document whose posting returns 0 stays selected, so the user can see which ones
            // failed.
            if (CsrsService.KsiegujDokument(TypDokumentu, dokId) != 0)
                KsiegujButton.DeselectItem(dokId);
        }

        /// <summary>
        /// Wywoluje ksiegowanie.
        /// </summary>
        public virtual void Ksieguj()
        {
            // The posting itself runs later, inside the progress window through KsiegujDokumenty,
            // not in this method.
            if (!ShowConfirmDialog())
                return;

            IProgressEvents progressEvent = OptimaContext.Instance.LogManager.StartProgressEvents();
            progressEvent.Advise(KsiegujDokumenty);
            OptimaContext.Instance.LogManager.OpenProgress(progressEvent, KsiegujButton.ParentView);
        }

        /// <summary>
        /// Zlicza ktore wybrane z listy dokumenty mozna zaksiegowac.
        /// </summary>
        /// <returns>Lista dokumentow prawidlowych do ksiegowania.</returns>
        protected virtual IList<int> GetIdsToKsieguj()
        {
            // Throws if DokumentyDoKsiegowania is null; the Ksieguj entry points guarantee it is
            // non-empty.
            return DokumentyDoKsiegowania.Select(d => d.ID).ToList();
        }

        /// <summary>
        /// Lista dokumentow do ksiegowania.
        /// </summary>
        protected IList<int> IdsDoKsiegowania()
        {
            return GetIdsToKsieguj();
        }

        #endregion

        #region PoKsiegowaniu

        /// <summary>
        /// Dodaje komunikaty po wykonaniu ksiegowania, dla dokumentow ktore nie zaznaczono do rozliczen.
        /// </summary>
        /// <param name="progress">IProgressEvents</param>
        protected virtual void ShowMessageBoxNotSelected(IProgressEvents progress)
        {
            foreach (int dokId in KsiegowaneDokumenty)
            {
                string nazwaDok = GetAdditionalParameter(dokId);
                string wpis = string.Format(Resources.Ksiegowanie_Dokumentu_Pominiete, nazwaDok, Resources.Ksiegowanie_Dokumentu_Pominiete_NieZaznaczonoRozliczen);
                progress.InnerLog.OpenLevel(string.Format(Resources.Księgowanie_dokumentu, nazwaDok));
                progress.InnerLog.Append(EventType.Information, wpis);
                progress.InnerLog.CloseLevel();
            }
        }

        /// <summary>
        /// Dodaje komunikaty po wykonaniu ksiegowania, dla dokumentow ktore przeszly walidacje an zakladke kluczowe
        /// </summary>
        /// <param name="kosztySkryte">Lista dokumentow ktore przeszly walidacje</param>
        protected virtual void ShowMessageBoxKosztyUkryteAnalitycznie(IList<int> kosztySkryte)
        {
        }
        /// <summary>
        /// Dodaje parametr logu zdarzen.
        /// </summary>
        /// <param name="id">Id dokumentu, dla ktorego zostanie zalozony obiekt EventParameter.</param>
        /// <returns>EventParameter.</returns>
        protected virtual string GetAdditionalParameter(int id)
        {
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Wykonuje ksiegowanie dokumentow w oknie postepu.
        /// </summary>
        /// <param name="progress">Logger postepu.</param>
        public void KsiegujDokumenty(IProgressEvents progress)
        {
            // The service reports into this window's log only between Advise and UnAdvise; finally
            // detaches it even if posting fails.
            CsrsService.AdviseProgress(progress);
            try
            {
                if (Konfiguracja.CzyKsiegowanieZbiorcze(TypDokumentu))
                    KsiegujSeryjnie(string.Join(",", IdsDoKsiegowania()));
                else
                {
                    // In single mode a failure on one document stops the loop, so the documents
                    // after it are not posted.
                    foreach (int dokId in IdsDoKsiegowania())
                        KsiegujDokument(dokId);
                }
            }
            catch (COMException ex)
            {
                // A cancel ends the run quietly, leaving the documents posted so far as they are;
                // any other COM error is rethrown.
                if (ex.ErrorCode != E_ABORT)
                    throw;
            }
            finally
            {
                CsrsService.UnAdviseProgress();
            }
        }

        #endregion
    }
}
