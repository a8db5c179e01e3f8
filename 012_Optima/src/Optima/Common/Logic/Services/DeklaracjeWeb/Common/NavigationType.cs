/*
 * Next is 0 and Previous 1, unlike NavigationButtons, where Previous is 1 and Next 2.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum NavigationType
  {
    Next,
    Previous
  }
}
