/*
 * Edits the connection condition of either a single printout or a printout set. One of the two
 * Init overloads chooses the target, stores it with the repository and loads its data. OnLoad then
 * takes an edit lock through the repository, unless the printout or set has ID 0. If locking
 * fails, an ordinary user sees the message and the window closes, while an admin may force the
 * lock. Cancel releases the lock, and ZapiszWarunek writes the view's condition to the chosen
 * target. Init must run before OnLoad, because every later method depends on the fields it sets.
 */
namespace Optima.Common.View.Presenters
{
    using Optima.Common.Logic;
    using Optima.Common.Logic.Wydruki;
    using Optima.Common.View.Wydruki;

    /// <summary>
    /// Prezenter
    /// </summary>
    public class WarunekPodlaczeniaPresener : BasicEditPresenter<IWarunekPodlaczenia>
    {
        #region Pola 

        /// <summary>
        /// Used only when the flag below is false; each Init overload fills just one of the two
        /// connection fields and leaves the other one untouched.
        /// </summary>
        private PodlaczenieWydruku m_PodlaczenieWydruku;
        private PodlaczenieZestawuWydrukow m_PodlaczenieZestawuWydrukow;
        /// <summary>
        /// Set to true by the set overload of Init and to false by the printout overload; every
        /// later method branches on it to pick the connection and the matching repository calls.
        /// </summary>
        private bool m_PracujeNaPodlaczeniuStandardowegoZestawu;
        private IRepozytoriumWydrukow m_Repozytorium;

        #endregion Pola

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="view">Widok</param>
        public WarunekPodlaczeniaPresener(IWarunekPodlaczenia view)
            : base(view)
        {
        }

        #endregion Konstruktor

        /// <summary>
        /// Metoda analizy w trybie podgladu nie obsluguje tego okna
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Metoda Init
        /// </summary>
        /// <param name="pw">Podłączone pole wydruku</param>
        /// <param name="rw">Repozytorium wydruków</param>
        public void Init(PodlaczenieWydruku pw, IRepozytoriumWydrukow rw)
        {
            // Sets the flag explicitly, so a presenter reused with the other overload switches
            // back to the printout branch.
            m_PracujeNaPodlaczeniuStandardowegoZestawu = false;
            m_PodlaczenieWydruku = pw;
            m_Repozytorium = rw;

            // Loads the connection's data before the window's OnLoad runs, so it is ready when the
            // view is filled.
            PobierzListeWartosciPol();
        }

        /// <summary>
        /// Metoda Init
        /// </summary>
        /// <param name="pz">Podłączony zestaw wydruków</param>
        /// <param name="rw">Repozytorium wydruków</param>
        public void Init(PodlaczenieZestawuWydrukow pz, IRepozytoriumWydrukow rw)
        {
            m_PracujeNaPodlaczeniuStandardowegoZestawu = true;
            m_PodlaczenieZestawuWydrukow = pz;
            m_Repozytorium = rw;

            this.PobierzListeWartosciPol();
        }

        /// <summary>
        /// Odpowiednik zdarzenia ładowania okna
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();
            // Starts as true, so any target with a nonzero ID goes through locking; only ID 0
            // clears it below.
            bool blokadaEdycjiObowiazkowa = true;

            //W przypadku zakladania definicji nowego warunku podlaczenia nie zakladamy blokady
            if (m_PracujeNaPodlaczeniuStandardowegoZestawu)
            {
                // Reads ZestawWydrukow.ID, so the connection passed to the set overload of Init
                // must carry a set.
                if (m_PodlaczenieZestawuWydrukow.ZestawWydrukow.ID == 0)
                {
                    blokadaEdycjiObowiazkowa = false;
                }
            }
            else
            {
                if (m_PodlaczenieWydruku.Wydruk.ID == 0)
                {
                    blokadaEdycjiObowiazkowa = false;
                }
            }

