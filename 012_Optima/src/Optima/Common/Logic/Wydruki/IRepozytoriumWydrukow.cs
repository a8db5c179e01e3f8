/*
 * Repository for the printout tree. Loaders walk the tree from root to procedure to context,
 * filtered by RodzajeWydrukow and optionally cached. ZestawWydrukow and Wydruk each get a matching
 * group of calls: start and complete loads, blocked operators and settings, link data and paths,
 * Zapisz, Podlacz, Odlacz, Przelacz, Podnies, Obniz, Usun, edit locks and link conditions. Default
 * lookups, selection and queue tables, GenRap lists, search, XML export and import, and flags
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.Logic.Wydruki
{
    public interface IRepozytoriumWydrukow
    {
        //Metody dostępu
        DrzewoWydrukowRoot LadujWezelRoota(bool ladujProcedury, RodzajeWydrukow rodzajeWydrukow, bool cache);

        /// <summary>
        /// Every tree loader takes a RodzajeWydrukow filter and a cache flag; this level adds
        /// ladujKonteksty, as the root adds ladujProcedury.
        /// </summary>
        DrzewoWydrukowProcedura LadujWezelProcedury(ProcedureId procID, bool ladujKonteksty, RodzajeWydrukow rodzajeWydrukow, bool cache);

        /// <summary>
        /// The context level needs both ProcedureId and kontID, the same pair UIDMiejscaPodlaczenia
        /// holds.
        /// </summary>
        DrzewoWydrukowKontekst LadujWezelKontekstu(ProcedureId procID, int kontID, RodzajeWydrukow rodzajeWydrukow, bool cache);

        /// <summary>
        /// Takes a single RodzajWydruku rather than the loaders' RodzajeWydrukow and returns
        /// nothing, so a caller gets no node from it.
        /// </summary>
        void CacheLadujWezel(ProcedureId procID, int kontID, RodzajWydruku rodzajWydruku);


        //wewnetrzne
        void LadujDaneStartoweZestawuWydrukow(ZestawWydrukow zestaw);

        /// <summary>
        /// Complete-data counterpart of LadujDaneStartoweZestawuWydrukow; Wydruk has the same pair
        /// below.
        /// </summary>
        void LadujDaneKompletneZestawuWydrukow(ZestawWydrukow zestaw);

        //organizatorzy wydruków
        IList<int> LadujZablokowanychOperatorowZestawuWydrukow(ZestawWydrukow zestaw);
        /// <summary>
        /// For a set the settings are scoped by ProcedureId and kontID; the Wydruk counterpart adds
        /// zestawID.
        /// </summary>
        IList<UstawieniaOperatora> LadujUstawieniaOperatorowZestawuWydrukow(ZestawWydrukow zestaw, ProcedureId procID, int kontID);

        IList<PodlaczenieWydruku> LadujWydruki(ZestawWydrukow zestaw, bool cache);

        void LadujDanePodlaczeniaZestawuWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu, bool cache);

        IList<string> LadujSciezkiPodlaczenZestawuWydrukow(ZestawWydrukow zestaw);

        /// <summary>
        /// Filters by kind, procedure and context id, unlinked and linked sets, and standard and
        /// user sets; ProcId and KonId are plain int here, not ProcedureId.
        /// </summary>
        List<ZestawWydrukow> LadujListeZestawuWydrukow(RodzajeWydrukow rodzaj, int ProcId, int KonId, bool ladujNiepodlaczone, bool ladujPodlaczone, bool standardowe, bool uzytkownika);

        /// <summary>
        /// The unlinked lists take no procedure or context id, only the kind and the standard and
        /// user filters.
        /// </summary>
        List<ZestawWydrukow> LadujListeNiepodlacoznychZW(RodzajeWydrukow rodzaj, bool standardowe, bool uzytkownika);

        List<Wydruk> LadujListeNiepodlacoznychW(RodzajeWydrukow rodzaj, bool standardowe, bool uzytkownika);

        void ZapiszZestawWydrukow(ZestawWydrukow zestaw);

        /// <summary>
        /// Saves and links in one call but, unlike PodlaczZestawWydrukow, returns no
        /// PodlaczenieZestawuWydrukow.
        /// </summary>
        void ZapiszIPodlaczZestawWydrukow(ZestawWydrukow zestaw, int procID, int kontID);

        PodlaczenieZestawuWydrukow PodlaczZestawWydrukow(ZestawWydrukow zestaw, int procID, int kontID);

        void OdlaczZestawWydrukow(ZestawWydrukow zestaw, int procID, int kontID);

        /// <summary>
        /// Takes an existing link plus a target procID and kontID and returns a link object;
        /// OdlaczZestawWydrukow returns none.
        /// </summary>
        PodlaczenieZestawuWydrukow PrzelaczZestawWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu, int procID, int kontID);

        void PodniesZestawWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu);

        void ObnizZestawWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu);

        void UsunZestawWydrukow(ZestawWydrukow zestaw);

        /// <summary>
        /// Lock and unlock report through out Oper, which every return path must assign; only
        /// locking takes zaakceptowane. The same shape repeats for conditions and for Wydruk.
        /// </summary>
        bool ZablokujDoEdycjiZestawu(ZestawWydrukow zw, out String Oper, bool zaakceptowane);

        bool ZwolnijEdycjeZestawu(ZestawWydrukow zw, out String Oper);

        void UstawWarunekPodlaczeniaZestawuWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu, String warunek);

        bool ZablokujDoEdycjiWarunkuZestawu(PodlaczenieZestawuWydrukow podlaczenieZestawu, out String Oper, bool zaakceptowane);

        bool ZwolnijEdycjeWarunkuZestawu(PodlaczenieZestawuWydrukow podlaczenieZestawu, out String Oper);

        void PrzestawDostepnoscZestawuWydrukowDlaOperatora(ZestawWydrukow zestaw, int opeID);

        //wewnetrzne
        void LadujDaneStartoweWydruku(Wydruk wydruk);

        void LadujDaneKompletneWydruku(Wydruk wydruk);

        //organizatorzy wydrukow
        IList<int> LadujZablokowanychOperatorowWydruku(Wydruk wydruk);
        /// <summary>
        /// Adds zestawID to the set's procedure and context scope.
        /// </summary>
        IList<UstawieniaOperatora> LadujUstawieniaOperatorowWydruku(Wydruk wydruk, ProcedureId procID, int kontID, int zestawID);

        void LadujDanePodlaczeniaWydruku(PodlaczenieWydruku podlaczenieWydruku, bool cache);

        IList<string> LadujSciezkiPodlaczenWydruku(Wydruk wydruk);

        void ZapiszWydruk(Wydruk wydruk);

        /// <summary>
        /// The Wydruk save, link, unlink and relink calls take the owning ZestawWydrukow where the
        /// set calls take procID and kontID.
        /// </summary>
        void ZapiszIPodlaczWydruk(Wydruk wydruk, ZestawWydrukow zestaw);

        PodlaczenieWydruku PodlaczWydruk(Wydruk wydruk, ZestawWydrukow zestaw);

        void OdlaczWydruk(Wydruk wydruk, ZestawWydrukow zestaw);

        PodlaczenieWydruku PrzelaczWydruk(PodlaczenieWydruku podlaczenieWydruku, ZestawWydrukow zestaw);

        void PodniesWydruk(PodlaczenieWydruku podlaczenieWydruku);

        void ObnizWydruk(PodlaczenieWydruku podlaczenieWydruku);

        void UsunWydruk(Wydruk wydruk);

        bool ZablokujDoEdycjiWydruku(Wydruk w, out String Oper, bool zaakceptowane);

        bool ZwolnijEdycjeWydruku(Wydruk w, out String Oper);

        void UstawWarunekPodlaczeniaWydruku(PodlaczenieWydruku podlaczenieWydruku, String warunek);

        bool ZablokujDoEdycjiWarunkuWydruku(PodlaczenieWydruku podlaczenieWydruku, out String Oper, bool zaakceptowane);

        bool ZwolnijEdycjeWarunkuWydruku(PodlaczenieWydruku podlaczenieWydruku, out String Oper);

        void PrzestawDostepnoscWydrukuDlaOperatora(ZestawWydrukow zestaw, Wydruk wydruk, int opeID);

        /// <summary>
        /// Only this variant names the operator by opeID; the Biezacego and Ogolnego variants below
        /// take no opeID.
        /// </summary>
        void PrzestawDomyslnoscPodlaczeniaWydrukuDlaOperatora(PodlaczenieZestawuWydrukow podlaczenieZestawu, PodlaczenieWydruku podlaczenieWydruku, int opeID);

        void PrzestawDomyslnoscPodlaczeniaWydrukuDlaBiezacegoOperatora(PodlaczenieZestawuWydrukow podlaczenieZestawu, PodlaczenieWydruku podlaczenieWydruku);

        void PrzestawDomyslnoscPodlaczeniaWydrukuDlaOgolnegoOperatora(PodlaczenieZestawuWydrukow podlaczenieZestawu, PodlaczenieWydruku podlaczenieWydruku);


        /// <summary>
        /// Results come back in three out values, whether the default is standard plus the set and
        /// printout ids, and every return path must set them.
        /// </summary>
        void PobierzIDDomyslnegoWydruku(ProcedureId procID, int kontID, RodzajWydruku rodzajWydruku, out bool domyslnyStandardowy, out int domyslnyZestawID, out int domyslnyWydrukID);

        void PobierzIDDomyslnegoWydrukuOpe0(ProcedureId procID, int kontID, RodzajWydruku rodzajWydruku, out bool domyslnyStandardowy, out int domyslnyZestawID, out int domyslnyWydrukID);
        


        /// <summary>
        /// Szuka funkcji automatycznej dla danej procedury i akcji
        /// </summary>
        /// <param name="procID"></param>
        /// <param name="akcja"></param>
        /// <returns>Wydruk jeżeli procID ma tę funkcję lub null wpp</returns>
        Wydruk PobierzFunkcjeAutomatyczna(ProcedureId procID, WydrukAutoAkcja akcja);

        /// <summary>
        /// Fill and clear calls come in pairs, for both the selection and the queue tables of a
        /// Wydruk.
        /// </summary>
        void WypelnijTabeleZaznaczen(Wydruk w);
        void WyczyscTabeleZaznaczen(Wydruk w);

        void WypelnijTabeleKolejki(Wydruk w);
        void WyczyscTabeleKolejki(Wydruk w);

        /// <summary>
        /// GenRap printouts for a procID, returned as a List&lt;Wydruk&gt; here and as a DataTable
        /// in the next call.
        /// </summary>
        List<Wydruk> LadujListeWydrukowGenRap(int procID);

        DataTable LadujListeWydrukowGenRap2(int procID);

        List<ZestawWydrukow> LadujListeZestawowPodlaczonychDoProcedury(int procID, bool standardowe, RodzajWydruku rodzaj);

        List<ZnalezionyZestawLubWydruk> SzukajTekstu(string szukanyTekst, RodzajWydruku rodzaj);

        /// <summary>
        /// Dodaje albo usuwa wszystkie ostrzeżenia warunków automatycznych na wydrukach. 
        /// </summary>
        /// <param name="parWar"></param>
        void UstawWarunekAuto(ParametryUstawianiaWarunkuAutoNaWydrukach parWar);

        //
        // Eksport/Import
        //
        void EksportujWezelXML(ParametryEksportuImportuWydrukow parExp, Log.ILog log);

        /// <summary>
        /// Each export and import call takes an ILog beside its parameter object.
        /// </summary>
        void ImportujWezelXML(ParametryEksportuImportuWydrukow parImp, Log.ILog log);

        void EksportujDefinicjeWgMapy(ParametryEksportuImportuDefinicjiWydrukowWgMapy parExp, Log.ILog log);

        void ImportujDefinicjeWgMapy(ParametryEksportuImportuDefinicjiWydrukowWgMapy parExp, Log.ILog log);

        /// <summary>
        /// The node map has only an export call, no import.
        /// </summary>
        void EksportujMapeWezla(ParametryEksportuMapyWezlaWydrukow parExp, Log.ILog log);

        //zestawy: tu nazwy encji, procID i kontID wystarczą
        void UstawFlageKopiiEl(object wezel, bool kopiaEl, ArchiwumPlikuWynikowegoWydruku kopiaElGdzie, bool zestawy);
        /// <summary>
        /// Both flag setters take the node as object plus the zestawy flag; only the copy flag adds
        /// an ArchiwumPlikuWynikowegoWydruku target.
        /// </summary>
        void UstawFlagePodpisPdf(object wezel, bool podpisPdf, bool zestawy);

        void OdtwarzajStandardoweWydrukiIFunkcjeDodatkowe();
    }
}
