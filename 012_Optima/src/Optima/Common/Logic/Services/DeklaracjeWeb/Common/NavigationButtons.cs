namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum NavigationButtons
  {
    None,
    Previous,
    Next,
    /// <summary>Both buttons (the form may go to the previous and the next declaration).</summary>
    NextAndPrev = Previous | Next
  }
}
