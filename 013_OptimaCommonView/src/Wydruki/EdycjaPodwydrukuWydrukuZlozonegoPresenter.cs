using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Wydruki;
using Optima.Printing.Parameters;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter edycji podwydruku wydruku złożonego (014 EdycjaPodwydrukuWydrukuZlozonegoView). Podwydrukiem może być
    /// tylko wydruk sPrint albo inny wydruk złożony (komunikat widoku: Wydruk_musi_byc_sPrint_lub_zlozony).
    /// </summary>
    public class EdycjaPodwydrukuWydrukuZlozonegoPresenter : BasicEditPresenter<IEdycjaPodwydrukuWydrukuZlozonegoView>
    {
        public EdycjaPodwydrukuWydrukuZlozonegoPresenter(IEdycjaPodwydrukuWydrukuZlozonegoView view)
            : base(view)
        { }

        /// <summary>
        /// Czy definicja o podanym rodzaju (standardowa/użytkownika) i numerze może być podwydrukiem: jej typ
        /// (CDN.Wydruki.Wdr_Typ, czytany przez repozytorium wydruków) to sPrint albo wydruk złożony.
        /// </summary>
        public bool CanBeSubPrintoutOfCombinedPrintout(PrintoutDefinitionType printoutType, int printoutId)
        {
            var wydruk = new Wydruk(printoutType == PrintoutDefinitionType.Standard, printoutId, null);
            return wydruk.Typ == TypWydruku.sPrint || wydruk.Typ == TypWydruku.Zlozony;
        }
    }
}
