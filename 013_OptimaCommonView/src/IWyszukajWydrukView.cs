/*
 * Mirrors IWyszukajAnalizeView: settable WynikiTabela DataTable, TytulOkna string and IloscPozycji
 * integer.
 */
using System.Data;
using Optima.Common.Logic.Wydruki;


namespace Optima.Common.View
{
  public interface IWyszukajWydrukView : IView
  {
    DataTable WynikiTabela { set; get; }
    string TytulOkna { set; get; }
    int IloscPozycji { set; get; }
    
  }
}
