/*
 * Represents one favourite-analysis entry whose Analiza and OpeID are loaded lazily from
 * IRepozytoriumAnaliz the first time either getter finds its field empty. Zapisz and Usun pass the
 * object itself to the repository.
 */
namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// Analiza dodana przez operatora do ulubionych (CDN.AnlUlubione). Zapisane ulubienie (ID != 0)
    /// doczytuje operatora i analizę z repozytorium przy pierwszym odczycie.
    /// </summary>
    public class UlubienieAnalizy : ICloneable<UlubienieAnalizy>
    {
        private readonly IRepozytoriumAnaliz m_Repozytorium;
        private bool m_Wczytane;
        private Analiza m_Analiza;
        private int m_OpeID;

        public UlubienieAnalizy(bool standardowa, int id, IRepozytoriumAnaliz repozytorium)
        {
            Standardowa = standardowa;
            ID = id;
            m_Repozytorium = repozytorium;
        }

        public bool Standardowa { get; set; }

        public int ID { get; set; }

        private void Wczytaj()
        {
            // A new entry (ID 0), or one without a repository, never loads. The flag is set before
            // the repository call, so reading Analiza or OpeID during loading does not start the
            // load again.
            if (m_Wczytane || ID == 0 || m_Repozytorium == null)
                return;
            m_Wczytane = true;
            m_Repozytorium.LadujDaneUlubieniaAnalizy(this);
        }

        public Analiza Analiza { get { if (m_Analiza == null) Wczytaj(); return m_Analiza; } set { m_Analiza = value; } }

        public int OpeID { get { if (m_OpeID == 0) Wczytaj(); return m_OpeID; } set { m_OpeID = value; } }

        public void Zapisz()
        {
            m_Repozytorium.ZapiszUlubienieAnalizy(this);
        }

        public void Usun()
        {
            m_Repozytorium.UsunUlubienieAnalizy(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public UlubienieAnalizy Clone()
        {
            // The copy is shallow: it shares the same Analiza object and repository, and it copies
            // the loaded flag, so a copy made after loading will not load again.
            return (UlubienieAnalizy)MemberwiseClone();
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
