/*
 * Delegate type for the ISavableView.Saved event, carrying SavedEventArgs.
 */
namespace Optima.Common.View
{
  public delegate void SavedEventHandler(object sender, SavedEventArgs e);
}
