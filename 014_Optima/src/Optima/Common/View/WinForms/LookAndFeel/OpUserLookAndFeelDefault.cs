/*
 * Blocks style-change notifications of the default look and feel while a static counter, shared by
 * every instance, is above zero. Each SuspendStyleChange call needs a matching ResumeStyleChange
 * before notifications pass to the base class again.
 */
using DevExpress.LookAndFeel;
using DevExpress.LookAndFeel.Design;

namespace Optima.Common.View.WinForms.LookAndFeel
{
  /// <summary>
  /// Domyślny LookAndFeel z możliwością wstrzymania reakcji na zmiany stylu.
  /// </summary>
  public class OpUserLookAndFeelDefault : UserLookAndFeelDefault
  {
    static int suspendStyleChange = 0;

    public static void SuspendStyleChange()
    {
      suspendStyleChange++;
    }
    public static void ResumeStyleChange()
    {
      // The guard keeps the counter at zero or above, so extra resumes are ignored.
      if (suspendStyleChange > 0)
        suspendStyleChange--;
    }

    protected override void OnStyleChanged()
    {
      if (suspendStyleChange > 0)
        return;
      base.OnStyleChanged();
    }

    protected override void OnStyleChanged(LookAndFeelChangedEventArgs args)
    {
      if (suspendStyleChange > 0)
        return;
      base.OnStyleChanged(args);
    }
  }
}
