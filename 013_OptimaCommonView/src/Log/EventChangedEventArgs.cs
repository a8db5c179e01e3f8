/*
 * Carries one log Event to event handlers; it is set once in the constructor and exposed read-only
 * through EventObject.
 */
using System;

namespace Optima.Common.View.Log
{
   public class EventChangedEventArgs : EventArgs
   {
      readonly Optima.Common.Logic.Log.Event eventObject;
      public EventChangedEventArgs(Optima.Common.Logic.Log.Event eventObject)
      {
          this.eventObject = eventObject;
      }
      public Optima.Common.Logic.Log.Event EventObject
      {
         get { return eventObject; }
      }
   }
}
