/*
 * Presenter for the dialog that sets an automatic condition on printouts and printout sets. The
 * view's callbacks store the chosen action and whether standard and user items are included; Init
 * pushes the current values back to the view. ustawWarunek runs action under a wait log and then
 * closes the view, and action builds the parameters from the stored fields plus the condition text
 * read from the view.
 */
using Optima.Common.View;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Wydruki;
using Optima.Common.Logic.Log;
using Optima.Common.Logic;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Warunek auto presenter.
    /// </summary>
    public class WarunekAutoPresenter : Presenter<IWarunekAutoView>
    {
        IRepozytoriumWydrukow repository;
        RodzajeWydrukow rodzajWydruku;
        /// <summary>
        /// Holds the enum's default value until zmienionoAkcje stores a choice.
        /// </summary>
        AkcjaUstawianiaWarunkuAutoNaWydrukach akcja;
        /// <summary>
        /// Both standard and user items are included until the view reports otherwise.
        /// </summary>
        bool std = true;
        bool uz = true;

        public WarunekAutoPresenter(IWarunekAutoView view, RodzajeWydrukow rodzaj, IRepozytoriumWydrukow repozytorium)
            : base(view)
        {
            rodzajWydruku = rodzaj;
            repository = repozytorium;
        }

        #region AnalysisPreviewModeSupported (property)

        /// <summary>
        /// Przełącznik, który informuje, czy rejestr obsługuje analizę w trakcie uruchamiania
        /// serwera aplikacji za pomocą aplikacji OpimaAnaliza.
        /// Domyślnie nie obsługuje.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        #endregion AnalysisPreviewModeSupported (property)

        public void Init()
        {
            // Sends the current action and both inclusion flags to the view, so the dialog opens
            // with the presenter's state.
            View.Init(akcja, std, uz);
        }

        public void zmienionoAkcje(AkcjaUstawianiaWarunkuAutoNaWydrukach akcja)
        {
            this.akcja = akcja;
            // The condition text field is enabled only for UstawWlasnyWarunek; every other action
            // disables it.
            if (akcja == AkcjaUstawianiaWarunkuAutoNaWydrukach.UstawWlasnyWarunek)
            {
                View.warunekTekstWlanczony(true);
            }
            else
                View.warunekTekstWlanczony(false);
        }

        public void zmienionoStandardowe(bool val)
        {
            std = val;
        }
        public void zmienionoUzytkownia(bool val)
        {
            uz = val;
        }


        public void ustawWarunek()
        {
            // The condition is applied through the log manager's wait window, and the view is
            // closed after that call returns.
            Context.LogManager.StartOpenWait(Wydruki_Resources.Ustawianie_warunku_na_wydrukach_i_zestawach_wydruków, action);
            View.Close();
        }

        private void action()
        {
            // View.Warunek is read when the action runs, so the text must still be available then.
            ParametryUstawianiaWarunkuAutoNaWydrukach p = new ParametryUstawianiaWarunkuAutoNaWydrukach(akcja, View.Warunek, rodzajWydruku, std, uz);
            repository.UstawWarunekAuto(p);
        }

    }
}
