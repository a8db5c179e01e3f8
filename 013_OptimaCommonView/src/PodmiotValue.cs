/*
 * Immutable pair of subject type and id that compares by both fields and exposes them through the
 * ITypAndId and IId interfaces.
 */
using System;
using Optima.Common.Helpers;

namespace Optima.Common.View
{
  /// <summary>Wartość referencji znacznika typu podmiotu i identyfikatora podmiotu</summary>
  public class PodmiotValue : IEquatable<PodmiotValue>, ITypAndId, IId
  {
    private readonly int podmiotTyp;
    private readonly int podmiotId;

    public int PodmiotTyp { get { return podmiotTyp; } }
    public int PodmiotId { get { return podmiotId; } }

    public PodmiotValue(int podmiotTyp, int podmiotId)
    {
      this.podmiotTyp = podmiotTyp;
      this.podmiotId = podmiotId;
    }

    int ITypAndId.Typ { get { return PodmiotTyp; } }
    int IId.Id { get { return PodmiotId; } }

    public bool Equals(PodmiotValue other)
    {
      if (other == null)
        return false;
      return other.PodmiotId == PodmiotId && other.PodmiotTyp == PodmiotTyp;
    }

    public override bool Equals(object obj)
    {
      if (obj is int)
        return ((int) obj) == PodmiotId; 
      var other = obj as PodmiotValue;
      return other != null && Equals(other);
    }

    public override int GetHashCode()
    {
      // Multiplication binds tighter than XOR; for example, type 2 and id 10 give 922 ^ 10 = 912.
      return PodmiotTyp * 461 ^ PodmiotId;
    }

    public static PodmiotValue Empty
    { get { return new PodmiotValue((int)PodmiotType.Customer, 0); } }
  }
}
