/*
 * Runs declaration printouts by delegating to a declaration object created in a new Optima session
 * with the current engine filter, rather than rendering them itself. Preview exports to a
 * temporary PDF through EksportujDoPliku and usually shows it. Print sends the declaration to the
 * configured printer. Export writes the requested file and waits for it to appear.
 */
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Results;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Wykonawca wydruków dedykowanych dla Deklaracji (Dalnerix eDe)
    /// </summary>
    public class WykonywaczWydrukuDedykowany_Deklaracje2 : WykonywaczWydrukuDedykowanyBase2, IWykonywaczWydrukuDedykowany2
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_Deklaracje2));

        // Weryfikacja czy zawartość silnika pochodzi z pliku      
        private bool _czyDefinicjaWydrukuWPliku;

        /// <summary>
        /// All state, including the printout and the runner, is kept by the base class.
        /// </summary>
        public WykonywaczWydrukuDedykowany_Deklaracje2(Wydruk wydruk, WykonywaczWydruku wykonywacz)
            : base(wydruk, wykonywacz)
        {
        }

        #region IWykonywaczWydrukuDedykowany Members
        public override string NazwaSilnika
        {
            // Fixed engine name that identifies this runner.
            get { return "Deklaracje"; }
        }

        /// <summary>
        /// Only stores the flag set by the caller; nothing in this class reads it.
        /// </summary>
        public override bool CzyDefinicjaWydrukuWPliku
        {
            get { return _czyDefinicjaWydrukuWPliku; }
            set { _czyDefinicjaWydrukuWPliku = value; }
        }

        public override object Podgladaj(IPrintView printView)
        {
            // The temporary PDF is registered for later deletion before it is written.
            var temp = Optima.Common.Helpers.FileHelper.GetSafeTempFileName("pdf");
            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(temp);
            EksportujDoPliku(UrzadzenieWydrukuFormatEksportu.PortableDocFormat, temp);

            // jesli nie podglądamy nadwydruku kaskadowego z IloczynekartezjańskimPDF
            if (!this.Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF) {
                // Skipped during a cascading overprint preview that merges PDFs. The path is still
                // returned, so the caller can use the file.
                this.WykonywaczWydruku.PodgladPlikuWynikowego(temp); //exportuj do pdf i pokaż do podglądu. 
            }

            return temp;
        }

        public override object Drukuj(int iloscKopii)
        {
            #region DEFINICJA WYDRUKU TO PLIK

            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            // The as cast gives null if the created object does not implement IDeklaracja2.
            var deklaracja = session.CreateObject(
                                          "CDNDeklaracje.Deklaracje", FiltrBiezacy_Silnik) as CDNDeklaracje.IDeklaracja2;

            // The printer name comes from the device settings. iloscKopii is not used by this
            // call.
            deklaracja.DeclarationWebPrint(this.Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.PrinterName);

            return null;

            #endregion DEFINICJA WYDRUKU TO PLIK
        }

        public override object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, string plikWynikowy)
        {
            #region SEKCJA RENDEROWANIA WYDRUKU TO PLIK
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var deklaracja = session.CreateObject(
                              "CDNDeklaracje.Deklaracje", FiltrBiezacy_Silnik) as CDNDeklaracje.IDeklaracja2;

            // The declaration object itself writes plikWynikowy; format is not passed on.
            deklaracja.DeclarationWebExport(plikWynikowy);
            // Waits for the exported file to appear, which lets Podgladaj show a file that exists.
            AnalizyWydrukiService.CzekajNaPlik(plikWynikowy, 30, false);

            return null;
            #endregion eksport to pliku PDF
        }
        #endregion IWykonywaczWydrukuDedykowany Members
    }
}
