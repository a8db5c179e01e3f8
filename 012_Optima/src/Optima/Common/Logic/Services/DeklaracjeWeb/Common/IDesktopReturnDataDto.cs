/*
 * Returned data object whose only member is the settable ActionType.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public interface IDesktopReturnDataDto
  {
    DesktopReturnDataActionType ActionType
    {
      get; set;
    }
  }
}
