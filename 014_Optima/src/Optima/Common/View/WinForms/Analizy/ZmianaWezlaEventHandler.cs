namespace Optima.Common.View.WinForms.Analizy
{
  /// <summary>
  /// Represents the method that will handle TypZmianyWezla delegate.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">TypZmianyWezlaEventArgs which encaspulates data for the event.</param>
  public delegate void ZmianaWezlaEventHandler(object sender, ZmianaWezlaEventArgs e);
}
