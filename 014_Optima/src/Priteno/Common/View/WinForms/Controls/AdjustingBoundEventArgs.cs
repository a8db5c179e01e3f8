/*
 * Cancelable event data for adjusting one end of a range. The constructor takes typed lower and
 * higher bounds but stores them as objects, and the Typed properties cast back to T on each read.
 * A handler can change either bound, set Cancel, or call SetDefault to copy the fixed default into
 * the bound that AdjustingBound names.
 */
using System.ComponentModel;

using Bound = Optima.Common.View.WinForms.Controls.Bound;
namespace Priteno.Common.View.WinForms.Controls
{
  public class AdjustingBoundEventArgs<T>: CancelEventArgs
  {
    private Bound adjustingBound;
    private object lowerBound;
    private object higherBound;
    private readonly object defaultBound;

    public AdjustingBoundEventArgs( Bound adjustingBound, T lowerBound, T higherBound, object defaultBound)
    {
      AdjustingBound = adjustingBound;
      LowerBound = lowerBound;
      HigherBound = higherBound;
      this.defaultBound = defaultBound;
    }

    public Bound AdjustingBound
    {
      get{ return adjustingBound;}
      set{ adjustingBound = value;}
    }

    public object DefaultBound
    {
      get{ return defaultBound;}
    }

    public object LowerBound
    {
      get{ return lowerBound;}
      set{ lowerBound = value;}
    }

    public T LowerBoundTyped
    {
      get{ return (T)LowerBound;}
      set{ LowerBound = value;}
    }

    public object HigherBound
    {
      get{ return higherBound;}
      set{ higherBound = value;}
    }

    public T HigherBoundTyped
    {
      get{ return (T)HigherBound;}
      set{ HigherBound = value;}
    }

    /// <summary>
    /// Any AdjustingBound other than Bound.Lower writes the higher bound, so only Bound.Lower ever
    /// changes LowerBound here.
    /// </summary>
    public void SetDefault()
    {
      if( AdjustingBound == Bound.Lower)
      {
        LowerBound = DefaultBound;
      }
      else
      {
        HigherBound = DefaultBound;
      }
    }
  }
}
