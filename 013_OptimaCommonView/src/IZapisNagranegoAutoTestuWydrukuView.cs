/*
 * View with settable Nazwa, NazwaPliku and NagranyAutoTest XmlDocument, a read-only Plik, and
 * ZapytajCzyNadpisacPlik returning bool.
 */
using System;
using System.Xml;


namespace Optima.Common.View
{
    public interface IZapisNagranegoAutoTestuWydrukuView : IView
    {
        String Nazwa { set; get; }
        String NazwaPliku { set; get; }
        String Plik { get;}
        XmlDocument NagranyAutoTest { set; get;}
        bool ZapytajCzyNadpisacPlik();
    }
}