            if (blokadaEdycjiObowiazkowa == true)
            {
                // Receives the repository's explanation of a failed lock, which is then shown to
                // the user or to the admin.
                string komunikat = "";
                bool sukces = true;
                if (m_PracujeNaPodlaczeniuStandardowegoZestawu)
                {
                    // The final false requests a normal lock attempt; a false return means the
                    // lock was not taken, and komunikat says why.
                    if (m_Repozytorium.ZablokujDoEdycjiWarunkuZestawu(m_PodlaczenieZestawuWydrukow, out komunikat, false) == false)
                    {
                        sukces = false;
                    }
                }
                else
                {
                    if (m_Repozytorium.ZablokujDoEdycjiWarunkuWydruku(m_PodlaczenieWydruku, out komunikat, false) == false)
                    {
                        sukces = false;
                    }
                }

                if (sukces == false)
                {
                    //Użytkownik zablokowany nie zezwala na dalsza prace
                    if (!Context.LoginData.IsAdmin)
                    {
                        this.View.BladBlokadaEdycji(komunikat);
                        // Marking the window closed stops ladujDane at the end of OnLoad and makes
                        // Cancel skip the release call, so this user does not release a lock held
                        // by someone else.
                        this.View.ZamknieteOkno = true;
                    }
                    else
                    {
                        //Admin dostaje informacje kto zablokowal i pytanie czy na siłe
                        if (this.View.OstrzezenieBlokadaEdycji(komunikat))
                        {
                            //Odpowiedź twierdząca więc zamykamy wszystkie ewentualne, inne blokady i zakładamy swoją
                            if (m_PracujeNaPodlaczeniuStandardowegoZestawu)
                            {
                                // Passing true forces the lock; the window stays open whatever
                                // this call returns.
                                m_Repozytorium.ZablokujDoEdycjiWarunkuZestawu(m_PodlaczenieZestawuWydrukow, out komunikat, true);
                            }
                            else
                            {
                                m_Repozytorium.ZablokujDoEdycjiWarunkuWydruku(m_PodlaczenieWydruku, out komunikat, true);
                            }
                        }
                        else
                        {
                            // The admin declined to take over the lock, so the window closes just
                            // as it does for an ordinary user.
                            this.View.ZamknieteOkno = true;
                        }
                    }
                }
            }

            // The view is filled only when the window stays open: no lock was needed, the lock
            // succeeded, or an admin forced it.
            if (!this.View.ZamknieteOkno)
            {
                this.View.ladujDane();
            }
        }

        /// <summary>
        /// Metoda anulowania edycji
        /// </summary>
        /// <returns>Informacja czy udalo sie anulowac edycje</returns>
        public override bool Cancel()
        {
            // The lock is released only when base.Cancel succeeds and locking did not close the
            // window; for a target with ID 0 the release is still called, although OnLoad took no
            // lock.
            bool result = base.Cancel();

            if (result && (!this.View.ZamknieteOkno))
            {
                string komunikat;
                if (m_PracujeNaPodlaczeniuStandardowegoZestawu)
                {
                    m_Repozytorium.ZwolnijEdycjeWarunkuZestawu(m_PodlaczenieZestawuWydrukow, out komunikat);
                }
                else
                {
                    m_Repozytorium.ZwolnijEdycjeWarunkuWydruku(m_PodlaczenieWydruku, out komunikat);
                }
            }

            return result;
        }

        /// <summary>
        /// Metoda pobierająca dostepne warunki 
        /// </summary>
        private void PobierzListeWartosciPol()
        {
            // Loads data through whichever connection Init stored, passing false to LadujDane.
            if (m_PracujeNaPodlaczeniuStandardowegoZestawu)
            {
                m_PodlaczenieZestawuWydrukow.LadujDane(false);
            }
            else
            {
                m_PodlaczenieWydruku.LadujDane(false);
            }
        }

        /// <summary>
        /// Metoda zapisu warunku
        /// </summary>
        public void ZapiszWarunek()
        {
            // Passes the condition from View.Warunek to the repository setter for the chosen
            // target; this method does not change the lock.
            if (m_PracujeNaPodlaczeniuStandardowegoZestawu)
            {
                m_Repozytorium.UstawWarunekPodlaczeniaZestawuWydrukow(m_PodlaczenieZestawuWydrukow, this.View.Warunek);
            }
            else
            {
                m_Repozytorium.UstawWarunekPodlaczeniaWydruku(m_PodlaczenieWydruku, this.View.Warunek);
            }
        }
    }
}
