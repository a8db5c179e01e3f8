/*
 * Declaration operations numbered 0 to 4, from Addition to UpoPickup.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum OperationType
  {
    Addition,
    Modification,
    Print,
    Send,
    UpoPickup
  }
}
