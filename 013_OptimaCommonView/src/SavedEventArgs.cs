/*
 * Holds save event data saying whether the view was closed, a helper that wraps a handler so it
 * runs only on save-and-close, and extension methods that interpret SaveSessionMode.
 */
using System;

namespace Optima.Common.View
{
  public class SavedEventArgs : EventArgs
  {
    private readonly bool viewClosed;
      
    public SavedEventArgs(bool viewClosed)
    {
      this.viewClosed = viewClosed;
    }
    public bool ViewClosed { get { return viewClosed; } }
  }

  public static class SavedFilter
  {
    static void Invoke(EventHandler handler, object sender, SavedEventArgs e)
    {
      if (handler != null)
        handler.Invoke(sender, e);
    }

    public static SavedEventHandler OnSavedAndClosed(EventHandler handler)
    {
      // Saves that leave the view open are ignored; with a null handler, the returned delegate
      // does nothing.
      return (o, e) => { if (e.ViewClosed) Invoke(handler, o, e); };
    }
  }

  public static class SaveSessionModeExtensions
  {
    /// <summary> Czy zawsze zapisać </summary>
    public static bool Always(this SaveSessionMode mode)
    {
      return mode == SaveSessionMode.Normal;
    }

    /// <summary> Czy kiedykolwiek zapisać </summary>
    public static bool Ever(this SaveSessionMode mode)
    {
      // True for every mode except Never, so OnClose also counts.
      return mode != SaveSessionMode.Never;
    }
    /// <summary> Czy zapisać w danym momencie (przy zamykaniu lub nie) </summary>
    public static bool Value(this SaveSessionMode mode, bool onClose)
    {
      // && binds tighter than ||, so Normal always saves and OnClose saves only when onClose is
      // true; for example, Value(OnClose, false) is false.
      return mode == SaveSessionMode.Normal || onClose && mode == SaveSessionMode.OnClose;
    }
  }
}
