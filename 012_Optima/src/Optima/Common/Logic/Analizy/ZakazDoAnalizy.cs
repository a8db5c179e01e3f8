/*
 * Represents a ban on an operator running an analysis, with Analiza and the operator's ID and code
 * loaded lazily through IRepozytoriumAnaliz. The general load runs at most once, and only for a
 * non-zero ID with a repository. OpeID and OpeKod then fall back to dedicated repository lookups,
 * each resolved from the other when one of them is known.
 */
namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// Zakaz uruchamiania analizy przez operatora (CDN.AnlZakazy). Zapisany zakaz (ID != 0) doczytuje
    /// analizę i operatora z repozytorium przy pierwszym odczycie.
    /// </summary>
    public class ZakazDoAnalizy : ICloneable<ZakazDoAnalizy>
    {
        private readonly IRepozytoriumAnaliz m_Repozytorium;
        private Analiza m_Analiza;
        private int m_OpeID;
        private string m_OpeKod;
        private bool m_Wczytany;

        public ZakazDoAnalizy(bool standardowa, int id, IRepozytoriumAnaliz repozytorium)
        {
            Standardowa = standardowa;
            ID = id;
            m_Repozytorium = repozytorium;
        }

        public bool Standardowa { get; set; }

        public int ID { get; set; }

        private void Wczytaj()
        {
            if (m_Wczytany || ID == 0 || m_Repozytorium == null)
                return;
            m_Wczytany = true;
            m_Repozytorium.LadujDaneZakazuDoAnalizy(this);
        }

        public Analiza Analiza
        {
            get { if (m_Analiza == null) Wczytaj(); return m_Analiza; }
            // Setting Analiza also marks the object as loaded, so a later OpeID read will not run
            // the general load and overwrite what was set.
            set { m_Analiza = value; m_Wczytany = true; }
        }

        public int OpeID
        {
            get
            {
                if (m_OpeID == 0)
                {
                    Wczytaj();
                    // If the general load left no ID but a code is known, the ID is looked up by
                    // code. A lookup result of 0 is not remembered, so it is tried again on every
                    // read.
                    if (m_OpeID == 0 && !string.IsNullOrEmpty(m_OpeKod) && m_Repozytorium != null)
                        m_OpeID = m_Repozytorium.LadujIDOperatoraZakazuDoAnalizy(this);
                }
                return m_OpeID;
            }
            set { m_OpeID = value; }
        }

        public string OpeKod
        {
            get
            {
                // Only a null code is looked up. OpeID is read first, which can itself run the
                // general load or the ID-by-code lookup; with no ID the code stays null.
                if (m_OpeKod == null && m_Repozytorium != null && OpeID != 0)
                    m_OpeKod = m_Repozytorium.LadujKodOperatoraZakazuDoAnalizy(this);
                return m_OpeKod;
            }
            set { m_OpeKod = value; }
        }

        public void Zapisz()
        {
            m_Repozytorium.ZapiszZakazDoAnalizy(this);
        }

        public void Usun()
        {
            m_Repozytorium.UsunZakazDoAnalizy(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public ZakazDoAnalizy Clone()
        {
            return (ZakazDoAnalizy)MemberwiseClone();
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
