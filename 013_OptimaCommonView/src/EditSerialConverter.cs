using Optima.Common.Logic;
using Optima.Common.Logic.Services.DeklaracjeWeb.Common;

namespace Optima.Common.View
{
  public static class EditSerialConverter
  {
    /// <summary>
    /// Turns an optional navigation direction into an EditSerial; a null value, or any value other
    /// than Next or Previous, falls through to EditSerial.None.
    /// </summary>
    public static EditSerial ConvertFromNavigationType(NavigationType? navigationType)
    {
      if (navigationType != null)
      {
        switch (navigationType.Value)
        {
          case NavigationType.Next:
            return EditSerial.Next;
          case NavigationType.Previous:
            return EditSerial.Prev;
        }
      }
      return EditSerial.None;
    }
  }
}
