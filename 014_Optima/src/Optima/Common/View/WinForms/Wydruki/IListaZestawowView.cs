/*
 * Read-only view contract that exposes a name and a ZestawWydrukow, plus an event handler delegate
 * that follows the sender-and-args pattern.
 */
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
    public interface IListaZestawowView
    {
        string NazwaWydruku { get; }
        ZestawWydrukow WybranyZestaw { get; }
    }

    public delegate void ZmianaWezlaEventHandler(object sender, ZmianaWezlaEventArgs e);
}
