/*
 * Read-only event data holding three flags that only the constructors set: the two-argument form
 * sets LadujPodwezly and ZmienionoStandardowa and leaves LadujRodzica false, while the
 * one-argument form sets only LadujRodzica and leaves the other two false.
 */
using System;

namespace Optima.Common.View.WinForms.Analizy
{
  public class ZmianaWezlaEventArgs : System.EventArgs
  {
    private bool _ladujPodwezly;
    private bool _zmienionoStandardowa;
    private bool _ladujRodzica;

    public ZmianaWezlaEventArgs(bool lp, bool zs)
    {
      _ladujRodzica = false;

      _ladujPodwezly = lp;
      _zmienionoStandardowa = zs;
    }

    public ZmianaWezlaEventArgs(bool lr)
    {
      _ladujRodzica = false;
      _ladujRodzica = lr;
    }

    public bool LadujRodzica
    {
      get { return _ladujRodzica; }
    }
    
    public bool LadujPodwezly
    {
      get { return _ladujPodwezly;}
    }

    public bool ZmienionoStandardowa
    {
      get { return _zmienionoStandardowa; }
    }
  }
}
