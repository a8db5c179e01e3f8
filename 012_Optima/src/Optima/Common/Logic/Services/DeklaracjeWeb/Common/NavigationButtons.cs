namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum NavigationButtons
  {
    None,
    Previous,
    Next
  }
}
