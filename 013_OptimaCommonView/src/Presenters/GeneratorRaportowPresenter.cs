/*
 * Presents the report-generator printouts attached to one procedure and carries out output, add,
 * edit, save-as and delete on the row selected in the view. The constructor copies the calling
 * context from the event args into fields, and loading fills the view's list through the printout
 * repository. Each output action builds a printout from the selected row, sets up a device, copies
 * the context parameters onto the printout and passes everything to the view's WykonajWydruk.
 * Save-as takes two calls: WszystkiePodczasDodawania stores the printout to save in fields and
 * opens the dialog, and the view later calls ZapisanoJako, which reads those fields, so that call
 * depends on the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Presenter widoku prezentującego wydruki dla danego procedury
    /// </summary>
    public class GeneratorRaportowPresenter : Presenter<IGeneratorRaportowView>
    {
        #region Prywatne pola

        /// <summary>
        /// Kept whole because UstawParametryWydruku and every WykonajWydruk call read more of its
        /// properties at action time than the constructor copies into separate fields.
        /// </summary>
        private Optima.Common.View.Wydruki.PrintoutsContextEventArgs FIArgs;

        /// <summary>
        /// Identyfikator procedury
        /// </summary>
        private int FIIdProcedury;

        /// <summary>
        /// ID obiektu dla którego ma być wyświetlana lista wydruków
        /// </summary>
        private int FIContextID;

        /// <summary>
        /// Słownik wartości parametrów dynamicznych, dostarczonych przez użytkownika
        /// </summary>
        private IDictionary<string, DynamicVariable> FIDynamicVariables;

        /// <summary>
        /// Lista klucz głównych zaznaczonych rekordów we wszystkich stronach, np. do drukowanie zaznaczonych / oznaczonych
        /// </summary>
        private IList<object> FICheckedIDs;

        /// <summary>
        /// Repozytorium wydruków
        /// </summary>
        private Optima.Common.Logic.Wydruki.IRepozytoriumWydrukow FIDaneWydruku;

        /// <summary>
        /// Rodzaje wydruków
        /// </summary>
        private Optima.Common.Logic.Wydruki.RodzajeWydrukow FIPrintoutsKinds;

        /// <summary>
        /// These three fields are assigned only in WszystkiePodczasDodawania and read only in
        /// ZapisanoJako, carrying the prepared printout, its base and the standard flag across the
        /// save-as dialog.
        /// </summary>
        private Optima.Common.Logic.Wydruki.Wydruk FIWydrukDoZapisu;
        private Optima.Common.Logic.Wydruki.Wydruk FIWydrukBazowy;
        private bool FIStandardowyWydruk;
        #endregion

        #region Konstruktor + przeciążone właściwości

        /// <summary>
        /// The procedure ID is cast to int here, and the other context values are stored by
        /// reference for later actions; the view goes to the base presenter.
        /// </summary>
        public GeneratorRaportowPresenter(IGeneratorRaportowView View, Optima.Common.View.Wydruki.PrintoutsContextEventArgs args, Optima.Common.Logic.Wydruki.IRepozytoriumWydrukow repozytorium)
            : base(View)
        {
            
            this.FIArgs = args;
            this.FIIdProcedury = (int)args.ProcedureID;
            this.FIContextID = args.ContextID;
            this.FIDynamicVariables = args.DynamicVariables;
            this.FICheckedIDs = args.CheckedIDs;
            this.FIPrintoutsKinds = args.PrintoutsKinds;
            this.FIDaneWydruku = repozytorium;
        }

        #region AnalysisPreviewModeSupported - singleton

        /// <summary>
        /// Returning false means this presenter does not offer analysis preview mode.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        #endregion

        #endregion

        #region Inicjalizacja widoków

        /// <summary>
        /// The base load runs first, so the list is filled only after the base presenter has done
        /// its own loading.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();
            FIZaladujDane();
        }

        #endregion

        #region FIZaladujDane()

        /// <summary>
        /// Replaces the whole list with the printouts for FIIdProcedury, then recalculates delete
        /// availability because the selected row may have changed; it is called again after each
        /// edit, save and delete.
        /// </summary>
        private void FIZaladujDane()
        {
            this.View.ListaWydrukowGenRap = FIDaneWydruku.LadujListeWydrukowGenRap2(this.FIIdProcedury);
            this.ZaznaczonoElement();
        }

        #endregion

        #region PobierzBiezacyWydruk()

        /// <summary>
        /// Builds a new printout object from the Standardowy and ID columns of the selected row and
        /// loads its start data, so each caller works on a fresh instance. It returns null with no
        /// selection, and every caller checks for that. A DBNull in either column makes Convert
        /// throw InvalidCastException, so both columns need values.
        /// </summary>
        public Optima.Common.Logic.Wydruki.Wydruk PobierzBiezacyWydruk()
        {
            DataRow Row = this.View.WybranyWiersz;
            if (Row == null)
                return null;

            bool Standardowy = Convert.ToBoolean(Row["Standardowy"]);
            int ID = Convert.ToInt32(Row["ID"]);

            Optima.Common.Logic.Wydruki.Wydruk wydruk = new Optima.Common.Logic.Wydruki.Wydruk(Standardowy, ID, this.FIDaneWydruku);
            wydruk.LadujDaneStartowe();

            return wydruk;
        }

        #endregion

        #region PobierzBiezacyZestaw()

        /// <summary>
        /// Reads the set columns WdPZ_Standardowy and WdPZ_WdZID from the same selected row, so the
        /// list data must include them or the row indexer throws; the set is loaded with complete
        /// data.
        /// </summary>
        public Optima.Common.Logic.Wydruki.ZestawWydrukow PobierzBiezacyZestaw()
        {
            DataRow Row = this.View.WybranyWiersz;
            if (Row == null)
                return null;

            bool Standardowy = Convert.ToBoolean(Row["WdPZ_Standardowy"]);
            int ID = Convert.ToInt32(Row["WdPZ_WdZID"]);

            Optima.Common.Logic.Wydruki.ZestawWydrukow zestaw = new Optima.Common.Logic.Wydruki.ZestawWydrukow(Standardowy, ID, this.FIDaneWydruku);
            zestaw.LadujDaneKompletne(false);

            return zestaw;
        }

        #endregion

        #region Podglad()

        /// <summary>
        /// A preview needs only the device type, with no printer or file parameters.
        /// </summary>
        public void Podglad()
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
                return;

            UrzadzenieWydruku urzadzenie = new UrzadzenieWydruku();
            urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.Podglad;

            UstawParametryWydruku(wydruk);
            this.View.WykonajWydruk(wydruk, urzadzenie, this.FIDynamicVariables, this.FICheckedIDs, this.FIArgs);
        }

        #endregion

        #region DrukarkaDomyslna()

        /// <summary>
        /// Printer parameters come from the printout's own default printer. When that printer is a
        /// PDF target, cancelling the file dialog stops the action before any parameters are set on
        /// the printout.
        /// </summary>
        public void DrukarkaDomyslna()
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
                return;

            UrzadzenieWydruku urzadzenie = new UrzadzenieWydruku();
            urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.DrukarkaDomyslna;
            urzadzenie.ParametryUrzadzenia.ParametryDrukarki =
                new UrzadzenieWydrukuParametryDrukarki(wydruk.DrukarkaDomyslna);

            if (urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PDF)
                if (this.View.DialogPlikPDF(urzadzenie, wydruk) == false)
                    return;

            UstawParametryWydruku(wydruk);
            this.View.WykonajWydruk(wydruk, urzadzenie, this.FIDynamicVariables, this.FICheckedIDs, this.FIArgs);
        }

        #endregion

        #region DrukarkaInna()

        /// <summary>
        /// The printer dialog fills the device's printer parameters, so the PDF check can run only
        /// after it is confirmed. Cancelling either dialog prints nothing.
        /// </summary>
        public void DrukarkaInna()
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
                return;

            UrzadzenieWydruku urzadzenie = new UrzadzenieWydruku();
            urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.DrukarkaInna;

            if (this.View.DialogDrukarki(urzadzenie, wydruk) == true)
            {
                if (urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PDF)
                    if (this.View.DialogPlikPDF(urzadzenie, wydruk) == false)
                        return;

                UstawParametryWydruku(wydruk);
                this.View.WykonajWydruk(wydruk, urzadzenie, this.FIDynamicVariables, this.FICheckedIDs, this.FIArgs);
            }
        }

        #endregion

        #region EksportPlik()

        public void EksportPlik(UrzadzenieWydrukuFormatEksportu fmt = UrzadzenieWydrukuFormatEksportu.ExcelDataOnly)
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
                return;

            UrzadzenieWydruku urzadzenie = new UrzadzenieWydruku();
            // Export uses the format chosen in the export menu, data-only XLS when none is given;
            // cancelling the file dialog stops the export.
            urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.PlikEksp;
            // A new export parameter object is needed before its Format can be set.
            urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format = fmt;

            if (this.View.DialogPlikEksportu(urzadzenie, wydruk) == false)
                return;

            UstawParametryWydruku(wydruk);
            this.View.WykonajWydruk(wydruk, urzadzenie, this.FIDynamicVariables, this.FICheckedIDs, this.FIArgs);
        }

        #endregion

        #region WyslijEMailem()

        /// <summary>
        /// The e-mail device gets an empty parameter object, and no dialog is shown here before
        /// printing.
        /// </summary>
        public void WyslijEMailem()
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
                return;


            UrzadzenieWydruku urzadzenie = new UrzadzenieWydruku();
            urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.EMail;
            urzadzenie.ParametryUrzadzenia.ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();

            UstawParametryWydruku(wydruk);
            this.View.WykonajWydruk(wydruk, urzadzenie, this.FIDynamicVariables, this.FICheckedIDs, this.FIArgs);
        }

        #endregion

        #region Drukuj()

        /// <summary>
        /// Dispatches on the printout's default device type. Each branch calls a public action that
        /// reads the selected row again, so the printout is built twice. Export takes the default
        /// data-only Excel format, and a type with no case does nothing.
        /// </summary>
        public void Drukuj()
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
                return;

            switch (wydruk.DomyslnyTypUrzadzenia)
            {
                case UrzadzenieWydrukuTyp.Podglad:
                    {
                        Podglad();
                        break;
                    }
                case UrzadzenieWydrukuTyp.DrukarkaDomyslna:
                    {
                        DrukarkaDomyslna();
                        break;
                    }
                case UrzadzenieWydrukuTyp.DrukarkaInna:
                    {
                        DrukarkaInna();
                        break;
                    }
                case UrzadzenieWydrukuTyp.PlikEksp:
                    {
                        EksportPlik();
                        break;
                    }
                case UrzadzenieWydrukuTyp.EMail:
                    {
                        WyslijEMailem();
                        break;
                    }
            }
        }

        #endregion

        #region UstawParametryWydruku()

        /// <summary>
        /// Copies filters, sorting, key columns and key query, window type, extra info and the
        /// GenRap security settings from the context args onto the printout. Every output action
        /// and both edit paths call it before handing the printout to the view.
        /// </summary>
        private void UstawParametryWydruku(Optima.Common.Logic.Wydruki.Wydruk wydruk)
        {
            wydruk.FiltrAplikacji = FIArgs.ApplicationFilter;
            wydruk.FiltrWymuszany = FIArgs.ForcedFilter;
            wydruk.SortowanieAplikacji = FIArgs.ApplicationSortOrder;
            wydruk.KluczeWBazieKonfig = FIArgs.KeysInConfigDB;
            wydruk.KolumnyKlucza = FIArgs.KeyColumns;
            wydruk.NazwaKolumnyKluczaGlownego = FIArgs.MainKeyColumnName;
            wydruk.ZapytanieOKlucze = FIArgs.KeysSQLExpresion;
            wydruk.TypOkna = FIArgs.WindowType;

            wydruk.InfoDod = FIArgs.AddInfo;
            wydruk.GenRapReportType = FIArgs.GenRapReportType;
            wydruk.GenRapNewReportInitObjects = FIArgs.GenRapNewReportInitObjects;
            wydruk.GenRapContextAttribute = FIArgs.GenRapContextAttribute;
            wydruk.GenRapSecurityAccessibleAttributes = FIArgs.GenRapSecurityAccessibleAttributes;
            wydruk.GenRapSecurityForbiddenObjects = FIArgs.GenRapSecurityForbiddenObjects;
            wydruk.GenRapSecurityObligatoryFilters = FIArgs.GenRapSecurityObligatoryFilters;

        }
        #endregion

        #region DodajZWzoraca()

        /// <summary>
        /// With a row selected, its complete data is loaded and it becomes the template for a new
        /// printout; with no selection this falls back to a blank add.
        /// </summary>
        public void DodajZWzoraca()
        {
            Optima.Common.Logic.Wydruki.Wydruk wzorzec = PobierzBiezacyWydruk();

            if (wzorzec != null)
            {
                wzorzec.LadujDaneKompletne(false);
                FIEdycja(wzorzec);
            }
            else
                Dodaj();

        }
        #endregion

        #region Dodaj()

        public void Dodaj()
        {
            FIEdycja(null);
        }

        #endregion

        #region FIEdycja()

        /// <summary>
        /// The new printout is standard only in supervisor mode and only when there is no template
        /// or the template is standard. For example, a supervisor using a non-standard template
        /// gets false, and a non-supervisor always gets false. The new object has ID 0.
        /// </summary>
        private void FIEdycja(Optima.Common.Logic.Wydruki.Wydruk dlaWzorca)
        {
            bool standard = (Context.SupervisorMode && (dlaWzorca == null || dlaWzorca.Standardowy)) ? true : false;
            Optima.Common.Logic.Wydruki.Wydruk wydruk = new Optima.Common.Logic.Wydruki.Wydruk(standard, 0, this.FIDaneWydruku);

            if (dlaWzorca != null)
            {
                // Settings are copied from the template with the permission check switched off,
                // and the printout's previous flag is restored right after.
                bool nieSprawdzajUprawnien = wydruk.NieSprawdzajUprawnien;
                wydruk.NieSprawdzajUprawnien = true;
                wydruk.PobierzUstawieniaZ(dlaWzorca);
                wydruk.NieSprawdzajUprawnien = nieSprawdzajUprawnien;
            }
            else  // dodawanie od nowa
            {
                // A blank printout is a GenRap type. It handles selections with an IN clause in
                // list windows and has no selection handling elsewhere.
                wydruk.Typ = TypWydruku.GenRap;
                if (this.View.TypOkna == WydrukTypOkna.Lista)
                    wydruk.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.KlauzulaIn;
                else
                    wydruk.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.Brak;
            }

            // Set after the template copy so that the template's standard flag and passwords do
            // not carry over into the new printout.
            wydruk.Standardowy = standard;
            wydruk.Haslo = String.Empty;
            wydruk.Haslo_Chk = String.Empty;

            System.Collections.Generic.IDictionary<string, object> args = new System.Collections.Generic.Dictionary<string, object>();
            // The "insert" entry set to true marks this dialog call as adding a printout, and
            // edytujDefinicjeWydruku passes false.
            args.Add("insert", true);

            UstawParametryWydruku(wydruk);

            // Wywolanie dialogu:
            Object dialogResult = this.View.DialogEdycjaWydruku(wydruk, args);
            // A null result leaves the list unchanged. OK and Apply both go to save-as with the
            // new printout as the object to save and no base, and any other code only reloads the
            // list.
            if (dialogResult != null)
            {
                GenRapEditReturnCode ret = (GenRapEditReturnCode)dialogResult;

                switch (ret)
                {
                    case GenRapEditReturnCode.OK:
                    case GenRapEditReturnCode.Apply:
                        WszystkiePodczasDodawania(wydruk, null, standard);
                        break;
                }

                FIZaladujDane();
            }
        }

        #endregion

        #region edytujDefinicjeWydruku()
        /// <summary>
        /// Edits the selected printout with its complete data loaded and passes "insert" as false.
        /// </summary>
        public void edytujDefinicjeWydruku() {

            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
                return;

            wydruk.LadujDaneKompletne(false);

            // The standard flag passed on to save-as through Apply is true only for a standard
            // printout edited in supervisor mode.
            bool standard = Context.SupervisorMode && wydruk.Standardowy ? true : false;

            System.Collections.Generic.IDictionary<string, object> args = new System.Collections.Generic.Dictionary<string, object>();
            args.Add("insert", false);

            UstawParametryWydruku(wydruk);

            Object dialogResult = this.View.DialogEdycjaWydruku(wydruk, args);
            if (dialogResult != null)
            {
                GenRapEditReturnCode ret = (GenRapEditReturnCode)dialogResult;

                switch (ret)
                {
                    // On OK a non-standard printout is saved in place, and a standard one is saved
                    // in place only in supervisor mode. Outside it, the edited standard printout
                    // becomes the base of a new non-standard copy through save-as.
                    case GenRapEditReturnCode.OK:
                        if (wydruk.Standardowy)
                        {
                            if (Context.SupervisorMode)
                                wydruk.Zapisz();
                            else
                                WszystkiePodczasDodawania(null, wydruk, false);
                        }
                        else
                            wydruk.Zapisz();

                        break;
                    // Apply always goes through save-as, with the edited printout as the base
                    // whose settings are copied into a new printout.
                    case GenRapEditReturnCode.Apply:
                        WszystkiePodczasDodawania(null, wydruk, standard);
                        break;
                }

                // Reloads after any non-null result, whatever the return code, so the list shows
                // the saved state.
                FIZaladujDane();
            }
        }

        #endregion

        #region FIEdycjaZapisAPO()

        /// <summary>
        /// Przygotowuje zapis nowego wydruku i otwiera okno "Zapisz jako".
        /// </summary>
        /// <param name="wydrukDlaKtorego">Wydruk, dla którego tworzymy nowy wydruk</param>
        /// <param name="wydruk">Wydruk, którego cechy dodajemy do nowego wydruku</param>
        private void WszystkiePodczasDodawania(Optima.Common.Logic.Wydruki.Wydruk wydrukDlaKtorego, Optima.Common.Logic.Wydruki.Wydruk wydruk, bool standard)
        {
            // znalezienie zestawu pasujących do wydruku
            System.Collections.Generic.List<ZestawWydrukow> wszystkie = FIDaneWydruku.LadujListeZestawowPodlaczonychDoProcedury(this.FIIdProcedury, standard, RodzajWydruku.RegularnyWydruk);

            // Stored for ZapisanoJako, which the view calls once the save-as dialog is closed.
            FIWydrukDoZapisu = wydrukDlaKtorego;
            FIWydrukBazowy = wydruk;
            FIStandardowyWydruk = standard;

            // The set columns of the selected row give the preselected target set. With no
            // selection, a new unsaved set with ID 0 is offered, and ZapisanoJako saves and
            // attaches it first.
            Optima.Common.Logic.Wydruki.ZestawWydrukow selectedZestaw = PobierzBiezacyZestaw();
            if (selectedZestaw == null)
            {
                selectedZestaw = new ZestawWydrukow(standard, 0, this.FIDaneWydruku);
            }

            // Gets the sets attached to the procedure for the given standard flag, the repository
            // and the preselected set; the result arrives later through ZapisanoJako.
            this.View.DialogZapiszJako(wszystkie, standard, this.FIDaneWydruku, selectedZestaw);
        }

        /// <summary>
        /// Metoda wywoływana przez widok po zamknięciu okna WydrukEdycjaForm, kiedy jego ostatnie wywołanie zakończono klawiszem "Zapisz jako"
        /// </summary>
        /// <param name="nazwaWydruku">Nazwa nowego wydruku</param>
        /// <param name="zestawDocelowy">Zestaw, do ktorego dodajemy nowy wydruk</param>
        public void ZapisanoJako(string nazwaWydruku, ZestawWydrukow zestawDocelowy)
        {
            if (zestawDocelowy.ID == 0) // jeżeli ZestawID == 0, to musimy także najpierw zapisać zestaw (Fka z wydrukami)
            {
                // The new set takes the standard flag stored during preparation and is attached to
                // both the procedure and the context object, so the printout can then be attached
                // to a set that has an ID.
                zestawDocelowy.Standardowy = FIStandardowyWydruk;
                zestawDocelowy.ZapiszIPodlacz(this.FIIdProcedury, this.FIContextID);
            }

            // After an add, the prepared printout object is reused. After an edit, no object was
            // stored, so a new printout with ID 0 is created and the edited printout's settings
            // are copied into it.
            Optima.Common.Logic.Wydruki.Wydruk wydrukDlaKtorego = null;
            if (FIWydrukDoZapisu != null)
            {
                wydrukDlaKtorego = FIWydrukDoZapisu;
            }
            else
            {
                wydrukDlaKtorego = new Optima.Common.Logic.Wydruki.Wydruk(FIStandardowyWydruk, 0, this.FIDaneWydruku);
            }
            if (FIWydrukBazowy != null)  //skopiowanie tylko podglądu z edycji lub też konfiguracji z genXPS
            {
                wydrukDlaKtorego.PobierzUstawieniaZ_bezStd(FIWydrukBazowy);
            }
            // The standard flag, the entered name and the cleared passwords are set after the
            // copy, so they override whatever came from the base printout.
            wydrukDlaKtorego.Standardowy = FIStandardowyWydruk;
            wydrukDlaKtorego.Nazwa = nazwaWydruku;
            wydrukDlaKtorego.Haslo = String.Empty;
            wydrukDlaKtorego.Haslo_Chk = String.Empty;

            // Zapis
            wydrukDlaKtorego.ZapiszIPodlacz(zestawDocelowy);
        }
        #endregion
        #region ZaznaczonoElement()

        /// <summary>
        /// Delete is disabled with no selection, and for a standard printout outside supervisor
        /// mode; otherwise it is enabled.
        /// </summary>
        public void ZaznaczonoElement()
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk == null)
            {
                this.View.UsunEnabled(false);
                return;
            }

            if ((wydruk.Standardowy == true) && (Context.SupervisorMode == false))
            {
                this.View.UsunEnabled(false);
                return;
            }

            this.View.UsunEnabled(true);
        }

        #endregion

        #region UsunBiezacyWydruk()
        /// <summary>
        /// The standard-printout rule from ZaznaczonoElement is checked again here. The printout is
        /// deleted only after the warning dialog is confirmed, and the list is then reloaded.
        /// </summary>
        public void UsunBiezacyWydruk()
        {
            Optima.Common.Logic.Wydruki.Wydruk wydruk = PobierzBiezacyWydruk();
            if (wydruk != null)
            {
                if ((wydruk.Standardowy == true) && (Context.SupervisorMode == false))
                    return;

                if (this.View.DialogOstrzezenieUsun())
                {
                    wydruk.Usun();
                    FIZaladujDane();
                }
            }
        }

        #endregion

       
    }
}
