/*
 * Links one print to one set and keeps three values of that link: a condition, an order number and
 * an edit value. Reads go through Wczytaj, which passes this object and the cache flag to the
 * repository at most once, and LadujDane(true) clears the mark so the next read loads again.
 * Moving the print and changing its condition are handed to the repository together with this
 * object.
 */
namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Podłączenie wydruku do zestawu (CDN.WdrPodlaczeniaWydrukow). Warunek, kolejność i edycję
    /// doczytuje repozytorium przy pierwszym odczycie, o ile nie wpisano ich wcześniej.
    /// </summary>
    public class PodlaczenieWydruku : ICloneable<PodlaczenieWydruku>
    {
        private readonly IRepozytoriumWydrukow m_Repozytorium;
        private readonly bool m_Cache;
        /// <summary>
        /// This is set before the repository call, so a load that reads these properties back
        /// returns early instead of recursing.
        /// </summary>
        private bool m_Wczytane;
        private string m_Warunek = string.Empty;
        private int m_Lp;
        private string m_Edycja = string.Empty;

        public PodlaczenieWydruku(ZestawWydrukow zestaw, Wydruk wydruk, IRepozytoriumWydrukow repozytorium, bool cache)
        {
            Zestaw = zestaw;
            Wydruk = wydruk;
            m_Repozytorium = repozytorium;
            m_Cache = cache;
        }

        public ZestawWydrukow Zestaw { get; set; }

        public Wydruk Wydruk { get; set; }

        public bool Standardowy
        {
            get { return Wydruk != null && Wydruk.Standardowy; }
        }

        private void Wczytaj()
        {
            // Nothing loads without a repository, a set, a print and a nonzero set ID. Reads then
            // return the empty strings and 0, and the mark stays false, so a later read tries
            // again.
            if (m_Wczytane || m_Repozytorium == null || Zestaw == null || Wydruk == null || Zestaw.ID == 0)
                return;
            m_Wczytane = true;
            m_Repozytorium.LadujDanePodlaczeniaWydruku(this, m_Cache);
        }

        /// <summary>
        /// A write marks all three values as loaded. Assigning only Lp therefore keeps Warunek and
        /// Edycja from loading until LadujDane(true) is called.
        /// </summary>
        public string Warunek { get { Wczytaj(); return m_Warunek; } set { m_Warunek = value; m_Wczytane = true; } }
        public int Lp { get { Wczytaj(); return m_Lp; } set { m_Lp = value; m_Wczytane = true; } }
        public string Edycja { get { Wczytaj(); return m_Edycja; } set { m_Edycja = value; m_Wczytane = true; } }

        public void UstawWarunek(string warunek)
        {
            m_Repozytorium.UstawWarunekPodlaczeniaWydruku(this, warunek);
        }

        /// <summary>Wczytuje dane podłączenia (warunek, kolejność, edycję): ponownie albo tylko gdy ich jeszcze nie ma.</summary>
        public void LadujDane(bool ponownie)
        {
            if (ponownie)
                m_Wczytane = false;
            Wczytaj();
        }

        public void Podnies()
        {
            m_Repozytorium.PodniesWydruk(this);
        }

        public void Obniz()
        {
            m_Repozytorium.ObnizWydruk(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public PodlaczenieWydruku Clone()
        {
            // MemberwiseClone copies the mark, the values, the repository and the cache flag. Only
            // the set and the print get their own clones, and a null one stays null.
            var k = (PodlaczenieWydruku)MemberwiseClone();
            k.Zestaw = Zestaw == null ? null : Zestaw.Clone();
            k.Wydruk = Wydruk == null ? null : Wydruk.Clone();
            return k;
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
