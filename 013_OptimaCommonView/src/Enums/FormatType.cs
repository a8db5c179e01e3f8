using Optima.Common.Resources;

namespace Optima.Common.View.Enums
{
  /// <summary>
  /// Typ formatujący listę.
  /// </summary>
  public enum FormatType : int
  {
    /// <summary>
    /// Tekst.
    /// </summary>
    [AttributedResourceKey(ResourceId.Text)]
    Text = 1,

    /// <summary>
    /// Nota.
    /// </summary>
    [AttributedResourceKey(ResourceId.Note)]
    Note = 2,

    /// <summary>
    /// Data.
    /// </summary>
    [AttributedResourceKey(ResourceId.Date)]
    Date = 3,

    /// <summary>
    /// Liczba.
    /// </summary>
    [AttributedResourceKey(ResourceId.Number)]
    Integer = 4,

    /// <summary>
    /// Liczba z dwoma miejscami po przecinku.
    /// </summary>
    [AttributedResourceKey(ResourceId.Decimal2)]
    Decimal2 = 5,

    /// <summary>
    /// Liczba z czterema miejscami po przecinku.
    /// </summary>
    [AttributedResourceKey(ResourceId.Decimal4)]
    Decimal4 = 6,

    /// <summary>
    /// Numer telefonu.
    /// </summary>
    [AttributedResourceKey(ResourceId.Telephone)]
    Telephone = 7,

    /// <summary>
    /// Email.
    /// </summary>
    [AttributedResourceKey(ResourceId.Email)]
    Email = 8,

    /// <summary>
    /// Adres WWW.
    /// </summary>
    [AttributedResourceKey(ResourceId.WWW)]
    WWW = 9
  }
}
