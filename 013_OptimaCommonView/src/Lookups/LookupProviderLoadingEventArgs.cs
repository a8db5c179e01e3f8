/*
 * Hands one IListDataProvider reference to event handlers; it is set in the constructor and can't
 * be replaced afterwards.
 */
using System;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Lookups
{
   public class LookupProviderLoadingEventArgs : EventArgs
   {
      private readonly IListDataProvider dataProvider;
      
      public LookupProviderLoadingEventArgs(IListDataProvider dataProvider)
      {
          this.dataProvider = dataProvider;
      }
      
      public IListDataProvider DataProvider
      {
          get
          {
              return dataProvider;
          }
      }
   }
}
