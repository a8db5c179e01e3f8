/*
 * Represents one print set whose fields are filled lazily from an injected repository in two
 * tiers. Getters of the name, kind and conditions trigger the start load, and all other getters
 * trigger the complete load. Setters only store values. The blocked-operator list and the
 * attached-print list are each loaded on their own first read. Saving, attaching, detaching and
 * deleting are passed straight to the repository with this object. An ID of 0 keeps the lazy
 * getters from touching the repository.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Zestaw wydruków (CDN.WdrZestawy). Dane startowe (nazwa, rodzaj, warunki) i kompletne (opis,
    /// autor, hasło, kopia elektroniczna...) oraz podłączone wydruki repozytorium wczytuje przy
    /// pierwszym odczycie; nowy zestaw (ID = 0) niczego nie wczytuje.
    /// </summary>
    public class ZestawWydrukow : ICloneable<ZestawWydrukow>
    {
        /// <summary>
        /// Every load and every persistence call goes through this repository, which is fixed at
        /// construction.
        /// </summary>
        private readonly IRepozytoriumWydrukow m_Repozytorium;
        /// <summary>
        /// Load flags. A complete load also sets the start flag, so once complete data is in, start
        /// getters issue no separate load.
        /// </summary>
        private bool m_Startowe;
        private bool m_Kompletne;
        /// <summary>
        /// Null means not loaded yet. The property getter loads the list on first read.
        /// </summary>
        private IList<int> m_ZablokowaniOperatorzy;
        private List<PodlaczenieWydruku> m_PodlaczeniaWydrukow;

        /// <summary>
        /// Defaults are empty strings, so a new set with ID 0, which never loads, returns empty
        /// values rather than null.
        /// </summary>
        private string m_Nazwa = string.Empty;
        private RodzajWydruku m_Rodzaj = RodzajWydruku.RegularnyWydruk;
        private string m_WarunekPodstawowy = string.Empty;
        private string m_WarunekAuto = string.Empty;
        private bool m_KopiaEl;
        private ArchiwumPlikuWynikowegoWydruku m_KopiaElGdzie;
        private bool m_PodpisCyfrowy;
        private string m_Opis = string.Empty;
        private string m_Wersja = string.Empty;
        private string m_Autor = string.Empty;
        private string m_Haslo = string.Empty;
        private string m_HasloChk = string.Empty;
        private string m_Edycja = string.Empty;
        private int m_OpeZalID;
        private string m_OpeZalKod = string.Empty;
        private string m_OpeZalNazwisko = string.Empty;
        private DateTime m_TSZal;
        private int m_OpeModID;
        private string m_OpeModKod = string.Empty;
        private string m_OpeModNazwisko = string.Empty;
        private DateTime m_TSMod;

        /// <summary>
        /// Uses a freshly created RepozytoriumWydrukow as the repository.
        /// </summary>
        public ZestawWydrukow(bool standardowy, int id) : this(standardowy, id, new RepozytoriumWydrukow())
        {
        }

        public ZestawWydrukow(bool standardowy, int id, IRepozytoriumWydrukow repozytorium)
        {
            Standardowy = standardowy;
            ID = id;
            m_Repozytorium = repozytorium;
        }

        public bool Standardowy { get; set; }

        /// <summary>Wyłącza sprawdzanie uprawnień przy zmianach (jak Wydruk.NieSprawdzajUprawnien).</summary>
        public bool NieSprawdzajUprawnien { get; set; }

        /// <summary>Czy zestaw jest otwarty do edycji (jak Wydruk.TrybEdycji).</summary>
        public bool TrybEdycji { get; set; }

        public int ID { get; set; }

        /// <summary>
        /// Changing ID does not reset the load flags. On an object that has not loaded yet, the
        /// next lazy getter after a nonzero ID queries the repository.
        /// </summary>
        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>Prawda, gdy repozytorium właśnie wpisuje dane zestawu (wtedy nic nie jest doczytywane).</summary>
        public bool LadowanieDanych { get; set; }

        public IRepozytoriumWydrukow RepozytoriumWydrukow
        {
            get { return m_Repozytorium; }
        }

        /// <summary>
        /// Guard for the start-tier getters. It skips when either tier is already loaded, while the
        /// repository is filling the object, or for a new set.
        /// </summary>
        private void Startowe()
        {
            if (!m_Startowe && !m_Kompletne && !LadowanieDanych && ID != 0)
                LadujDaneStartowe();
        }

        /// <summary>
        /// Guard for the complete-tier getters. It skips on the same conditions except the start
        /// flag, so it still loads after a start-only load.
        /// </summary>
        private void Kompletne()
        {
            if (!m_Kompletne && !LadowanieDanych && ID != 0)
                LadujDaneKompletne(false);
        }

        /// <summary>
        /// Unlike the private guards, this public method does not check ID, so an explicit call
        /// reaches the repository even when ID is 0.
        /// </summary>
        public void LadujDaneStartowe()
        {
            if (m_Startowe || LadowanieDanych)
                return;
            // The flag is raised before the repository call, so getters read during loading do not
            // start the load again. If the call throws, the flag stays set and the load is not
            // retried.
            m_Startowe = true;
            m_Repozytorium.LadujDaneStartoweZestawuWydrukow(this);
        }

        /// <summary>Wczytuje dane kompletne; z <paramref name="ponownie"/> także wtedy, gdy już je wczytano.</summary>
        public void LadujDaneKompletne(bool ponownie)
        {
            // With ponownie true, data already loaded is reloaded. LadowanieDanych still blocks
            // the reload.
            if ((m_Kompletne && !ponownie) || LadowanieDanych)
                return;
            // Both flags are set before the call for the same reentrancy reason as in the start
            // load.
            m_Startowe = true;
            m_Kompletne = true;
            m_Repozytorium.LadujDaneKompletneZestawuWydrukow(this);
        }

        /// <summary>
        /// Setting a value does not mark the tier loaded. On an unloaded set with a nonzero ID, the
        /// next getter runs the repository load, which can replace the value that was set.
        /// </summary>
        public string Nazwa { get { Startowe(); return m_Nazwa; } set { m_Nazwa = value; } }
        public RodzajWydruku Rodzaj { get { Startowe(); return m_Rodzaj; } set { m_Rodzaj = value; } }
        public string WarunekPodstawowy { get { Startowe(); return m_WarunekPodstawowy; } set { m_WarunekPodstawowy = value; } }
        public string WarunekAuto { get { Startowe(); return m_WarunekAuto; } set { m_WarunekAuto = value; } }
        /// <summary>
        /// From here on, getters trigger the complete load.
        /// </summary>
        public bool KopiaEl { get { Kompletne(); return m_KopiaEl; } set { m_KopiaEl = value; } }
        public ArchiwumPlikuWynikowegoWydruku KopiaElGdzie { get { Kompletne(); return m_KopiaElGdzie; } set { m_KopiaElGdzie = value; } }
        public bool PodpisCyfrowy { get { Kompletne(); return m_PodpisCyfrowy; } set { m_PodpisCyfrowy = value; } }
        public string Opis { get { Kompletne(); return m_Opis; } set { m_Opis = value; } }
        public string Wersja { get { Kompletne(); return m_Wersja; } set { m_Wersja = value; } }
        public string Autor { get { Kompletne(); return m_Autor; } set { m_Autor = value; } }
        public string Haslo { get { Kompletne(); return m_Haslo; } set { m_Haslo = value; } }
        public string Haslo_Chk { get { Kompletne(); return m_HasloChk; } set { m_HasloChk = value; } }
        public string Edycja { get { Kompletne(); return m_Edycja; } set { m_Edycja = value; } }
        public int OpeZalID { get { Kompletne(); return m_OpeZalID; } set { m_OpeZalID = value; } }
        public string OpeZalKod { get { Kompletne(); return m_OpeZalKod; } set { m_OpeZalKod = value; } }
        public string OpeZalNazwisko { get { Kompletne(); return m_OpeZalNazwisko; } set { m_OpeZalNazwisko = value; } }
        public DateTime TS_Zal { get { Kompletne(); return m_TSZal; } set { m_TSZal = value; } }
        public int OpeModID { get { Kompletne(); return m_OpeModID; } set { m_OpeModID = value; } }
        public string OpeModKod { get { Kompletne(); return m_OpeModKod; } set { m_OpeModKod = value; } }
        public string OpeModNazwisko { get { Kompletne(); return m_OpeModNazwisko; } set { m_OpeModNazwisko = value; } }
        public DateTime TS_Mod { get { Kompletne(); return m_TSMod; } set { m_TSMod = value; } }

        /// <summary>Identyfikatory operatorów, którym zestaw jest zablokowany.</summary>
        public IList<int> ZablokowaniOperatorzy
        {
            get
            {
                // Loads only when the list is still null.
                WczytajZablokowanychOperatorow(false);
                return m_ZablokowaniOperatorzy;
            }
            set { m_ZablokowaniOperatorzy = value; }
        }

        /// <summary>
        /// False when the logged-in operator (or every operator, entry 0) is on the blocked list;
        /// the same rule as Wydruk.DostepnyDlaOperatora.
        /// </summary>
        public bool DostepnyDlaOperatora
        {
            get
            {
                // With the list {5}, operator 5 gets false. With {0}, every operator gets false.
                // An empty list gives true.
                foreach (int operatorId in ZablokowaniOperatorzy)
                {
                    if (operatorId == OptimaContext.Instance.LoginData.OperatorId || operatorId == 0)
                        return false;
                }
                return true;
            }
        }

        /// <summary>Wczytuje listę zablokowanych operatorów: zawsze albo tylko gdy jej jeszcze nie ma.</summary>
        public void WczytajZablokowanychOperatorow(bool zawsze)
        {
            // With zawsze false, an existing list is kept as is.
            if (m_ZablokowaniOperatorzy != null && !zawsze)
                return;
            // For a saved set, the list is replaced by whatever the repository returns. For ID 0,
            // an existing list is kept and a missing one becomes empty.
            if (ID != 0)
                m_ZablokowaniOperatorzy = m_Repozytorium.LadujZablokowanychOperatorowZestawuWydrukow(this);
            else if (m_ZablokowaniOperatorzy == null)
                m_ZablokowaniOperatorzy = new List<int>();
        }

        /// <summary>Wydruki podłączone do zestawu; wczytywane z repozytorium przy pierwszym odczycie.</summary>
        public IList<PodlaczenieWydruku> PodlaczeniaWydrukow
        {
            get
            {
                if (m_PodlaczeniaWydrukow == null)
                {
                    // The list is assigned before the repository call. If that call throws, an
                    // empty non-null list stays and later reads do not retry.
                    m_PodlaczeniaWydrukow = new List<PodlaczenieWydruku>();
                    if (ID != 0)
                        m_PodlaczeniaWydrukow.AddRange(m_Repozytorium.LadujWydruki(this, true));
                }
                return m_PodlaczeniaWydrukow;
            }
        }

        /// <summary>Ścieżki (procedura \ kontekst) miejsc, do których zestaw jest podłączony; wczytywane z repozytorium przy każdym odczycie.</summary>
        public IList<string> SciezkiPodlaczenZestawuWydrukow
        {
            // Nothing is cached. Each read queries the repository, and ID 0 gets a new empty list
            // every time.
            get { return ID != 0 ? m_Repozytorium.LadujSciezkiPodlaczenZestawuWydrukow(this) : new List<string>(); }
        }

        /// <summary>Wydruki podłączone do zestawu bez wczytywania ich (null, gdy nie wczytano).</summary>
        public IList<PodlaczenieWydruku> PodlaczeniaWydrukowRaw
        {
            // Returns the field directly, so callers can check whether the list has been loaded or
            // built.
            get { return m_PodlaczeniaWydrukow; }
        }

        /// <summary>Opróżnia listę podłączonych wydruków bez wczytywania jej (repozytorium buduje ją samo).</summary>
        public void CzyscPodlaczeniaWydrukowRaw()
        {
            // Assigns a new list instead of clearing the old one, so references already handed out
            // keep their contents.
            m_PodlaczeniaWydrukow = new List<PodlaczenieWydruku>();
        }

        public void DodajPodlaczenieWydrukuRaw(PodlaczenieWydruku podlaczenieWydruku)
        {
            // After the first add, the field is no longer null, so the lazy getter will not load
            // from the repository.
            if (m_PodlaczeniaWydrukow == null)
                m_PodlaczeniaWydrukow = new List<PodlaczenieWydruku>();
            m_PodlaczeniaWydrukow.Add(podlaczenieWydruku);
        }

        /// <summary>
        /// Passes the whole object to the repository to persist.
        /// </summary>
        public void Zapisz()
        {
            m_Repozytorium.ZapiszZestawWydrukow(this);
        }

        /// <summary>
        /// Saves and attaches in a single repository call, with procID and kontID identifying the
        /// place.
        /// </summary>
        public void ZapiszIPodlacz(int procID, int kontID)
        {
            m_Repozytorium.ZapiszIPodlaczZestawWydrukow(this, procID, kontID);
        }

        /// <summary>
        /// Returns the attachment object the repository creates.
        /// </summary>
        public PodlaczenieZestawuWydrukow Podlacz(int procID, int kontID)
        {
            return m_Repozytorium.PodlaczZestawWydrukow(this, procID, kontID);
        }

        public void Odlacz(int procID, int kontID)
        {
            // Detaches the set from the place given by procID and kontID.
            m_Repozytorium.OdlaczZestawWydrukow(this, procID, kontID);
        }

        public void Usun()
        {
            // Deletion is handled entirely by the repository.
            m_Repozytorium.UsunZestawWydrukow(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public ZestawWydrukow Clone()
        {
            // MemberwiseClone copies every field, including the load flags and the shared
            // repository reference.
            var k = (ZestawWydrukow)MemberwiseClone();
            // The two lists are copied into new lists, so adding to or removing from them does not
            // affect the original. The PodlaczenieWydruku items inside are the same objects in
            // both.
            k.m_ZablokowaniOperatorzy = m_ZablokowaniOperatorzy == null ? null : new List<int>(m_ZablokowaniOperatorzy);
            k.m_PodlaczeniaWydrukow = m_PodlaczeniaWydrukow == null ? null : new List<PodlaczenieWydruku>(m_PodlaczeniaWydrukow);
            return k;
        }

        /// <summary>
        /// The non-generic interface call returns the same copy.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
