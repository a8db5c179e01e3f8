/*
 * Wraps an arbitrary object in a matching dynamic variable source and merges its variables into a
 * caller's dictionary. Each public method builds a list of sources, lets its private helper add at
 * most one source when the object implements the expected interface, and then applies every source
 * to the dictionary. A null or non-matching object leaves the dictionary unchanged. Because Apply
 * is used and these sources do not allow overwriting, names already in the dictionary keep their
 * existing variables.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CDNBase;

using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  public static class DynamicVariablesSourcesHelper
  {
    /// <summary>
    /// Dodanie zmiennych dynamicznych z encji, które są wykorzystywane np. w parzystwie kluczy głównych DZ.
    /// </summary>
    public static void AddDynamicVariablesFromIInitializeRSObject(object _object, IDictionary<string, DynamicVariable> _dynamicVariables)
    {
      IList<IDynamicVariablesSource> dynamicVariablesSources = new List<IDynamicVariablesSource>();

      GetDynamicVariablesSourcesFromIInitializeRSObject(ref dynamicVariablesSources, _object);

      dynamicVariablesSources.ForEach(s => s.Apply(_dynamicVariables));
    }

    /// <summary>
    /// Dodanie zmiennych dynamicznych z obiektów implementujących IIdentity, które są wykorzystywane jako parametry przekazywane do tabel źródłowych słowników assisted.
    /// </summary>
    public static void AddDynamicVariablesFromIIdentityObject(object _object, IDictionary<string, DynamicVariable> _dynamicVariables)
    {
      IList<IDynamicVariablesSource> dynamicVariablesSources = new List<IDynamicVariablesSource>();

      GetDynamicVariablesSourcesFromIIdentityObject(ref dynamicVariablesSources, _object);

      dynamicVariablesSources.ForEach(s => s.Apply(_dynamicVariables));
    }

    private static void GetDynamicVariablesSourcesFromIInitializeRSObject(ref IList<IDynamicVariablesSource> _dynamicVariablesSources, object _object)
    {
      // An IInitializeRS object contributes one variable per field of its recordset.
      if (_object != null && _object is IInitializeRS)
        _dynamicVariablesSources.Add(new IInitializeRSDynamicVariableSource(_object as IInitializeRS));
    }

    private static void GetDynamicVariablesSourcesFromIIdentityObject(ref IList<IDynamicVariablesSource> _dynamicVariablesSources, object _object)
    {
      // An IIdentity object contributes the ID and Identyfikator variables.
      if (_object != null && _object is IIdentity)
        _dynamicVariablesSources.Add(new CurrentItemDynamicVariablesSource(_object as IIdentity));
    }
  }
}
