using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
    /// <summary>
    /// Podłączenie wydruku w węźle drzewa wydruków (tag węzła wydruku w zestawie): niesie procedurę i kontekst
    /// zestawu, w którym węzeł stoi, oraz znaczniki domyślności (Domyslny: dla operacji, DomyslnyOpe0: dla
    /// operatorów bez własnego wydruku domyślnego). Written from its callers (WydrukiTreeList, KonfiguracjaWydrukowView).
    /// </summary>
    public class PodlaczenieWydrukuNaDrzewie : PodlaczenieWydruku
    {
        public PodlaczenieWydrukuNaDrzewie(PodlaczenieWydruku podlaczenie, PodlaczenieZestawuWydrukow podlaczenieZestawu,
            IRepozytoriumWydrukow repozytorium, int procId, int konId, bool domyslny = false, bool domyslnyOpe0 = false)
            : base(podlaczenie.Zestaw, podlaczenie.Wydruk, repozytorium, true)
        {
            PodlaczenieZestawu = podlaczenieZestawu;
            ProcId = procId;
            KonId = konId;
            Domyslny = domyslny;
            DomyslnyOpe0 = domyslnyOpe0;
        }

        public PodlaczenieZestawuWydrukow PodlaczenieZestawu { get; private set; }

        public int ProcId { get; private set; }

        public int KonId { get; private set; }

        public bool Domyslny { get; set; }

        public bool DomyslnyOpe0 { get; set; }
    }
}
