/*
 * Disposable view contract with methods that set up its windows and remove the selected node. It
 * has refresh overloads for the selected node, for a node given as an int array, and for the whole
 * tree.
 */
using System;

namespace Optima.Common.View
{
    /// <summary>
    /// Definiuje właściwości obsługi scalonego formularza wydruków
    /// </summary>
    public interface IKonfiguracjaWydrukowView : IView, IDisposable
    {
        void UstawOknoWydrukow();
        void UstawOknoFunkcjiDodatkowych();
        void UsunZaznaczonyWezel();
        void OdswiezZaznaczonyWezel();
        void OdswiezZaznaczonyWezel(int[] wezel);
        void OdswiezDrzewo();
    }
}
