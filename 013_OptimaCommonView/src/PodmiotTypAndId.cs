/*
 * Holds a subject type and id and loads the opiekun code and name lazily, with a single
 * KontrahentHelper call on the first read of either property.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;

namespace Optima.Common.View
{
  /// <summary>Podmiot typu i identyfikatora</summary>
  public class PodmiotTypAndId : IPodmiotTypAndId
  {
    /// <summary>
    /// Null when the instance is built through the constructors without a data context; it is
    /// passed to KontrahentHelper unchanged.
    /// </summary>
    private readonly IDataContext dataContext;

    private string kodOpiekuna;
    private string nazwaOpiekuna;

    #region IPodmiotTypAndId Members

    public int PodmiotTyp { get; set; }

    public int PodmiotId { get; set; }

    #endregion


    public PodmiotTypAndId(IDataContext dataContext, int typ, int id)
    {
      this.dataContext = dataContext;
      this.PodmiotTyp = typ;
      this.PodmiotId = id;
    }

    public PodmiotTypAndId(int typ, int id)
      : this(null, typ, id)
    { }

    protected PodmiotTypAndId(PodmiotType typ, int id)
      : this(null, (int)typ, id)
    { }

    /// <summary>
    /// The default is the Customer type with id 0.
    /// </summary>
    protected PodmiotTypAndId()
      : this(PodmiotType.Customer, 0)
    { }

    public TypAndId PodTypAndId
    {
      get { return new TypAndId(PodmiotTyp, PodmiotId); }
    }

    public string KodOpiekuna
    {
      get
      {
        // The lookup repeats whenever the cached value is null or empty, so a subject whose
        // opiekun data is empty is queried again on every read.
        if (kodOpiekuna.IsNullOrEmpty()) LoadOpiekun();
        return kodOpiekuna;
      }
    }

    public string NazwaOpiekuna
    {
      get
      {
        if (nazwaOpiekuna.IsNullOrEmpty()) LoadOpiekun();
        return nazwaOpiekuna;
      }
    }

    private void LoadOpiekun()
    {
      // One call fills both fields through out parameters; when it returns false, both are set to
      // empty strings.
      if (!new KontrahentHelper(dataContext).DaneOpiekuna(new TypAndId(PodmiotTyp, PodmiotId), out kodOpiekuna,
          out nazwaOpiekuna))
      {
        kodOpiekuna = string.Empty;
        nazwaOpiekuna = string.Empty;
      }
    }
  }
}
