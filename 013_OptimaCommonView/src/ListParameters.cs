/*
 * Mutable holder for what a lookup receives: an optional id and code, a calling context, a filter
 * value and a free-form dictionary. Each constructor fills only its own subset of these. The Has
 * properties test presence and treat empty strings as absent.
 */
using System.Collections.Generic;

namespace Optima.Common.View
{
  /// <summary>
  /// Parametry przekazywane wraz z ExecuteApp do słownika. Parametry umożliwiają ustawienie wartości domyślnej, filtra, sposobu prezentacji.
  /// </summary>
  public class ListParameters
  {
    /// <summary>
    /// Nullable so that HasId can tell "no id" apart from an id of 0.
    /// </summary>
    private int? id;
    private string code;
    /// <summary>ktoś, kto wywołuje okno lookup-u</summary>
    private string context;
    /// <summary>wartość używana do filterowania</summary>
    private string value;
    /// <summary>inne parametry</summary>
    private IDictionary<string, object> parameters;

    public ListParameters() { }

    /// <summary>
    /// Chains to the context and value constructor first, then sets the id and code.
    /// </summary>
    public ListParameters(string context, string value, int id, string code)
      : this(context, value)
    {
      this.id = id;
      this.code = code;
    }

    public ListParameters(string context, string value)
    {
      this.context = context;
      this.value = value;
    }

    public ListParameters(int id, string code)
    {
      this.id = id;
      this.code = code;
    }

    public ListParameters(IDictionary<string, object> parameters)
    {
      this.parameters = parameters;
    }

    /// <summary>
    /// Every field is copied, including nulls; the dictionary is shared by reference, so later
    /// changes through either object's Parameters are visible in both.
    /// </summary>
    public virtual void Assign(ListParameters parameters)
    {
      id = parameters.id;
      code = parameters.code;

      context = parameters.context;
      value = parameters.value;

      this.parameters = parameters.parameters;
    }

    public int? Id
    {
      get { return id; }
    }

    public bool HasId
    {
      get { return id.HasValue; }
    }

    public string Code
    {
      get { return code; }
    }

    public bool HasCode
    {
      get { return !string.IsNullOrEmpty(code); }
    }

    public string Context
    {
      get { return context; }
    }

    public bool HasContext
    {
      get { return !string.IsNullOrEmpty(context); }
    }


    public string Value
    {
      get { return value; }
    }

    public bool HasValue
    {
      get { return !string.IsNullOrEmpty(value); }
    }


    public IDictionary<string, object> Parameters
    {
      // Creates an empty dictionary on first read, so this never returns null; reading it alone
      // leaves HasParameters false because the new dictionary is empty.
      get { return parameters ?? (parameters = new Dictionary<string, object>()); }
    }

    public bool HasParameters
    {
      get { return parameters != null && parameters.Count > 0; }
    }

    /// <summary>
    /// True when either a non-empty context or at least one parameter entry is present.
    /// </summary>
    public bool HasContextOrParameters
    {
      get { return HasContext || HasParameters; }
    }
  }
}
