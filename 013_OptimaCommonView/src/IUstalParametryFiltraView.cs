using System.Collections.Generic;
using CDNBase;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Filters;

namespace Optima.Common.View
{
  /// <summary>
  /// Dialog asking the user for filter parameter values before the filter runs; the answers come
  /// back in ParameterValues, keyed by operand.
  /// </summary>
  public interface IUstalParametryFiltraView : IEditView
  {
    /// <summary>
    /// Lista parametrów pobieranych od użytkownika
    /// </summary>
    IList<FilterOperand> ParameterList { set; }

    /// <summary>
    /// Lista dynamicznych zmiennych pobieranych od użytkownika
    /// </summary>
    IList<DynamicParameter> DynamicParameterList { set; get; }

    /// <summary>
    /// Filtr dynamiczny z zamieniony na analizę (zawiera miedzy innymi listę zmiennych dynamicznych)
    /// </summary>
    DynamicExpressionManager DynamicExpressionManager { set; get; }
    
    /// <summary>
    /// Filtr, z którego odczytane zostaną parametry użytkownika.
    /// </summary>
    IFilter Filter { set; }
    
    /// <summary>
    /// Słownik wartości podanych przez użytkownika dla kluczy zdefiniowanych w filtrze.
    /// </summary>
    IDictionary<FilterOperand, object> ParameterValues { get; }
  }
}
