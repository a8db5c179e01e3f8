/*
 * Base for dynamic variable sources: subclasses fill a list in GenerateDynamicVariables, and this
 * class caches that list, rebuilds it and merges it into a caller's name-keyed dictionary. The
 * list is built on first access. It is rebuilt on each later access only when CommitListChanges is
 * true, and a rebuild first disposes and clears the old variables. Apply adds the variables whose
 * names are new, and lets subclasses refresh existing names when CanOverwriteValue is true.
 * Dispose releases the cached variables.
 */
using System;
using System.Collections.Generic;

using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  /// <summary>
  /// Klasa ułatwiająca implementację źródła zmiennych dynamicznych.
  /// </summary>
  internal abstract class DynamicVariablesSource : IDynamicVariablesSource, IDisposable
  {
    /// <summary>
    /// Cache of the generated variables; it stays null until DynamicVariablesList is first read.
    /// </summary>
    private List<DynamicVariable> dynamicVariablesList;

    /// <summary>
    /// The lookup matches the exact type, so a nullable, an enum or any other type that is not a
    /// key comes back Unknown: typeof(long) gives Decimal, but typeof(long?) gives Unknown.
    /// </summary>
    protected static readonly Dictionary<Type, DynamicVariableValueType> TYPES_MAPPINGS = new Dictionary<Type, DynamicVariableValueType>()
                                                           {
                                                             {typeof(int), DynamicVariableValueType.Decimal},
                                                             {typeof(uint), DynamicVariableValueType.Decimal},
                                                             {typeof(byte), DynamicVariableValueType.Decimal},
                                                             {typeof(short), DynamicVariableValueType.Decimal},
                                                             {typeof(ushort), DynamicVariableValueType.Decimal},
                                                             {typeof(long), DynamicVariableValueType.Decimal},
                                                             {typeof(ulong), DynamicVariableValueType.Decimal},
                                                             
                                                             {typeof(float), DynamicVariableValueType.Float},
                                                             {typeof(double), DynamicVariableValueType.Float},
                                                             {typeof(decimal), DynamicVariableValueType.Float},

                                                             {typeof(bool), DynamicVariableValueType.Boolean},

                                                             {typeof(DateTime), DynamicVariableValueType.DateTime},

                                                             {typeof(string), DynamicVariableValueType.String}
                                                           };

    /// <summary>
    /// Określenie typu zmiennej dynamicznej na podstawie typu danych.
    /// </summary>
    protected static DynamicVariableValueType GetValueType(Type type)
    {
      DynamicVariableValueType returnValue;

      if (!TYPES_MAPPINGS.TryGetValue(type, out returnValue))
      {
        returnValue = DynamicVariableValueType.Unknown;
      }

      return returnValue;
    }

    protected internal IEnumerable<DynamicVariable> DynamicVariablesList
    {
      get
      {
        // The need to regenerate is decided before the list is created, so the first access always
        // generates, even when CommitListChanges is false.
        bool regenerate = dynamicVariablesList == null || CommitListChanges;

        if (dynamicVariablesList == null)
        {
          dynamicVariablesList = new List<DynamicVariable>();
        }

        if (regenerate)
        {
          // The old variables are disposed before generating, so a rebuild does not leave the
          // previous set alive. Passing true lets overrides tell a refresh apart from final
          // disposal.
          ClearDynamicVariables(true);
          GenerateDynamicVariables(dynamicVariablesList);
        }

        return dynamicVariablesList;
      }
    }

    private void ClearDynamicVariables(bool commitListChanges)
    {
      if (dynamicVariablesList != null)
      {
        dynamicVariablesList.ForEach(d => DisposeDynamicVariablesSource(d, commitListChanges));
        dynamicVariablesList.Clear();
      }
    }

    /// <summary>
    /// Zwolnienie zasobów zmiennej dynamicznej.
    /// </summary>
    /// <param name="source">Zmienna dynamiczna</param>
    /// <param name="commitListChanges">Czy zwolnienie następuje przy odświeżaniu listy zmiennych</param>
    protected virtual void DisposeDynamicVariablesSource(IDisposable source, bool commitListChanges)
    {
      source.Dispose();
    }

    #region IDynamicVariablesSource members

    /// <summary>
    /// Pobranie listy zmiennych dynamicznych i dodanie jej do listy zmiennych dynamicznych.
    /// </summary>
    /// <param name="dynamicVariables">listy zmiennych dynamicznych</param>
    public void Apply(IDictionary<string, DynamicVariable> dynamicVariables)
    {
      foreach (DynamicVariable variable in DynamicVariablesList)
      {
        // The first source to supply a name keeps it. A new name gets a reset variable added,
        // while a name already present keeps its existing entry and is changed only through
        // OverwriteValue, when this source allows it.
        if (!dynamicVariables.ContainsKey(variable.Name))
        {
          variable.Reset();
          dynamicVariables.Add(variable.Name, variable);
        }
        else
        {
          if (CanOverwriteValue)
          {
            OverwriteValue(variable, dynamicVariables[variable.Name]);
          }
        }
      }
    }

    /// <summary>
    /// Receives the variable from this source and the one already in the dictionary. The base does
    /// nothing, so each overriding source decides what to copy.
    /// </summary>
    protected virtual void OverwriteValue(DynamicVariable curVar, DynamicVariable prevVar)
    {

    }
    #endregion

    #region DynamicVariablesSource abstract members

    /// <summary>
    /// Generowanie zmiennych dynamicznych na podstawie źródła i dodanie ich do listy.
    /// </summary>
    /// <param name="dynamicVariablesList">Lista zmiennych dynamicznych</param>
    protected internal abstract void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList);

    /// <summary>
    /// Metoda określa czy źródło zmiennych dynamicznych powinno wykonać aktualizację kolekcji dynamicznych zmiennych przy każdym jej pobraniu
    /// </summary>
    protected virtual bool CommitListChanges
    {
      get
      {
        return false;
      }
    }

    protected virtual bool CanOverwriteValue
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region IDisposable members

    /// <summary>
    /// Passes false so that overrides of DisposeDynamicVariablesSource know this is final disposal
    /// and not a refresh.
    /// </summary>
    public void Dispose()
    {
      ClearDynamicVariables(false);
    }

    #endregion
  }
}
