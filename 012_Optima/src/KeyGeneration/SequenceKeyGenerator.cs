/*
 * Issues consecutive ids from a zero counter: calls return 1, 2, 3… or, when descending, -1, -2,
 * -3…; Reset restarts.
 */
using Optima.Common.Logic.Filters;

namespace KeyGeneration
{
  internal class SequenceKeyGenerator : IKeyGenerator
  {
    internal SequenceKeyGenerator(bool descending) { this.descending = descending; }

    public int GetNextId()
    {
      if (!descending)
        return currentId += 1;
      else
        return currentId -= 1;
    }

    public void Reset()
    { currentId = 0; }

    private int currentId = 0;

    private bool descending = false;
  }
}
