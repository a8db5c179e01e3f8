/*
 * Holds one analysis snippet whose fields are filled by IRepozytoriumAnaliz in two lazy stages.
 * Reading Nazwa triggers the start-up load; reading any other property triggers the complete load,
 * which also counts as the start-up one. Either load runs only when MoznaWczytac allows it.
 * Setters only store values and never load, so the repository can fill the object through them.
 */
using System;

namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// Wstawka analizy (CDN.AnlWstawki): nazwany fragment tekstu zapytania, wskazany przez ID albo nazwę.
    /// Dane doczytuje repozytorium przy pierwszym odczycie; nowa wstawka (bez ID i nazwy) nic nie czyta.
    /// </summary>
    public class WstawkaAnalizy : ICloneable<WstawkaAnalizy>
    {
        private readonly IRepozytoriumAnaliz m_Repozytorium;
        private bool m_Startowe;
        private bool m_Kompletne;
        /// <summary>
        /// Fields start as empty strings, so an object that cannot load returns empty strings from
        /// its getters rather than null, unless a setter stored null.
        /// </summary>
        private string m_Nazwa = string.Empty;
        private string m_Tekst = string.Empty;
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

        public WstawkaAnalizy(bool standardowa, int id, IRepozytoriumAnaliz repozytorium)
        {
            Standardowa = standardowa;
            ID = id;
            m_Repozytorium = repozytorium;
        }

        public WstawkaAnalizy(bool standardowa, string nazwa, IRepozytoriumAnaliz repozytorium)
        {
            Standardowa = standardowa;
            // A null name becomes empty, and since ID stays 0 in this constructor, such an object
            // can never load.
            m_Nazwa = nazwa ?? string.Empty;
            m_Repozytorium = repozytorium;
        }

        public bool Standardowa { get; set; }

        public int ID { get; set; }

        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>
        /// While LadowanieDanych is true, every getter returns the stored field as is and no load
        /// is started.
        /// </summary>
        public bool LadowanieDanych { get; set; }

        private bool MoznaWczytac
        {
            // Loading needs a repository plus either a positive ID or a non-empty name: an object
            // built with ID 0 and a name loads by name, while a new snippet with neither never
            // does.
            get { return !LadowanieDanych && m_Repozytorium != null && (ID > 0 || !string.IsNullOrEmpty(m_Nazwa)); }
        }

        private void Startowe()
        {
            // The complete load already includes start-up data, so the start-up load is skipped
            // once m_Kompletne is set, even if m_Startowe was never set on its own.
            if (!m_Startowe && !m_Kompletne && MoznaWczytac)
                LadujDaneStartowe();
        }

        private void Kompletne()
        {
            if (!m_Kompletne && MoznaWczytac)
                LadujDaneKompletne();
        }

        public void LadujDaneStartowe()
        {
            // The flag is set before the repository call, so reading Nazwa while the repository
            // fills the object does not start the start-up load again.
            m_Startowe = true;
            m_Repozytorium.LadujDaneStartoweWstawkiAnalizy(this);
        }

        /// <summary>
        /// Called directly, this reloads even if data was already loaded, because it checks no
        /// flag. Both flags are set first, so getters used during the fill return fields instead of
        /// loading again.
        /// </summary>
        public void LadujDaneKompletne()
        {
            m_Startowe = true;
            m_Kompletne = true;
            m_Repozytorium.LadujDaneKompletneWstawkiAnalizy(this);
        }

        public string Nazwa { get { Startowe(); return m_Nazwa; } set { m_Nazwa = value; } }
        public string Tekst { get { Kompletne(); return m_Tekst; } set { m_Tekst = value; } }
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

        public void Zapisz()
        {
            m_Repozytorium.ZapiszWstawkeAnalizy(this);
        }

        public void Usun()
        {
            m_Repozytorium.UsunWstawkeAnalizy(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public WstawkaAnalizy Clone()
        {
            // The copy is shallow and copies the loaded flags with the field values, so the clone
            // does not reload what the original already had.
            return (WstawkaAnalizy)MemberwiseClone();
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
