using log4net;
using System.Collections.Generic;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Cache Drukowania
    /// </summary>
    public class CacheWydrukow : Optima.Common.Logic.Cache.CloningCacheList<Common.Logic.Services.UIDMiejscaPodlaczenia,PodlaczenieZestawuWydrukow>
    {
        private readonly IDictionary<int, ZestawWydrukow> zestaww;
        private readonly IDictionary<int, Wydruk> wydrukw;
        private readonly IDictionary<Common.Logic.Services.UIDMiejscaPodlaczenia, UIDWydruku> domyslnew;
        private static readonly ILog log = LogManager.GetLogger(typeof(Wydruk));



        /// <summary>
        /// Konstruktor
        /// </summary>
        public CacheWydrukow()
        {
            zestaww = new Dictionary<int, ZestawWydrukow>();
            wydrukw = new Dictionary<int, Wydruk>();
            domyslnew = new Dictionary<Common.Logic.Services.UIDMiejscaPodlaczenia, UIDWydruku>();
        }

        /// <summary>
        /// Dodanie wpisu do g³ównego cache'a
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public override void Add(Common.Logic.Services.UIDMiejscaPodlaczenia key, IList<PodlaczenieZestawuWydrukow> value)
        {
            base.Add(key, value);
            // Re-reading from InnerCache after base.Add means the sets and printouts are indexed
            // from the list the base cache actually holds, not from the caller's list.
            value = InnerCache[key];
            foreach (var el in value)
            {
                // Sets and printouts are stored by key with the indexer, so a set or printout that
                // appears in several places is kept once, and the last copy added wins.
                AddZestaw(el.ZestawWydrukow);
                // A set with no loaded printout links is still cached as a set, but it contributes
                // no printouts to the printout dictionary.
                if (el.ZestawWydrukow.PodlaczeniaWydrukowRaw != null)
                {
                    foreach (var p in el.ZestawWydrukow.PodlaczeniaWydrukowRaw)
                        AddWydruk(p.Wydruk);
                }
            }
        }

        /// <summary>
        /// czyszczenie cache'a
        /// </summary>
        public override void Clear()
        {
            // The base list and all three side dictionaries are cleared together, so no set,
            // printout or default survives from entries that are no longer held.
            base.Clear();
            zestaww.Clear();
            wydrukw.Clear();
            domyslnew.Clear();
        }

        /// <summary>
        /// Usuwanie wpisu dla wskazanej procedury
        /// </summary>
        /// <param name="procID"></param>
        /// <param name="kontID"></param>
        public void ClearNode(ProcedureId procID, int kontID)
        {
            // Entries are dropped for the exact place, for the procedure with contractor 0, and
            // for place (0, 0). This clears the more general places that may hold data covering
            // the same procedure.
            ClearNode(GetKey(procID, kontID));
            ClearNode(GetKey(procID, 0));
            ClearNode(GetKey(0, 0));
        }

        /// <summary>
        /// Usuwanie wpisu dla danego klucza
        /// </summary>
        /// <param name="idRow"></param>
        private void ClearNode(UIDMiejscaPodlaczenia idRow)
        {
            // A key that is not present is simply skipped, so clearing a place that was never
            // cached does nothing.
            if (Contains(idRow))
                Remove(idRow);
            if (domyslnew.ContainsKey(idRow))
                domyslnew.Remove(idRow);
        }

        /// <summary>
        /// Pobranie listy podlaczen Zestawow wydrukow
        /// </summary>
        /// <param name="procID"></param>
        /// <param name="kontID"></param>
        /// <returns></returns>
        public IList<PodlaczenieZestawuWydrukow> GetPodlaczeniaZestawowWydrukow(ProcedureId procID, int kontID)
        {
            IList<PodlaczenieZestawuWydrukow> lst;
            if (!TryGetValue(GetKey(procID, kontID), out lst))
                return null;
            return lst;
        }

        /// <summary>
        /// Pobranie listy podlaczen Zestawow wydrukow
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IList<PodlaczenieZestawuWydrukow> GetPodlaczeniaZestawowWydrukow(Common.Logic.Services.UIDMiejscaPodlaczenia key)
        {
            IList<PodlaczenieZestawuWydrukow> lst;
            if (!TryGetValue(key, out lst))
                return null;
            return lst;
        }

        /// <summary>
        /// Sprawdza czy wskazany PodlaczenieZestawuWydrukow istnieje
        /// </summary>
        /// <param name="pz">PodlaczenieZestawuWydrukow</param>
        /// <returns></returns>
        public bool? CzyIstniejePodlaczenieZestawu(PodlaczenieZestawuWydrukow pz)
        {
            IList<PodlaczenieZestawuWydrukow> lst;
            // Returns null when the place itself is not cached, which tells "unknown" apart from
            // false, meaning the place is cached but the link is missing.
            if (!TryGetValue(GetKey((ProcedureId)pz.ProcID, pz.KontID), out lst))
                return null;
            foreach (var el in lst)
            {
                // A link matches on procedure, contractor, the standard flag and the set id
                // together. The same set id with a different standard flag counts as a different
                // set.
                if (el.ProcID == pz.ProcID && el.KontID == pz.KontID && el.Standardowy == pz.Standardowy &&
                    el.ZestawWydrukow.ID == pz.ZestawWydrukow.ID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Pobranie wskazanego podlaczenia zestawu wydrukow
        /// </summary>
        /// <param name="pz">PodlaczenieZestawuWydrukow</param>
        /// <returns></returns>
        public PodlaczenieZestawuWydrukow LoadPodlaczenieZestawuWydrukow(PodlaczenieZestawuWydrukow pz)
        {
            IList<PodlaczenieZestawuWydrukow> lst;
            if (!TryGetValue(GetKey((ProcedureId)pz.ProcID, pz.KontID), out lst))
                return null;
            foreach (var el in lst)
            {
                // Returns the cached instance itself, not a copy, unlike the set and printout
                // getters below.
                if (el.ProcID == pz.ProcID && el.KontID == pz.KontID && el.Standardowy == pz.Standardowy &&
                    el.ZestawWydrukow.ID == pz.ZestawWydrukow.ID)
                    return el;
            }
            return null;
        }


        /// <summary>
        /// Sprawdza czy wskazany PodlaczenieWydruku istnieje
        /// </summary>
        /// <param name="pw">PodlaczenieWydruku</param>
        /// <returns></returns>
        public bool? CzyIstniejePodlaczenieWydruku(PodlaczenieWydruku pw)
        {
            // The set is fetched through GetZestawWydrukow, which returns a clone, so reading its
            // links here does not touch the cached set. Null means the set is not cached.
            var z = GetZestawWydrukow(pw.Zestaw.Standardowy, pw.Zestaw.ID);
            if (z == null)
                return null;
            // Iterates PodlaczeniaWydrukow, while Add read PodlaczeniaWydrukowRaw and checked it
            // for null. No such null check is made here.
            foreach (var el in z.PodlaczeniaWydrukow)
            {
                // A printout matches on its standard flag and id, the same pair that forms its
                // cache key.
                if (el.Wydruk.Standardowy == pw.Wydruk.Standardowy && el.Wydruk.ID == pw.Wydruk.ID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Pobranie wskazanego podlaczenia wydruku
        /// </summary>
        /// <param name="pw">Podlaczenie wydruku</param>
        /// <returns></returns>
        public PodlaczenieWydruku LoadPodlaczenieWydruku(PodlaczenieWydruku pw)
        {
            var z = GetZestawWydrukow(pw.Zestaw.Standardowy, pw.Zestaw.ID);
            if (z == null)
                return null;
            // The returned link belongs to a cloned set, so changes made to it do not reach the
            // cache.
            foreach (var el in z.PodlaczeniaWydrukow)
            {
                if (el.Wydruk.Standardowy == pw.Wydruk.Standardowy && el.Wydruk.ID == pw.Wydruk.ID)
                    return el;
            }
            return null;
        }

        /// <summary>
        /// Pobranie ZestawuWydrukow
        /// </summary>
        /// <param name="std"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public ZestawWydrukow GetZestawWydrukow(bool std, int id)
        {
            ZestawWydrukow retVal;
            if (!zestaww.TryGetValue(GetKey(std, id), out retVal))
                return null;
            // Callers get a clone, so they can modify the result without altering the cached set.
            return retVal.Clone();
        }

        /// <summary>
        /// Pobranie ZestawuWydrukow
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ZestawWydrukow GetZestawWydrukow(int key)
        {
            ZestawWydrukow retVal;
            if (!zestaww.TryGetValue(key, out retVal))
                return null;
            return retVal.Clone();
        }

        /// <summary>
        /// P³aski dostêp do ZestawuWydrukow
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public ZestawWydrukow LoadZestawWydrukow(ZestawWydrukow z)
        {
            ZestawWydrukow retVal;
            if (!zestaww.TryGetValue(GetKey(z.Standardowy, z.ID), out retVal))
                return null;
            return retVal.Clone();
        }

        /// <summary>
        /// Pobranie Wydruku
        /// </summary>
        /// <param name="std"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public Wydruk GetWydruk(bool std, int id)
        {
            Wydruk retVal;
            if (!wydrukw.TryGetValue(GetKey(std, id), out retVal))
                return null;
            return retVal.Clone();
        }

        /// <summary>
        /// Pobranie Wydruku
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Wydruk GetWydruk(int key)
        {
            Wydruk retVal;
            if (!wydrukw.TryGetValue(key, out retVal))
                return null;
            return retVal.Clone();
        }

        /// <summary>
        /// P³aski dostêp do Wydruku
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public Wydruk LoadWydruk(Wydruk w)
        {
            Wydruk retVal;
            if (!wydrukw.TryGetValue(GetKey(w.Standardowy, w.ID), out retVal))
                return null;
            return retVal.Clone();
        }



        /// <summary>
        /// Pobranie domyœlnego wydruku
        /// </summary>
        /// <param name="procID"></param>
        /// <param name="kontID"></param>
        /// <returns></returns>
        public UIDWydruku GetDomyslny(ProcedureId procID, int kontID)   //pobranieUID domyslnego wydruku
        {
            UIDWydruku retVal;
            UIDMiejscaPodlaczenia a = GetKey(procID, kontID);
            if (!domyslnew.TryGetValue(a, out retVal))
            {
                // When no default is recorded, both ids are set to -1 and the result is never
                // null. Callers must test for -1 instead of testing for null.
                retVal = new UIDWydruku() { zestawID = -1, wydrukID = -1 };
            }

            return retVal;


        }

        /// <summary>
        /// Pobranie klucza
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public int GetKey(ZestawWydrukow z)
        {
            return GetKey(z.Standardowy, z.ID);
        }

        /// <summary>
        /// Pobranie klucza
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public int GetKey(Wydruk w)
        {
            return GetKey(w.Standardowy, w.ID);
        }

        /// <summary>
        /// Pobranie klucza
        /// </summary>
        /// <param name="procId"></param>
        /// <param name="kontId"></param>
        /// <returns></returns>
        public UIDMiejscaPodlaczenia GetKey(ProcedureId procId, int kontId)
        {
            return new UIDMiejscaPodlaczenia() { procID = procId, kontID = kontId };
        }

        /// <summary>
        /// Pobranie klucza
        /// </summary>
        /// <param name="isStandard"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetKey(bool isStandard, int id)
        {
            // Standard and custom entries share one int key space: a standard id is stored
            // negated, a custom one as is. Example: standard 7 maps to -7 and custom 7 maps to 7,
            // so both can be cached side by side. An id of 0 gives key 0 for either flag, so a
            // standard and a custom entry with id 0 overwrite each other.
            if (isStandard == false)
                return id;
            else
                return -id;
        }

        /// <summary>
        /// Dodanie zestawu wydrukow do cache
        /// </summary>
        /// <param name="z"></param>
        public void AddZestaw(ZestawWydrukow z)
        {
            // A clone is stored so that later changes to the caller's object do not reach the
            // cache.
            ZestawWydrukow a = z.Clone();
            zestaww[GetKey(a.Standardowy, a.ID)] = a;
        }

        /// <summary>
        /// Dodanie wydruku do cache
        /// </summary>
        /// <param name="w"></param>
        public void AddWydruk(Wydruk w)
        {
            Wydruk a = w.Clone();
            wydrukw[GetKey(a.Standardowy, a.ID)] = a;
        }

        /// <summary>
        /// Dodanie domyslnego wydruku dla wskazanej procedury
        /// </summary>
        /// <param name="procID"></param>
        /// <param name="kontID"></param>
        /// <param name="value"></param>
        public void AddDomyslny(ProcedureId procID, int kontID, UIDWydruku value)    //dodanietworzenieUID domyslnego wydruku
        {
            // The indexer replaces any earlier default for this place without raising an error.
            domyslnew[GetKey(procID, kontID)] = value;
        }

        /// <summary>
        /// Usuniêcie wpisu o domyœlnym wydruku dla wskazanej procedury
        /// </summary>
        /// <param name="procID"></param>
        /// <param name="kontID"></param>
        public void DelDomyslny(ProcedureId procID, int kontID)
        {
            Common.Logic.Services.UIDMiejscaPodlaczenia key = GetKey(procID, kontID);

            // Dictionary.Remove returns false for a missing key, so deleting a default that is not
            // recorded does nothing.
            domyslnew.Remove(key);
        }

        /// <summary>
        /// Dodanie domyslnego wydruku
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddDomyslny(Common.Logic.Services.UIDMiejscaPodlaczenia key, UIDWydruku value)
        {
            domyslnew[key] = value;
        }
    }
}
