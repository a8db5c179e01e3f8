using System;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;

namespace Optima.Common.View.IBard24.Interfaces
{
  /// <summary>
  /// Asks for a file name, checking it with CheckIfFileNameIsUnique.
  /// </summary>
  public interface IIBard24FileNameView : IView
  {
      /// <summary>
      /// Delegat, do którego metody przekazywane jest 
      /// sprawdzenie unikalności nazwy pliku.
      /// </summary>
      GetIsValidDelegate CheckIfFileNameIsUnique { get; set; }

      /// <summary>
      /// Name entered by the user, checked for uniqueness by the delegate.
      /// </summary>
      String FileName { get; set; }
    
  }
}
