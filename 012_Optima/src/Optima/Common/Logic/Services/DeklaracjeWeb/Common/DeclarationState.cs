/*
 * Declaration states numbered 0 to 3: InProgress, Finished, Cancelled, Error.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum DeclarationState 
  {
    InProgress,
    Finished,
    Cancelled,
    Error
  }
}
