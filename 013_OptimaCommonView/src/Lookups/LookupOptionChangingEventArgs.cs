/*
 * Passes the current and the proposed LookupOption to event handlers. As a CancelEventArgs it also
 * carries a Cancel flag that a handler can set for the raising code to read.
 */
using System.ComponentModel;

namespace Optima.Common.View.Lookups
{
   public class LookupOptionChangingEventArgs : CancelEventArgs
   {
      private LookupOption currentOption;
      private LookupOption newOption;
      
      /// <summary>
      /// Both options are stored as given, null included, and can't be replaced afterwards.
      /// </summary>
      public LookupOptionChangingEventArgs(LookupOption currentOption, LookupOption newOption)
      {
          this.currentOption = currentOption;
          this.newOption = newOption;
      }
      
      public LookupOption CurrentOption
      {
          get
          {
              return currentOption;
          }
      }
      
      public LookupOption NewOption
      {
          get
          {
              return newOption;
          }
      }
   }
}
