/*
 * Declaration document kinds; Cit8 is the only member, with value 0.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum DocumentType
  {
    Cit8
  }
}
