/*
 * Drives the printout configuration window: it loads procedure and root nodes of the printout
 * tree, moves connections up and down, connects and disconnects printouts and printout sets, and
 * prepares the edit and condition views. All work goes through one repository field, which several
 * loaders replace with a fresh instance. Connecting through a list view is a two-step path: a
 * prepare method stores the target node IDs and set and subscribes to the list's acceptance event,
 * and the handler later uses those stored values. The four filter flags and ForceAll are set by
 * the list-preparation methods before the list loaders and checkbox callbacks read them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Optima.Common.View;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Wydruki;
using Optima.Common.Logic.Log;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Konfiguracja wydruków presenter
    /// </summary>
    public class KonfiguracjaWydrukowPresenter : Presenter<IKonfiguracjaWydrukowView>
    {
        /// <summary>
        /// Taken from the context arguments and handed unchanged to every edit and condition view
        /// this presenter initialises.
        /// </summary>
        private IDictionary<string, DynamicVariable> mDynamicVariables;
        /// <summary>
        /// Checked IDs from the context arguments, passed alongside the dynamic variables to the
        /// same views.
        /// </summary>
        private IList<object> mCheckedIDs;
        /// <summary>
        /// Printout kind shown in this window; it picks the window layout in the constructor, the
        /// kind of newly created printouts and sets, and the scope of every repository list query.
        /// </summary>
        private RodzajeWydrukow mPrintKinds;
        /// <summary>
        /// Replaced with a new RepozytoriumWydrukow by LadujWezelRoota, LadujZaznaczonyWydruk and
        /// LadujZaznacoznyZestawWydrukow, so objects built before a reload keep a reference to the
        /// previous instance.
        /// </summary>
        private IRepozytoriumWydrukow mRepository;

        /// <summary>
        /// While true, a checkbox callback does not refresh the tree; ZmienionoPodlaczoneDoWezla
        /// clears it after one skipped refresh, and PrzygodujPodlaczenieLista clears it once its
        /// own checkbox setup is done.
        /// </summary>
        private bool ForceAll = true;

        public bool TrybLista;

        /// <summary>
        /// Copies the context data into fields, creates its own repository and adjusts the window
        /// for the two kinds that have a dedicated layout.
        /// </summary>
        public KonfiguracjaWydrukowPresenter(IKonfiguracjaWydrukowView view, PrintoutsContextEventArgs args)
            : base(view)
        {
            mDynamicVariables = args.DynamicVariables;

            mCheckedIDs = args.CheckedIDs;

            mPrintKinds = args.PrintoutsKinds;

            mRepository = new RepozytoriumWydrukow();
          

            // Only FunkcjeDodatkowe and DowolneWydruki change the window; any other kind leaves
            // the view in its default layout.
            if (mPrintKinds == RodzajeWydrukow.FunkcjeDodatkowe)
            {
                View.UstawOknoFunkcjiDodatkowych();
            }

            if (mPrintKinds == RodzajeWydrukow.DowolneWydruki)
            {
                View.UstawOknoWydrukow();
            }
        }



        /// <summary>
        /// Procedure and context node IDs targeted by connections and list queries; they stay -1
        /// until a connect or list-preparation method stores real values.
        /// </summary>
        int ifPodlaczenieDoWezla = -1;
        int ifPodlaczenieDoKontekstu = -1;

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

        public DrzewoWydrukowProcedura LadujWezelProcedury(ProcedureId procID)
        {
           return mRepository.LadujWezelProcedury(procID, true,mPrintKinds,false);
        }

        public DrzewoWydrukowRoot LadujWezelRoota(bool ladujProcedury)
        {
            // Root loads always start from a new repository, so everything loaded later in this
            // window goes through that instance.
            mRepository = new RepozytoriumWydrukow();
            return mRepository.LadujWezelRoota(ladujProcedury,mPrintKinds,false);
        }

        /// <summary>
        /// A DbException while raising a printout is swallowed and the selected node is refreshed,
        /// so the tree again shows the stored order instead of the attempted one.
        /// </summary>
        public void Podnies(PodlaczenieWydruku pw)
        {
            try
            {
                mRepository.PodniesWydruk(pw);
            }
            catch (DbException)
            {
                View.OdswiezZaznaczonyWezel();

                return;
            }
            
        }

        /// <summary>
        /// Same error handling as the printout overload, applied to raising a printout set.
        /// </summary>
        public void Podnies(PodlaczenieZestawuWydrukow pzw)
        {
            try
            {
                mRepository.PodniesZestawWydrukow(pzw);
            }
            catch (DbException)
            {
                View.OdswiezZaznaczonyWezel();

                return;
            }
           
        }

        /// <summary>
        /// Lowering a printout; on DbException the selected node is refreshed and the error does
        /// not propagate.
        /// </summary>
        public void Obniz(PodlaczenieWydruku pw)
        {
            try
            {
                mRepository.ObnizWydruk(pw);
            }
            catch (DbException)
            {
                View.OdswiezZaznaczonyWezel();

                return;
            }

        }
        /// <summary>
        /// Lowering a printout set, with the same DbException recovery.
        /// </summary>
        public void Obniz(PodlaczenieZestawuWydrukow pzw)
        {
            try
            {
                mRepository.ObnizZestawWydrukow(pzw);
            }
            catch (DbException)
            {
                View.OdswiezZaznaczonyWezel();

                return;
            }
        }

        /// <summary>
        /// Returns whichever repository instance is current, which changes after any of the reload
        /// methods.
        /// </summary>
        public IRepozytoriumWydrukow Repozytorium { get { return mRepository; } }

        public void LadujDaneKompletneWydruku(Wydruk wydruk)
        {
            mRepository.LadujDaneKompletneWydruku(wydruk);
        }

        public void LadujDaneKompletneZestawuWydrukow(ZestawWydrukow zestaw)
        {
            mRepository.LadujDaneKompletneZestawuWydrukow(zestaw);
        }

        /// <summary>
        /// Supervisor mode decides whether standard sets can be changed directly or must be copied
        /// first.
        /// </summary>
        public bool SupervisorMode
        {
            get { return Context.SupervisorMode; }
        }

        /// <summary>
        /// Target set for printout connections; null when the list is used to connect sets to a
        /// node.
        /// </summary>
        ZestawWydrukow myPrintSet = null;

        /// <summary>
        /// Stores the node IDs and target set for the acceptance handler, fills the list, then
        /// subscribes the handler to the list's acceptance event.
        /// </summary>
        public void PodlaczWydruk(IListaWydrukowView list, int procID, int kontID, ZestawWydrukow zestaw)
        {
            ifPodlaczenieDoWezla = procID;
            ifPodlaczenieDoKontekstu = kontID;
            myPrintSet = zestaw;

            list.InitPodlaczeniaLista(procID, kontID, zestaw);
            list.zaakceptowanoPodlaczenie += list_zaakceptowanoPodlaczenie;
        }


        /// <summary>
        /// Handles the accepted list choice: a set is connected to the stored node, a printout is
        /// connected to myPrintSet, and anything else only refreshes. The refresh array is procID,
        /// kontID, set ID, printout ID or -1, and 1 for a standard set; for example procedure 5,
        /// context 2 and standard set 10 give {5, 2, 10, -1, 1}.
        /// </summary>
        void list_zaakceptowanoPodlaczenie(object sender, EventArgs e)
        {
            object o =  (sender as IListaWydrukowView).element;
            
            if (o is ZestawWydrukow)
            {
                ZestawWydrukow z = (ZestawWydrukow) o;
                mRepository.PodlaczZestawWydrukow(z,this.ifPodlaczenieDoWezla,this.ifPodlaczenieDoKontekstu);
                View.OdswiezZaznaczonyWezel(new [] {ifPodlaczenieDoWezla, ifPodlaczenieDoKontekstu, z.ID, -1, (z.Standardowy == true ?1:0) });
            }
            else if (o is Wydruk)
            {
                // This branch reads myPrintSet, so it depends on PodlaczWydruk(list, ...) having
                // stored a set before the printout is accepted.
                mRepository.PodlaczWydruk((Wydruk)o, myPrintSet);
                View.OdswiezZaznaczonyWezel(new[] { ifPodlaczenieDoWezla, ifPodlaczenieDoKontekstu, myPrintSet.ID, ((Wydruk)o).ID, (myPrintSet.Standardowy==true?1:0) });
            }
            else
            {
                View.OdswiezZaznaczonyWezel();
            }
        }

        /// <param name="w"> wydruk który chcemy podłączyć</param>
        /// <param name="z">ZestawWydrukow do którego chcemy podłączyć</param>
        /// <returns>Zwraca podłączenie Wydruku do Zestawu Wydruków</returns>
        public PodlaczenieWydruku PodlaczWydruk(Wydruk w, ZestawWydrukow z)
        {
            // When the printout and the set differ in the standard flag, a copy of the printout is
            // saved and connected in its place; with matching flags the original is connected
            // directly.
            if (w.Standardowy != z.Standardowy)
            {
                Wydruk newW = new Wydruk(w.Standardowy, w.ID, mRepository);
                newW.LadujDaneKompletne(false);
                // Resetting the ID to 0 makes Zapisz store the copy as a new record instead of
                // overwriting the source printout.
                newW.SetID(0);
                
                // A non-supervisor cannot add to a standard set; the exception is thrown after
                // loading the copy but before anything is saved.
                if (!Context.SupervisorMode && z.Standardowy)
                    throw new InvalidOperationException(Wydruki_Resources.Użytkownik_nie_może_modyfikować_standardowego_zestawu_wydruków);
                  
                // Permission checks are suspended only around the name and flag changes and
                // restored before the save.
                newW.NieSprawdzajUprawnien = true;

                if(newW.Standardowy != z.Standardowy)
                    newW.Nazwa = newW.Nazwa + " (" + Properties.Resources.Copy + ")";
                newW.Standardowy = z.Standardowy;

                newW.NieSprawdzajUprawnien = false;
                newW.Zapisz();

                return mRepository.PodlaczWydruk(newW, z);
            }
            else
            {
                return mRepository.PodlaczWydruk(w, z);
            }
        }

        /// <summary>
        ///  Podłączanie istniejącego, bądź nowego zestawu do wezła w drzewie wydruków
        /// </summary>
        /// <param name="zestaw"> Zestaw do podłączenia</param>
        /// <param name="procID">Wezeł procedury (w drzewie)</param>
        /// <param name="kontID">Wezeł kontekstu (w drzewie)</param>
        public PodlaczenieZestawuWydrukow PodlaczZestawWydrukow(ZestawWydrukow zestaw, int procID, int kontID)
        {
            // A standard set used by a non-supervisor is replaced by a non-standard copy, and each
            // of its printouts is copied and attached to that copy; supervisors, or non-standard
            // sets, are connected as given.
            if (zestaw.Standardowy && !SupervisorMode)
            {
                //Podmieniamy Standardowy na Nie_standardowy
                ZestawWydrukow newZestaw = new ZestawWydrukow(zestaw.Standardowy, zestaw.ID, mRepository);
                newZestaw.LadujDaneKompletne(false);
                // ID 0 makes Zapisz create a new set record rather than update the standard one.
                newZestaw.SetID(0);
                // LadowanieDanych is kept true around the flag and name changes and cleared before
                // the save.
                newZestaw.LadowanieDanych = true;
                newZestaw.Standardowy = false;
                newZestaw.Nazwa = newZestaw.Nazwa + " (" + Properties.Resources.Copy + ")";
                newZestaw.LadowanieDanych = false;

                newZestaw.Zapisz();

                //Sprawdzanie czy wydruki podłączone są poprawnie jeżeli nie to podłączamy co trzeba
                ZestawWydrukow z = new ZestawWydrukow(zestaw.Standardowy, zestaw.ID, new RepozytoriumWydrukow());
                var podiomky = z.PodlaczeniaWydrukowRaw;

                foreach (PodlaczenieWydruku wyd in z.PodlaczeniaWydrukowRaw)
                {
                    Wydruk oldW = wyd.Wydruk;
                    Wydruk newW = new Wydruk(oldW.Standardowy, oldW.ID, mRepository);
                    newW.LadujDaneKompletne(false);
                    // Each printout copy also gets ID 0, a copy suffix and the non-standard flag,
                    // and ZapiszIPodlacz saves it and attaches it to the new set.
                    newW.SetID(0);
                    newW.NieSprawdzajUprawnien = true;
                    newW.Nazwa = newW.Nazwa + " (" + Properties.Resources.Copy + ")";
                    newW.Standardowy = false;
                    newW.NieSprawdzajUprawnien = false;
                    newW.ZapiszIPodlacz(newZestaw);
                }

                return mRepository.PodlaczZestawWydrukow(newZestaw, procID, kontID);
            }
            else
            {
                return mRepository.PodlaczZestawWydrukow(zestaw, procID, kontID);
            }
        }

        /// <summary>
        /// Set-connection counterpart of PodlaczWydruk(list, ...): it stores the node IDs and
        /// clears myPrintSet before subscribing the same acceptance handler.
        /// </summary>
        public void PodlaczZestawWydrukow(IListaWydrukowView list, int procID, int kontID)
        {
            ifPodlaczenieDoWezla = procID;
            ifPodlaczenieDoKontekstu = kontID;
            myPrintSet = null;

            list.InitPodlaczeniaLista(procID, kontID, null);
            list.zaakceptowanoPodlaczenie += list_zaakceptowanoPodlaczenie;
        }

        public void UsunWydruk(bool std, int ID)
        {
            // Builds the printout from its flag and ID only and hands it to the repository for
            // deletion without loading its data.
            Wydruk w = new Wydruk(std, ID, mRepository);
            mRepository.UsunWydruk(w);
        }

        public void UsunZestawWydrukow(bool std, int ID)
        {
            ZestawWydrukow z = new ZestawWydrukow(std, ID, mRepository);
            // Unlike UsunWydruk, the set loads its start data before the repository deletes it.
            z.LadujDaneStartowe();
            mRepository.UsunZestawWydrukow(z);
        }

        public Wydruk LadujZaznaczonyWydruk(bool std, int ID)
        {
            // Selecting a printout resets the repository, then loads only the start data of the
            // printout.
            mRepository = new RepozytoriumWydrukow();
            Wydruk w = new Wydruk(std, ID, mRepository);
            w.LadujDaneStartowe();
            return w;
        }

        public ZestawWydrukow LadujZaznacoznyZestawWydrukow(bool std, int ID)
        {
            // Also resets the repository; the returned set has no data loaded yet.
            mRepository = new RepozytoriumWydrukow();
            return new ZestawWydrukow(std, ID, mRepository);
        }

        public void OdlaczWydruk(bool std, int ID, ZestawWydrukow zw)
        {
            Wydruk w = new Wydruk(std, ID, mRepository);
            mRepository.OdlaczWydruk(w, zw);
            // The node is removed from the view only after the repository call returns; an
            // exception leaves the tree untouched.
            View.UsunZaznaczonyWezel();
        }

        public void OdlaczZestawWydrukow(PodlaczenieZestawuWydrukow pzw)
        {
            int procId = pzw.ProcID;
            int kontId = pzw.KontID;
            // Disconnects using the procedure and context IDs carried by the connection itself.
            mRepository.OdlaczZestawWydrukow(pzw.ZestawWydrukow, procId, kontId);
            View.UsunZaznaczonyWezel();
        }

        public void PrzygotowanieDoDodaniaWydruku(IEdycjaWydrukuView ewView, bool std, ZestawWydrukow zw)
        {
            // A non-supervisor adding to a standard set gets a non-standard printout with no
            // target set.
            if (zw != null)
                if (zw.Standardowy && !SupervisorMode)
                {
                    std = false;
                    zw = null;
                }
            
            // FunkcjeDodatkowe windows create additional-function printouts; every other kind
            // creates a regular printout.
            Wydruk w = new Wydruk(std, mPrintKinds == RodzajeWydrukow.FunkcjeDodatkowe?RodzajWydruku.FunkcjaDodatkowa:RodzajWydruku.RegularnyWydruk, mRepository);
            // -1, -1 are passed as node IDs because a new printout has no tree position yet.
            ewView.Init(w, mDynamicVariables, mCheckedIDs, zw, mRepository, -1, -1);
        }

        public void PrzygotowanieDoDodaniaZestawuWydrukow(IEdycjaZestawuWydrukowView ezView, bool std, int procID, int kontID)
        {
            // A new set starts with ID 0 and a kind chosen the same way as for new printouts.
            ZestawWydrukow z = new ZestawWydrukow(std, 0, mRepository) { Rodzaj = mPrintKinds == RodzajeWydrukow.FunkcjeDodatkowe? RodzajWydruku.FunkcjaDodatkowa : RodzajWydruku.RegularnyWydruk };
            ezView.Init(mDynamicVariables, mCheckedIDs, procID, kontID, z, mRepository, mPrintKinds);
        }

        public void PrzygotowanieDoEdycjiWydruku(Wydruk wydruk, IEdycjaWydrukuView ewView, ZestawWydrukow zw, int procId, int konId)
        {
            ewView.Init(wydruk, mDynamicVariables, mCheckedIDs, zw, mRepository, procId, konId);
        }

        public void PrzygotowanieDoEdycjiZestawuWydrukow(ZestawWydrukow zestaw, IEdycjaZestawuWydrukowView ezView, int procID, int kontID)
        {
            ezView.Init(mDynamicVariables, mCheckedIDs, procID, kontID, zestaw, mRepository,mPrintKinds);
        }

        public void Init_WarunekPodlaczeniaWyd(IWarunekPodlaczenia view, PodlaczenieWydruku pw)
        {
            view.Init(pw, mRepository,mDynamicVariables,mCheckedIDs);
        }

        public void Init_WarunekPodlaczeniaZestWyd(IWarunekPodlaczenia view, PodlaczenieZestawuWydrukow pz)
        {
            view.Init(pz, mRepository, mDynamicVariables, mCheckedIDs);
        }

        
        public void UstawDomyslnyWydruk(PodlaczenieZestawuWydrukow pz, PodlaczenieWydruku pw)
        {
            // The default printout is switched only for the current operator, not globally.
            mRepository.PrzestawDomyslnoscPodlaczeniaWydrukuDlaBiezacegoOperatora(pz, pw);
        }

        public PodlaczenieWydruku PrzelaczWydruk(PodlaczenieWydruku pw, ZestawWydrukow zw)
        {
            return mRepository.PrzelaczWydruk(pw, zw);
        }

        public PodlaczenieZestawuWydrukow PrzelaczZestawWydrukow(PodlaczenieZestawuWydrukow pzw, int ProcId, int KonId)
        {
            return mRepository.PrzelaczZestawWydrukow(pzw, ProcId,KonId);
        }

        /// <summary>
        /// List view remembered by the list-preparation methods.
        /// </summary>
        IListaWydrukowView list;
        /// <summary>
        /// Browsing mode: connected standard and non-standard items are shown, unconnected ones
        /// hidden. ForceAll stays true until ZmienionoPodlaczoneDoWezla consumes it, so the first
        /// callback from that checkbox does not refresh the tree.
        /// </summary>
        public void PrzygotujLista(int ProcId, int KonId, ZestawWydrukow zw, IListaWydrukowView form)
        {
            list = form;
            ifPodlaczenieDoWezla = ProcId;
            ifPodlaczenieDoKontekstu = KonId;
            myPrintSet = zw;
            PodlaczoneStd = true;
            PodlaczoneNieStd = true;
            Niepodlaczone = false;
            Podlaczone = true;
            ForceAll = true;
            list.uxNiepodlaczone_ustaw(Niepodlaczone);
            list.uxPodlaczone_ustaw(Podlaczone);
        }

        /// <summary>
        /// Connection mode: only unconnected items are shown, and the checkbox controls are locked.
        /// Without a set, supervisors see both standard and non-standard items and others only
        /// non-standard; with a set, only items matching its flag, e.g. a standard set gives
        /// PodlaczoneStd true and PodlaczoneNieStd false.
        /// </summary>
        public void PrzygodujPodlaczenieLista(int ProcId, int KonId, ZestawWydrukow zw, IListaWydrukowView form)
        {
            list = form;
            ifPodlaczenieDoWezla = ProcId;
            ifPodlaczenieDoKontekstu = KonId;
            myPrintSet = zw;

            if (myPrintSet == null)
            {
                if (SupervisorMode)
                {
                    PodlaczoneNieStd = true;
                    PodlaczoneStd = true;
                }
                else
                {
                    PodlaczoneStd = false;
                    PodlaczoneNieStd = true;
                }
            }
            else
            {
                PodlaczoneStd = myPrintSet.Standardowy;
                PodlaczoneNieStd = !myPrintSet.Standardowy;
            }

            Podlaczone = false;
            Niepodlaczone = true;
            ForceAll = true;

            list.uxNiepodlaczone_ustaw(Niepodlaczone);
            list.uxPodlaczone_ustaw(Podlaczone);
            list.uxPodlaczeniaZablokuj();
            
            // Cleared after the checkboxes are set, so later user changes refresh the tree.
            ForceAll = false;
        }

        /// <summary>
        /// Refreshes the tree unless ForceAll is set; a forced call skips one refresh and clears
        /// the flag.
        /// </summary>
        public void ZmienionoPodlaczoneDoWezla(bool val)
        {
            Podlaczone = val;
            if (!ForceAll) View.OdswiezDrzewo();
            else ForceAll = false;
        }

        /// <summary>
        /// Unlike the connected-checkbox callback, this one never clears ForceAll.
        /// </summary>
        public void ZmienionoNiepodlacozneDoWezla(bool val)
        {
            Niepodlaczone = val;
            if (!ForceAll) View.OdswiezDrzewo(); 
        }

        public List<ZestawWydrukow> LadujListaZestawow()         
        {
            // Passes the stored node IDs and all four filter flags, so results depend on the last
            // list preparation and checkbox changes.
            return mRepository.LadujListeZestawuWydrukow(mPrintKinds,ifPodlaczenieDoWezla,ifPodlaczenieDoKontekstu,Niepodlaczone,Podlaczone,PodlaczoneStd,PodlaczoneNieStd );
        }

        public List<ZestawWydrukow> LadujListaNiepodlaczoneZW()
        {
            // With the unconnected filter off, an empty list is returned and the repository is not
            // queried.
            if (Niepodlaczone == true)
            {
                return mRepository.LadujListeNiepodlacoznychZW(mPrintKinds, PodlaczoneStd, PodlaczoneNieStd);
            }
            else return new List<ZestawWydrukow>();
        }

        public List<Wydruk> LadujListaNiepodlaczoneW()
        {
            // Same rule for single printouts: an empty list and no query when unconnected items
            // are hidden.
            if (Niepodlaczone == true)
            {
                return mRepository.LadujListeNiepodlacoznychW(mPrintKinds, PodlaczoneStd, PodlaczoneNieStd);
            }
            else return new List<Wydruk>();
        }


        /// <summary>
        /// Filter flags written by the list-preparation methods and checkbox callbacks and read by
        /// the list loaders.
        /// </summary>
        bool Podlaczone;
        bool Niepodlaczone;
        bool PodlaczoneStd;
        bool PodlaczoneNieStd;


        public void ustawWarunekAuto()
        {
            // Uses default-constructed parameters, unlike WarunekAutoPresenter, which fills them
            // from its dialog.
            ParametryUstawianiaWarunkuAutoNaWydrukach param = new ParametryUstawianiaWarunkuAutoNaWydrukach();
            mRepository.UstawWarunekAuto(param);
        }

        public void odtwarzajStandardowe()
        {
            // Delegates the restore of standard printouts and additional functions entirely to the
            // repository.
            mRepository.OdtwarzajStandardoweWydrukiIFunkcjeDodatkowe();
        }
    }
}
