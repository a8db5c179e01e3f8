namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// Podłączenie analizy w drzewie (CDN.AnlPodlaczenia): pod procedurą i kontekstem (ProcID, KontID)
    /// albo pod inną analizą (NadAnlID). Warunek, kolejność, domyślność i edycję doczytuje repozytorium
    /// przy pierwszym odczycie, o ile nie wpisano ich wcześniej.
    /// </summary>
    public class PodlaczenieAnalizy : ICloneable<PodlaczenieAnalizy>
    {
        private readonly IRepozytoriumAnaliz m_Repozytorium;
        private readonly bool m_Cache;
        private bool m_Wczytane;
        private string m_Warunek = string.Empty;
        private int m_Lp;
        private bool m_Domyslna;
        private string m_Edycja = string.Empty;

        public PodlaczenieAnalizy(int procID, int kontID, int nadAnlID, Analiza analiza, IRepozytoriumAnaliz repozytorium, bool cache)
        {
            ProcID = procID;
            KontID = kontID;
            NadAnlID = nadAnlID;
            Analiza = analiza;
            m_Repozytorium = repozytorium;
            m_Cache = cache;
        }

        public int ProcID { get; set; }

        public int KontID { get; set; }

        public int NadAnlID { get; set; }

        public Analiza Analiza { get; set; }

        public bool Standardowa
        {
            get { return Analiza != null && Analiza.Standardowa; }
        }

        public int UlubienieID { get; set; }

        /// <summary>Wczytuje dane podłączenia (warunek, kolejność, domyślność), o ile jeszcze ich nie ma.</summary>
        public void LadujDane()
        {
            Wczytaj();
        }

        /// <summary>Wczytuje dane podłączenia; ponownie = także gdy już są wczytane.</summary>
        public void LadujDane(bool ponownie)
        {
            if (ponownie)
                m_Wczytane = false;
            Wczytaj();
        }

        private void Wczytaj()
        {
            if (m_Wczytane || m_Repozytorium == null || Analiza == null || Analiza.ID == 0)
                return;
            m_Wczytane = true;
            m_Repozytorium.LadujDanePodlaczeniaAnalizy(this, m_Cache);
        }

        public string Warunek { get { Wczytaj(); return m_Warunek; } set { m_Warunek = value; m_Wczytane = true; } }
        public int Lp { get { Wczytaj(); return m_Lp; } set { m_Lp = value; m_Wczytane = true; } }
        public bool Domyslna { get { Wczytaj(); return m_Domyslna; } set { m_Domyslna = value; m_Wczytane = true; } }
        public string Edycja { get { Wczytaj(); return m_Edycja; } set { m_Edycja = value; m_Wczytane = true; } }

        public void UstawWarunek(string warunek)
        {
            m_Repozytorium.UstawWarunekPodlaczeniaAnalizy(this, warunek);
        }

        /// <summary>Zmienia domyślność podłączenia na przeciwną.</summary>
        public void PrzestawDomyslnosc()
        {
            m_Repozytorium.UstawDomyslnoscPodlaczeniaAnalizy(this, !Domyslna);
        }

        public void Podnies()
        {
            m_Repozytorium.PodniesAnalize(this);
        }

        public void Obniz()
        {
            m_Repozytorium.ObnizAnalize(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public PodlaczenieAnalizy Clone()
        {
            var k = (PodlaczenieAnalizy)MemberwiseClone();
            k.Analiza = Analiza == null ? null : Analiza.Clone();
            return k;
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
