namespace Optima.Common.View.WinForms.Common
{

  /// <summary>
  /// Represents the method that will handle the event of BeforeUpdate
  /// </summary>
  /// <param name="sender">The source of the event</param>
  /// <param name="e">BeforeUpdateEventArgs which encapsulates data for the event</param>
  public delegate void BeforeUpdateEventHandler(object sender, BeforeUpdateEventArgs e);
}
