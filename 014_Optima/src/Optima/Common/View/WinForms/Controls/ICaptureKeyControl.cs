/*
 * Lets a control say whether it handles a key, then process that key.
 */
namespace Optima.Common.View.WinForms.Controls
{
  using System.Windows.Forms;

  public interface ICaptureKeyControl
  { 
    bool SupportProcessKey(KeyEventArgs e);

    void ProcessKey(KeyEventArgs e);
  }
}
