/*
 * Disposable view with remove and refresh operations on its selected node.
 */
using System;

namespace Optima.Common.View
{
    public interface IKonfiguracjaAnalizView:IView, IDisposable
    {
        void UsunZaznaczonyWezel();
        void OdswiezZaznaczonyWezel(bool ladujPodwezly);
    }
}
