/*
 * Drives the export or import of a print node for the mode, scope and node fixed in the
 * constructor. Init sets the view's choices and window title. WykonajEkspInp asks the view to open
 * its export or import window, which then calls Wykonaj with the chosen path. Wykonaj copies the
 * view's options into _parametryEksportuImportuWydrukow and starts a log run. That run calls
 * ImportExportProc, which hands the parameters and the log to the repository.
 */
using System;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter realizujący eksport i import wydruku
    /// </summary>
    public class EksportImportPresenter : Presenter<IEksportImportWydrukView>
    {
        /// <summary>
        /// Repozytorium wydruków
        /// </summary>
        private IRepozytoriumWydrukow _repozytoriumWydrukow;


        /// <summary>
        /// Rodzaj wydruków do eksportu lub importu
        /// </summary>
        private RodzajeWydrukow _rodzaj;

        /// <summary>
        /// Czy eksportować/importować tylko wydruki
        /// </summary>
        private bool _tylkoWydruki = true;

        /// <summary>
        /// Czy tryb eksportu
        /// </summary>
        private bool _Eksport = true;

        /// <summary>
        /// Węzeł do eksportu
        /// </summary>
        private object _wezelDoEksportu;

        /// <summary>
        /// Parametry eksportu
        /// </summary>
        private  ParametryEksportuImportuWydrukow _parametryEksportuImportuWydrukow;

        /// <summary>
        /// parent form parameter only for LogManager.OpenProgress
        /// </summary>
        private object _parentForm;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public EksportImportPresenter(IEksportImportWydrukView View, RodzajeWydrukow Rodzaj, IRepozytoriumWydrukow Repozytorium, bool TrybEksportu, bool TylkoWydruki, object WybranyWezel, object parentForm)
            : base(View)
        {
            _rodzaj = Rodzaj;
            _repozytoriumWydrukow = Repozytorium;
            _Eksport = TrybEksportu;
            _tylkoWydruki = TylkoWydruki;
            _wezelDoEksportu = WybranyWezel;
            _parentForm = parentForm;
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
            this.View.Init(false, true, false, false);

            // Unattached prints can be chosen only when the export starts from the tree root;
            // import always disables the option.
            if (_wezelDoEksportu is DrzewoWydrukowRoot && _Eksport)
            {
                View.Niepodlaczone_Dostepne(true);
            }
            else
            {
                View.Niepodlaczone_Dostepne(false);
            }

            // For a single print the category matching its Standardowy flag is selected and the
            // other one is turned off.
            var wydruk = _wezelDoEksportu as Wydruk;
            if (wydruk != null)
            {
                if (wydruk.Standardowy)
                {
                    this.View.Standardowe = true;
                    this.View.Uzytkownika = false;
                    this.View.Uzytkownika_Dostepne(false);

                }
                else
                {
                    this.View.Standardowe = false;
                    this.View.Uzytkownika = true;
                    this.View.Standardowe_Dostepne = false;
                }
            }

            // Same rule for a single print set, so exporting a user set offers user items only.
            var zestawWydrukow = _wezelDoEksportu as ZestawWydrukow;
            if (zestawWydrukow != null)
            {
                if (zestawWydrukow.Standardowy)
                {
                    this.View.Standardowe = true;
                    this.View.Uzytkownika = false;
                    this.View.Uzytkownika_Dostepne(false);
                }
                else
                {
                    this.View.Standardowe = false;
                    this.View.Uzytkownika = true;
                    this.View.Standardowe_Dostepne = false;
                }
            }

            // The title depends on the mode, on _tylkoWydruki and on whether the node is a single
            // item. For example, exporting sets from a ZestawWydrukow node gives
            // Eksport_zestawu_wydruków, and any other node gives the plural title.
            string tytul = "";
            if (_Eksport)
            {
                if (_tylkoWydruki)
                {
                    if (_wezelDoEksportu is Wydruk)
                    { tytul = Properties.Wydruki_Resources.Eksport_wydruku; }
                    else
                    { tytul = Properties.Wydruki_Resources.Eksport_wydruków; }
                }
                else
                {
                    if (_wezelDoEksportu is ZestawWydrukow)
                    { tytul = Properties.Wydruki_Resources.Eksport_zestawu_wydruków; }
                    else
                    { tytul = Properties.Wydruki_Resources.Eksport_zestawów_wydruków; }
                }
            }
            else
            {
                // On import both categories are disabled, overriding whatever the node checks
                // above enabled.
                View.Standardowe_Dostepne = false;
                View.Uzytkownika_Dostepne(false);

                if (_tylkoWydruki)
                {
                    if (_wezelDoEksportu is Wydruk)
                    { tytul = Properties.Wydruki_Resources.Import_wydruku; }
                    else
                    { tytul = Properties.Wydruki_Resources.Import_wydruków; }
                }
                else
                {
                    if (_wezelDoEksportu is ZestawWydrukow)
                    { tytul = Properties.Wydruki_Resources.Import_zestawu_wydruków; }
                    else
                    { tytul = Properties.Wydruki_Resources.Import_zestawów_wydruków; }
                }
            }

            View.TytulOkna(tytul);            
        }

        /// <summary>
        /// Otwarcie okna eksportu lub importu
        /// </summary>
        public void WykonajEkspInp()
        {
            if (_Eksport)
            {
                this.View.OtworzOknoEksportu();
            }
            else
            {
                this.View.OtworzOknoImportu();
            }
        }

        /// <summary>
        /// Wykonanie eksportu lub importu - uruchamiane przez eksport lub import wydruku
        /// </summary>
        /// <param name="sciezka"></param>
        public void Wykonaj(string sciezka)
        {
            // Kept in a field because ImportExportProc reads it later, when the log runs it on its
            // own thread.
            _parametryEksportuImportuWydrukow = new ParametryEksportuImportuWydrukow(
                _wezelDoEksportu, sciezka, _rodzaj);

            _parametryEksportuImportuWydrukow.Standardowe = View.Standardowe;
            _parametryEksportuImportuWydrukow.Uzytkownika = View.Uzytkownika;
            _parametryEksportuImportuWydrukow.Niepodlaczone = View.Niepodlaczone;
            _parametryEksportuImportuWydrukow.TylkoUstUzyWydrStd = View.TylkoUstUzyWydrStd;

            // When only prints are handled and the node is not a single print, such as a folder or
            // the root, only the nodes below it are processed.
            if (_tylkoWydruki && !(_wezelDoEksportu is Wydruk))
            {
                _parametryEksportuImportuWydrukow.TylkoPodwezly = true;
            }

            string Eksport_lub_Import = "";
            if (_Eksport)
            { Eksport_lub_Import = Properties.Wydruki_Resources.Eksport_węzła; }
            else
            { Eksport_lub_Import = Properties.Wydruki_Resources.Import_węzła; }

            var log = Context.LogManager.Start(Eksport_lub_Import);
            // The work runs multithreaded under the log, and the progress window opens against
            // _parentForm.
            log.Advise(ImportExportProc, LogAdviseThreading.MultiThread);
            Context.LogManager.OpenProgress(log, _parentForm);
        }

        /// <summary>
        /// Wywolanie operacji w oknie Log
        /// </summary>
        /// <param name="log"></param>
        private void ImportExportProc(ILog log)
        {
            // Export errors are not caught here. An import error is appended to the log, and the
            // return skips CloseLevels.
            if (_Eksport)
            { 
                _repozytoriumWydrukow.EksportujWezelXML(_parametryEksportuImportuWydrukow, log); 
            }
            else
            { 
                try
                {
                    _repozytoriumWydrukow.ImportujWezelXML(_parametryEksportuImportuWydrukow, log); 
                }
                catch (Exception e)
                {
                    log.Append(e);
                    return;
                }
            }

            // Closes the open log levels as a normal finish once the repository call has returned.
            log.CloseLevels(LogCloseLevelType.Normal, 0);
        }
    }
}
