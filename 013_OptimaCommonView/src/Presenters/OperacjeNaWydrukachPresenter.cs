/*
 * Runs an export or import of printout definitions driven by a map file, as a logged operation
 * with a progress window. Wykonaj copies every option from the view into the param field, starts a
 * log titled with the target or source directory, registers action as the log's work and opens the
 * progress display. The action callback then reads the same param field and calls the repository
 * export or import with that log, so Wykonaj must run before the callback.
 */
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters
{
   public class OperacjeNaWydrukachPresenter : Presenter<IOperacjeNaWydrukachView>
    {
        private IRepozytoriumWydrukow mRepozytorium;
        private RodzajeWydrukow mRodzajWydruku;
        

        /// <summary>
        /// Filled on each Wykonaj call and read later by action, so it holds the options of the
        /// latest run.
        /// </summary>
        private ParametryEksportuImportuDefinicjiWydrukowWgMapy param;

        public OperacjeNaWydrukachPresenter(IOperacjeNaWydrukachView View, RodzajeWydrukow Rodzaj, IRepozytoriumWydrukow Repozytorium)
            : base(View)
        {
            mRodzajWydruku = Rodzaj;
            // Repository and printout kind are supplied by the caller rather than created here.
            mRepozytorium = Repozytorium;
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
       
        public void Wykonaj()
        {
            // Each run starts from a new parameter object, so options from a previous run never
            // carry over.
            param = new ParametryEksportuImportuDefinicjiWydrukowWgMapy();
            param.Standardowe = this.View.Standardowe;
            param.Uzytkownika = this.View.Uzytkownika;
            param.PlikMapy = this.View.PlikSterujacy;
            param.KatalogEksportu = this.View.KatalogEksportu;
            param.KatalogImportu = this.View.KatalogImportu;
            param.Kompresuj = this.View.Kompresuj;
            param.Deompresuj = this.View.Dekompresuj;
            param.WydrukiCrystal = this.View.UwzgledniajCrystal;
            param.WydrukiGenRap = this.View.UwzgledniajGenRap;
            param.WydrukiXML = this.View.UwzgledniajXml;
            param.KierunekEksport = this.View.KierunekEksport;

            Optima.Common.Logic.Log.ILog log;

            // Both branches differ only in the log title and which directory it names; the work
            // itself is chosen later in action.
            if (param.KierunekEksport)
            {
                log = Context.LogManager.Start(string.Format(Wydruki_Resources.Eksport_definicji_wydruków_do_katalogu, param.KatalogEksportu));
                log.Advise(action);
                Context.LogManager.OpenProgress(log, View);
            }
            else
            {
                log = Context.LogManager.Start(string.Format(Wydruki_Resources.Import_definicji_wydruków_z_katalogu, param.KatalogImportu));
                log.Advise(action);
                Context.LogManager.OpenProgress(log, View);
            }
        }

        /// <summary>
        /// Runs as the log's work; the direction flag copied in Wykonaj selects export or import,
        /// and both receive the log for progress.
        /// </summary>
        private void action(ILog log)
        {
            if (param.KierunekEksport)
            {
                mRepozytorium.EksportujDefinicjeWgMapy(param, log);
            }
            else
            {
                mRepozytorium.ImportujDefinicjeWgMapy(param, log);
            }
        }
    }
}
