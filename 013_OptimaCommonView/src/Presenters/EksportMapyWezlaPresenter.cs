using System;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter realizujący eksport mapy węzła wydruków
    /// </summary>
    public class EksportMapyWezlaPresenter : Presenter<IEksportMapyWezlaView>
    {
        /// <summary>
        /// Repozytorium wydruków
        /// </summary>
        private IRepozytoriumWydrukow _repozytoriumWydrukow;


        /// <summary>
        /// Rodzaj wydruków do eksportu
        /// </summary>
        private RodzajWydruku _rodzaj;

        /// <summary>
        /// Węzeł do eksportu
        /// </summary>
        private object _wezelDoEksportu;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public EksportMapyWezlaPresenter(IEksportMapyWezlaView View, RodzajWydruku Rodzaj, IRepozytoriumWydrukow Repozytorium, object WybranyWezel)
            : base(View)
        {
            _rodzaj = Rodzaj;
            _repozytoriumWydrukow = Repozytorium;
            _wezelDoEksportu = WybranyWezel;
        }

        /// <summary>
        /// Czy tryb podgladu wdrozenia jest wspierany w tej oknie formularza
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }

        }

        /// <summary>
        /// Inicjalizacja
        /// </summary>
        public void Init()
        {
            this.View.Init(false, true);
        }

        /// <summary>
        /// Wykonanie eksportu mapy węzła
        /// </summary>
        public void Wykonaj()
        {
            ILog log = Context.LogManager.Start(Properties.Wydruki_Resources.Eksport_mapy_węzła);
            // When the user stops the export, the log overview window is opened.
            log.Stopped += new EventHandler(log_Stopped);

            log.Advise(ExportMapProc);
            Context.LogManager.OpenProgress(log, View, OpenProgressOptions.AllowUserStop);
        }

        private void log_Stopped(object sender, EventArgs e)
        {
            var log = sender as ILog;            
            Context.LogManager.OpenOverview(log, View, true);
        }

        private void ExportMapProc(ILog log)
        {
            // The options are read from the view when the procedure runs, not when Wykonaj is
            // called.
            var parametryEksportuMapyWezla = new ParametryEksportuMapyWezlaWydrukow(
                _wezelDoEksportu, _rodzaj, View.Standardowe, View.Uzytkownika, View.Plik);

            _repozytoriumWydrukow.EksportujMapeWezla(parametryEksportuMapyWezla, log);
        }
    }
}
