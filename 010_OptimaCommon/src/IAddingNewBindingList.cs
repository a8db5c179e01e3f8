using System.ComponentModel;
using System;
namespace Optima.Common
{
  /// <summary>
  /// A list that will raise an event requesting strongly typed instances of the
  /// listcontent to be created before databinding events occur. Owner of this
  /// list needs to handle the <see cref="AddingNew"/> event and create or 
  /// return the items requested.
  /// </summary>
  public interface IAddingNewBindingList
  {
    /// <summary>
    /// Raised before databinding during <see cref="BindingSource.CurrencyManager.CurrentChanged"/>
    /// if type of binding * isn't just <see cref="System.Object"/>.
    /// </summary>
    event AddingNewEventHandler AddingNew;
  }
}
