/*
 * Single settable integer Mode; IJpkGeneratorView inherits it.
 */
namespace Optima.Common.View.JPK
{
  public interface IJpkMode
  {
    int Mode { set; get; }
  }

}
