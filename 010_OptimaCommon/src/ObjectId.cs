// ReSharper disable All

namespace Optima.Common {
  public static class ObjectId {

    /// <summary>
    /// Assigned once by the static constructor and read-only afterwards.
    /// </summary>
    public static readonly string DrukarkaFiskalnaEx;

    static ObjectId()
    {

      DrukarkaFiskalnaEx = "{0F3AE120-E0B8-4F6F-85C8-55D164F4D7E1}";

    }

  }
}
