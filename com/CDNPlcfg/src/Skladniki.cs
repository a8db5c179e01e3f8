// The program's own COM library CDNPlcfg, written from its .NET callers: types of salary components and the payroll
// configuration service.
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNPlcfg
{
    public interface ITypSkladnika
    {
        int ID { get; }
        string Nazwa { get; }
    }

    /// <summary>A type of salary component (CDN.TypWyplata).</summary>
    public class TypSkladnika : ObiektBazy, ITypSkladnika
    {
        public string Nazwa => Pole<string>("TWP_Nazwa");
    }

    [ProgId("CDNPlcfg.TypySkladnikow")]
    public class TypySkladnikow : KolekcjaBazy
    {
        public TypySkladnikow() : base("CDN.TypWyplata", "TWP_TwpId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new TypSkladnika();
    }

    /// <summary>Copies settings between an employee's history records.</summary>
    public class PracSerwisClass
    {
        public AdoSession Sesja { get; set; }

        /// <summary>Copies the tax thresholds into the history record.</summary>
        public void KopiujProgi(object Historia)
        {
            throw Silnik.Brak("Kopiowanie progów podatkowych");
        }

        /// <summary>Copies the payment scheme into the history record.</summary>
        public void KopiujSchematPlatnosci(object Historia)
        {
            throw Silnik.Brak("Kopiowanie schematu płatności");
        }
    }
}
