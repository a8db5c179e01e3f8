// The program's own COM library CDNSlow, written from its .NET callers: the dictionary of positions.
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNSlow
{
    public interface IDKMStanowisko
    {
        int ID { get; }
        string Nazwa { get; set; }
        int Rodzaj { get; set; }
    }

    /// <summary>A position (an entry of CDN.DaneKadMod).</summary>
    public class DKMStanowisko : ObiektBazy, IDKMStanowisko
    {
        public string Nazwa { get => Pole<string>("DKM_Nazwa"); set => Pole("DKM_Nazwa", value); }
        public int Rodzaj { get => Pole<int>("DKM_Rodzaj"); set => Pole("DKM_Rodzaj", value); }
    }

    [ProgId("CDNSlow.DKMStanowiskoColl")]
    public class DKMStanowiskoColl : KolekcjaBazy
    {
        public DKMStanowiskoColl() : base("CDN.DaneKadMod", "DKM_DkmId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DKMStanowisko();
    }
}
