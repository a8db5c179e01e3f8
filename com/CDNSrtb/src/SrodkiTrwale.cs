// The program's own COM library CDNSrtb, written from its .NET callers: fixed assets.
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNSrtb
{
    /// <summary>A fixed asset (CDN.Trwale).</summary>
    public class SrodekTrwaly : ObiektBazy
    {
    }

    [ProgId("CDN.SrodkiTrwale")]
    public class SrodkiTrwaleKolekcja : KolekcjaBazy
    {
        public SrodkiTrwaleKolekcja() : base("CDN.Trwale", "SrT_SrTID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new SrodekTrwaly();
    }
}
