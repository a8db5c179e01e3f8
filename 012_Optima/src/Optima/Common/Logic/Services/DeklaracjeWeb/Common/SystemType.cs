/*
 * Host systems numbered 0 to 4, from XT to Enterprise.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum SystemType
  {
    XT,
    OPTIMA,
    XL, 
    ALTUM,
    Enterprise
  }

}
