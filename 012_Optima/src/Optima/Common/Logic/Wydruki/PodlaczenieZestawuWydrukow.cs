/*
 * Links one print set to a procedure and a context, given as ProcID and KontID, and keeps three
 * values of that link: a condition, an order number and an edit value. Reads go through Wczytaj,
 * which passes this object and the cache flag to the repository at most once. LadujDane(true)
 * clears the mark, and the print map calls it before writing each set line. Moving the set and
 * changing its condition are handed to the repository together with this object.
 */
namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Podłączenie zestawu wydruków do procedury i kontekstu (CDN.WdrPodlaczeniaZestawow). Warunek,
    /// kolejność i edycję doczytuje repozytorium przy pierwszym odczycie, o ile nie wpisano ich wcześniej.
    /// </summary>
    public class PodlaczenieZestawuWydrukow : ICloneable<PodlaczenieZestawuWydrukow>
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

        public PodlaczenieZestawuWydrukow(int procID, int kontID, ZestawWydrukow zestawWydrukow, IRepozytoriumWydrukow repozytorium, bool cache)
        {
            ProcID = procID;
            KontID = kontID;
            ZestawWydrukow = zestawWydrukow;
            m_Repozytorium = repozytorium;
            m_Cache = cache;
        }

        public int ProcID { get; set; }

        public int KontID { get; set; }

        public ZestawWydrukow ZestawWydrukow { get; set; }

        public bool Standardowy
        {
            get { return ZestawWydrukow != null && ZestawWydrukow.Standardowy; }
        }

        private void Wczytaj()
        {
            // Loading needs only a repository and a set with a nonzero ID. ProcID and KontID play
            // no part in this check, so a link with 0 for either still loads. In the other cases
            // reads give empty strings and 0, and a later read tries again.
            if (m_Wczytane || m_Repozytorium == null || ZestawWydrukow == null || ZestawWydrukow.ID == 0)
                return;
            m_Wczytane = true;
            m_Repozytorium.LadujDanePodlaczeniaZestawuWydrukow(this, m_Cache);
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
            m_Repozytorium.UstawWarunekPodlaczeniaZestawuWydrukow(this, warunek);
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
            m_Repozytorium.PodniesZestawWydrukow(this);
        }

        public void Obniz()
        {
            m_Repozytorium.ObnizZestawWydrukow(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public PodlaczenieZestawuWydrukow Clone()
        {
            // MemberwiseClone copies ProcID, KontID, the mark and the values. Only the set is
            // cloned, and a null set stays null.
            var k = (PodlaczenieZestawuWydrukow)MemberwiseClone();
            k.ZestawWydrukow = ZestawWydrukow == null ? null : ZestawWydrukow.Clone();
            return k;
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
