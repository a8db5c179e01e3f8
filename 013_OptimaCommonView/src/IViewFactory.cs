using Optima.Common.Logic;
using Optima.Common.DataAccess;

namespace Optima.Common.View
{
  /// <summary>
  /// Interfejs fabryki widoków.
  /// </summary>
  public interface IViewFactory
  {
    /// <summary>
    /// Metoda generuje/pobiera widok o podanym identyfikatorze.
    /// </summary>
    /// <param name="viewId">Identyfikator wykonywanego widoku.</param>
    IView CreateView(ViewId viewId);


    /// <summary>
    /// Metoda generuje/pobiera widok o podanym identyfikatorze.
    /// </summary>
    /// <param name="viewId">Identyfikator wykonywanego widoku.</param>
    /// <param name="parameters">Parametry użyte techgniczne do stworzenia widoku.</param>
    /// <returns>Wygenerowany widok.</returns>
    IView CreateView(ViewId viewId, params object[] parameters);
    
    /// <summary>
    /// Właściwość zwraca obiekt dokonujący konwersji procedura -> widok.
    /// </summary>
    IProcedureViewConverter ProcedureViewConverter { get; }
    
    /// <summary>
    /// Właściwość zwraca widok okna głównego.
    /// </summary>
    IViewExtended RootView { get; }
  }
}
